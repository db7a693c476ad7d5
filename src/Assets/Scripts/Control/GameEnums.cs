/// <summary>
/// 游戏事件
/// </summary>
public enum EM_GAMEEVENT
{
    /// <summary>
    /// SlotsMachineDB.costNeedUseInfo sends this after it recomputes the spin cost.
    /// </summary>
    slotsInfoChange,
    /// <summary>
    /// SlotsMachineDB sends this after a spin result has been parsed and its special wins handled.
    /// </summary>
    slotsResultOk,
    StartSpin,
    CanSpin,
    StopCanSpin,
    SpinEnd,
    RevealEnd,
    EscCloseAlert,
    /// <summary>
    /// ControlMgr subscribes the level data to this event and to OnlyAddCoinAdmin.
    /// </summary>
    AddCoin,
    OnlyAddCoinAdmin,
    DiamondPoint,
    DiamondPointEnd,
    EndDiaMondNOtice,
    CollectMoveIcon,
    CollectSprite,
    JackPotEnd,
    VampireMoneyJackPot,
    VampireMoneyShowLine,
    MedusaGamePlay,
    MedusaReSpinEnd,
    MedusaReSpinTitle,
    hasJumpWild,
    jumpWildEnd,
    miniGameOk,
    miniGameChange,
    MissionGroupMove,
    ScenceTouchStart,
    ScenceTouchStop,
    PlayTableInfo,
    ActiveOk,
    /// <summary>
    /// PhoneHelper.F_BuyItem sends this with "True" when the purchase went through and "False"
    /// otherwise, and follows it with PayOver.
    /// </summary>
    CheckPay,
    PayOver,
    /// <summary>
    /// SettingDB sends this with "0" when a bonus is available, "2" when it has been collected and
    /// "1" when it has expired.
    /// </summary>
    FacebookBonusEvent,
    GetFBFriendOK,
    GetFBFriendNotOK,
    FriendListSortOk,
    FriendListSortNotOk,
    GetFBInvite,
    InviteSuccessOk,
    /// <summary>
    /// PhoneHelper sends this when the invite dialog returned no friend ids.
    /// </summary>
    InviteSuccessNotOk,
    CollectGiftInfoOk,
    CanSendInfoOk,
    RaceInfoChange,
    RaceOpenValue,
    /// <summary>
    /// BagDB sends this after its list has been replaced with the server's list.
    /// </summary>
    BagInfoOk,
}

/// <summary>
/// 弹窗类型，名字即Resources中"Alert/"下的预制体名
/// </summary>
public enum EM_AlertStyle
{
    MessageBox,
    LoadingAnim,
    LoadingResBag,
    LockProp,
    JackPotBet,
    OnceJackPotBonus,
    MoveBarWinStep,
    MoveBarMiniGame,
    WildRoseJackPotBonus,
    UnicornMagicTurntableBonus,
    MedusaRespinGameBonus,
    SpinBonus,
    SpinBonusNew,
    ShowSpecRule,
    MiniGameStart,
    FiveInARow,
    ActiveInfoBox,
    FaceBookBonus,
    FacebookLogin,
    FirstBuy,
    FirstPurch,
    InBoxInfo,
    InviteSystem,
    GiftSystem,
}

/// <summary>
/// 弹窗的返回值
/// </summary>
public enum EM_AlertRetVal
{
    OK,
    Cancel,
    forgo,
}

/// <summary>
/// 特殊图标
/// </summary>
public enum EM_SoltsIconInfo
{
    /// <summary>
    /// EM_RewardIconType.SPINBONUS is defined from this member, so both have the value 11.
    /// </summary>
    icon_bonus = 11,
    icon_scattee = 12,
}

/// <summary>
/// 机器的玩法类型
/// </summary>
public enum EM_SlotsGameStyle
{
    /// <summary>
    /// This is the only named play style, with the value 1.
    /// </summary>
    LongIcon = 1,
}

/// <summary>
/// 小游戏类型
/// </summary>
public enum EM_MiniGameType
{
    Selectlimit,
    SelectSame,
    SelectMutli,
}

/// <summary>
/// 小游戏开始窗口类型
/// </summary>
public enum EM_GameStartWin
{
}

/// <summary>
/// 小游戏选择框类型
/// </summary>
public enum EM_GameBox
{
}

/// <summary>
/// 小游戏结束窗口类型
/// </summary>
public enum EM_GameEndWin
{
}

/// <summary>
/// 摇奖结果的中奖类型
/// </summary>
public enum EM_RewardStyle
{
    goldAndSpecial,
    SpecialReward,
    PROGRESSIVE_NO_BONUS,
}

/// <summary>
/// 特殊中奖的图标
/// </summary>
public enum EM_RewardIconType
{
    /// <summary>
    /// 小游戏(选择框)的图标
    /// </summary>
    SPINBONUS = (int)EM_SoltsIconInfo.icon_bonus,
}

/// <summary>
/// 比赛"更多"界面的分页
/// </summary>
public enum EM_ShowRaceInfo
{
    None,
    History,
    Reward,
    Rank,
}

/// <summary>
/// 排行榜类型
/// </summary>
public enum EM_TopStyle
{
    ThisWeek,
    ThisMonth,
    All,
}
