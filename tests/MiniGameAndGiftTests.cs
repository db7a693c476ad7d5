/*
 * Checks the mini game and gift databases against the game server. Each test seeds the server's
 * chips, mini game results or gifts, calls the database methods, then reads the resulting values
 * and the event log that the base class records. RedoubleDBTests starts every game through
 * StartGame, which writes the layout file and selects mission 7 before the database loads. The
 * server's result is stored under the same mission id 7.
 */
using System.Linq;
using Xunit;

public class RedoubleDBTests : ServerTest
{
    /// <summary>
    /// This is the layout for the pick game's popups, game panel, error area and info area;
    /// positions, zooms and colours are comma-separated lists.
    /// </summary>
    private const string ClassicGameSet = "<root>"
        + "<startPopWin pos=\"0,0\" StartBtn=\"0,-100\" WinImg=\"0,50\"/>"
        + "<endPopWin pos=\"0,0\" StartBtn=\"0,-100\" WinImg=\"0,50\" scorePos=\"0,0\"/>"
        + "<gamePanel PosXList=\"-100,0,100\" PosYList=\"0,0,0\" FailsImg=\"fail\" ScoreImg=\"score\" falseLab=\"Miss\""
        + " CovertImgList=\"box\" CovertImgZoom=\"1,0.5\" ContentImgList=\"coin\" Color=\"255,255,0\" NotSelColor=\"90,90,90\""
        + " UpLabPos=\"0,200\" UpLabSize=\"30,30\" CovertImgSize=\"100,100\"/>"
        + "<errPanel pos=\"0,0\" err1Pos=\"-20,0\" err2Pos=\"20,0\"/>"
        + "<infoPanel pos=\"0,0\" scorePos=\"0,0\" Color=\"255,255,255\" Size=\"20,20\"/>"
        + "</root>";

    private RedoubleDB Game { get { return m_Ctrl.m_DBMgr.m_RedoubleDB; } }

    /// <summary>
    /// A null num leaves the server with no result for mission 7.
    /// </summary>
    private void StartGame(EM_MiniGameType type, string num, string endFlag)
    {
        PutRes("Pharaoh", "GameSet", ClassicGameSet);
        m_Ctrl.m_DBMgr.m_slotsDB.V_NowMission = new MissionDB.MissionInfo { Id = 7, name = "Pharaoh", GameType = type };
        if (num != null) m_Server.MiniGames[7] = new GameServer.MiniGame { Num = num, EndFlag = endFlag };
        // Listening starts before loading, so the first miniGameOk is recorded.
        Listen(EM_GAMEEVENT.miniGameOk, EM_GAMEEVENT.miniGameChange);
        Game.F_InitMiniGame();
        Game.F_GetMiniGameInfo();
    }

    [Fact]
    public void AClassicPickGamePaysTheServersWinAndCountsItsPicks()
    {
        m_Server.Chips = 1000;
        // Under a locale that writes decimals with a comma, "1,0.5" still gives the zooms 1 and
        // 0.5.
        OnCommaLocale(() => StartGame(EM_MiniGameType.Selectlimit, "100,0,50,200", "1"));
        Assert.Equal(new[] { 1f, 0.5f }, Game.V_GetGamePos.CovertImgZoom);

        // The fifth pick goes past the four server values and yields 0, and the two zero picks
        // count as errors; the 100 win makes 1000 + 100 = 1100 chips.
        int[] picks = Enumerable.Range(0, 5).Select(i => Game.F_GetShowScore()).ToArray();

        Assert.Equal(new[] { 100, 0, 50, 200, 0 }, picks);
        Assert.Equal(100, Game.V_SelectReward);
        Assert.Equal(2, Game.V_GetErrNum);
        Assert.Equal(100, Game.V_GetAllReward);
        Assert.Equal(1100, m_Ctrl.m_DBMgr.m_LvDB.V_GetNowPoint);
        // miniGameOk reports 1 here and -1 when there is no result; one miniGameChange follows per
        // pick.
        Assert.Equal("miniGameOk:1", m_Events[0]);
        Assert.Equal(5, m_Events.Count(e => e.StartsWith("miniGameChange")));
    }

