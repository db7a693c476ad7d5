/// <summary>
/// 游戏事件
/// </summary>
public enum EM_GAMEEVENT
{
    slotsInfoChange,
    slotsResultOk,
    StartSpin,
    CanSpin,
    StopCanSpin,
    SpinEnd,
    RevealEnd,
    EscCloseAlert,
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
    CheckPay,
    PayOver,
    FacebookBonusEvent,
    GetFBFriendOK,
    GetFBFriendNotOK,
    FriendListSortOk,
    FriendListSortNotOk,
    GetFBInvite,
    InviteSuccessOk,
    InviteSuccessNotOk,
    CollectGiftInfoOk,
    CanSendInfoOk,
    RaceInfoChange,
    RaceOpenValue,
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