    [Fact]
    public void MultiplierAndPicksTokensShowTheMultiplierAndMoveTheEnd()
    {
        // Three picks are left at the start. P_4 and M_3 come back as -2 and -1 instead of coins,
        // M_3 sets the multiplier shown as x3, and the coin picks add up to 100 + 200 + 50 = 350.
        StartGame(EM_MiniGameType.SelectMutli, "100,P_4,200,M_3,50,0", "2");
        Assert.Equal("3", Game.V_LeftPicks);

        int[] picks = Enumerable.Range(0, 6).Select(i => Game.F_GetGameSelNum()).ToArray();

        Assert.Equal(new[] { 100, -2, 200, -1, 50, 0 }, picks);
        Assert.Equal("x3", Game.V_LeftMutil);
        Assert.Equal("-1", Game.V_LeftPicks);
        Assert.Equal(350, Game.V_SelectReward);
        Assert.Equal(350, Game.V_GetAllReward);
    }

    [Fact]
    public void AnAnswerWithoutAResultFailsTheMiniGame()
    {
        StartGame(EM_MiniGameType.Selectlimit, null, null);
        Assert.Equal(new[] { "miniGameOk:-1" }, m_Events);
    }
}

public class FriendGiftDBTests : ServerTest
{
    private FriendGiftDB Gifts { get { return m_Ctrl.m_DBMgr.m_FriendGiftDB; } }

    [Fact]
    public void GiftsAreListedCollectedIntoTheChipsAndChecked()
    {
        // 500 chips plus gift g1's 300 gives 800; the listing and the collect each send
        // CollectGiftInfoOk.
        m_Server.Chips = 500;
        m_Server.SendGiftNum = 1;
        m_Server.Gifts.Add(new GameServer.Gift { Index = 1, GiftId = "g1", FromFBId = "f1", Type = 1, Value = 300 });
        m_Server.Gifts.Add(new GameServer.Gift { Index = 2, GiftId = "g2", FromFBId = "f2", Type = 1, Value = 50 });
        Listen(EM_GAMEEVENT.CollectGiftInfoOk, EM_GAMEEVENT.CanSendInfoOk);

        Gifts.F_GetGiftInfo();
        Assert.Equal(2, Gifts.V_GiftItemNum);
        Gifts.F_CollectGift("g1");
        Assert.Equal(800, m_Ctrl.m_DBMgr.m_LvDB.V_GetNowPoint);
        Gifts.F_IsSendGift();
        Assert.True(Gifts.V_IsCanSendGift);
        Assert.Equal(new[] { "CollectGiftInfoOk:", "CollectGiftInfoOk:", "CanSendInfoOk:" }, m_Events);
    }

    [Fact]
    public void SendingAGiftTellsTheResultInAMessageBox()
    {
        PutAlert<MessageBox_pre>(EM_AlertStyle.MessageBox);
        m_Server.SendGiftNum = 1;

        // The ids go as one comma list, and the resulting message box is read on the next frame.
        Gifts.F_SendFriendGift("f1,f2");
        UnityEngine.EngineHost.Step();
        Assert.Equal("Gift sent", OpenAlert<MessageBox_pre>().TitleLab.text);
        Assert.Equal(new[] { "f1", "f2" }, m_Server.SentGiftTo);

        // The open box is answered with Cancel before the second send, whose box reads "Please try
        // again later."
        m_Ctrl.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel);
        Gifts.F_SendFriendGift("f3");
        UnityEngine.EngineHost.Step();
        Assert.Equal("Please try again later.", OpenAlert<MessageBox_pre>().InfoLab.text);
    }

    [Fact]
    public void ARequestTheServerDoesNotKnowGetsAnEmptyAnswerAndTheServerServesOn()
    {
        string answer = null;
        m_Server.SendGiftNum = 1;
        // An unknown action hands an empty string to the callback, and the next request is still
        // answered.
        m_Ctrl.m_WebHelper.F_PostInfoGetResult("getNoSuchThing", null, r => answer = r);
        Assert.Equal(string.Empty, answer);
        Gifts.F_IsSendGift();
        Assert.True(Gifts.V_IsCanSendGift);
    }

    [Fact]
    public void InvitesReachTheServerAndTheInviteRewardIsRead()
    {
        Listen(EM_GAMEEVENT.InviteSuccessOk, EM_GAMEEVENT.GetFBInvite);
        Gifts.F_FBInviteFriend("f7,f8");
        Assert.Equal(new[] { "f7", "f8" }, m_Server.Invited);

        // The reward answer sets the invited flag, takes bid 3 as the id and keeps the bonus text
        // as given.
        Gifts.FBInviteInfo_CallBack("<root><win bid=\"3\" value=\"2\" bonus=\"5000\"/></root>");
        Assert.True(Gifts.V_IsFBFriendInvited);
        Assert.Equal(3, Gifts.V_FBFriendInvitedID);
        Assert.Equal("5000", Gifts.V_FBFriendInvitedBonus);
        Assert.Equal(new[] { "InviteSuccessOk:", "GetFBInvite:" }, m_Events);
    }
}
