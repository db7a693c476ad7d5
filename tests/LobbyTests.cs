/*
 * Covers the lobby's badges, alerts and panels from end to end. Each test builds or registers a
 * view prefab, seeds the game databases or the game server, and opens the view through the alert
 * manager or by instantiating it. It then advances frames with EngineHost.Step or Run and checks
 * labels, sprites and active flags. LobbyTest is the shared base: it clears the Facebook user and
 * adds Open, which shows an alert and runs one frame so its start-up code has run before the view
 * is read. Timing checks depend on the seconds already run, so an added wait shifts every later
 * check in the same test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A game with nobody signed in to Facebook yet.</summary>
public abstract class LobbyTest : ServerTest
{
    /// <summary>
    /// Runs after ServerTest's constructor, so the server and the resource folder already exist;
    /// each test then starts signed out unless it sets a Facebook user itself.
    /// </summary>
    protected LobbyTest()
    {
        FB.SetLocalUser(string.Empty);
    }

    /// <summary>
    /// Shortcuts into the DBMgr databases that these tests seed and read.
    /// </summary>
    protected SettingDB Setting { get { return m_Ctrl.m_DBMgr.m_SettingDB; } }
    protected LevelDB Level { get { return m_Ctrl.m_DBMgr.m_LvDB; } }

    /// <summary>Opens an alert and runs its first frame.</summary>
    protected T Open<T>(EM_AlertStyle style, string param = "") where T : Component
    {
        m_Ctrl.m_AlertMgr.F_ShowAlert(style, param);
        // The single frame lets the alert's start-up code run before the caller reads the view.
        EngineHost.Step();
        return OpenAlert<T>();
    }
}

public class LobbyTests : LobbyTest
{
    /// <summary>
    /// Seeds activity 11 with a countdown of countTime seconds and returns a live badge; withImage
    /// decides whether the activity image is already in the resource folder.
    /// </summary>
    private GiftDouble_pre GiftDoubleBadge(int countTime, bool withImage)
    {
        Setting.m_ActivityDic[11] = new SettingDB.ActivityInfo { Index = "4", CountTime = countTime, ActiveImgAdd = "http://img/x2.png", Eff = 2 };
        // The image is looked up in the "active" pack under the MD5 hash of its URL, so the file
        // name has to come from the same hash helper.
        if (withImage) PutRes("active", m_Ctrl.m_PhoneHelper.CalculateMD5Hash("http://img/x2.png"), "");
        GiftDouble_pre prefab = EngineHost.MakePrefab<GiftDouble_pre>("GiftDouble");
        // Both start hidden so that later checks see the badge itself turn them on.
        prefab.Father.SetActive(false);
        prefab.X2MainEff.SetActive(false);
        return Object.Instantiate(prefab);
    }

    [Fact]
    public void GiftDoubleShowsTheX2BadgeCountingDownOpensTheActivityAndHidesWhenItEnds()
    {
        // The info box opens as a ParamAlert, so the test can read which activity it was given.
        EngineHost.PutResource("Alert/ActiveInfoBox", EngineHost.MakePrefab<ParamAlert>("ActiveInfoBox").gameObject);
        GiftDouble_pre badge = GiftDoubleBadge(10, true);

        EngineHost.Run(4.1f);
        Assert.True(badge.Father.activeSelf && badge.X2MainEff.activeSelf && badge.Title.gameObject.activeSelf);
        // After 4.1 seconds of frames, 10 - 4 = 6 whole seconds remain, shown as 00:00:06.
        Assert.Equal("00:00:06", badge.CoolDown.text);
        // At 7.1 seconds in, the countdown is still shown while the title is gone.
        EngineHost.Run(3f);
        Assert.True(badge.CoolDown.gameObject.activeSelf);
        Assert.False(badge.Title.gameObject.activeSelf);

        // The press opens the info box with the activity's Index, "4".
        badge.SendMessage("OnClick");
        Assert.Equal("4", OpenAlert<ParamAlert>().m_Param);
        // About 10.2 seconds have now passed, beyond the 10 second CountTime, so the badge hides.
        EngineHost.Run(3.1f);
        Assert.False(badge.Father.activeSelf);
    }

    [Fact]
    public void GiftDoubleStaysHiddenUntilTheActivityImageIsDownloadedAndWithoutAnActivity()
    {
        // CountTime 100 keeps the activity running, so only the missing image keeps the badge
        // hidden.
        GiftDouble_pre badge = GiftDoubleBadge(100, false);
        EngineHost.Run(4.1f);
        Assert.False(badge.Father.activeSelf || badge.X2MainEff.activeSelf);

        // With no activity left, the ActiveOk event hides a badge that was forced visible, on the
        // next frame.
        Setting.m_ActivityDic.Clear();
        badge.Father.SetActive(true);
        m_Ctrl.m_EventMgr.SendEvent(EM_GAMEEVENT.ActiveOk);
        EngineHost.Step();
        Assert.False(badge.Father.activeSelf);
    }

    [Fact]
    public void NoviceTipsLeadThroughTheFirstSpinThenMarkTheTutorialDoneOtherwiseShowTheBarNotice()
    {
        Level.V_Level = 1;
        NoviceTipsGame_pre prefab = EngineHost.MakePrefab<NoviceTipsGame_pre>("NoviceTips");
        // Every label and animation starts hidden, so each activeSelf check shows what the tips
        // turned on.
        prefab.Background.AddComponent<UISprite>();
        prefab.SpiningLab.SetActive(false);
        prefab.HomeLab.SetActive(false);
        prefab.Anim1.SetActive(false);
        prefab.Anim2.SetActive(false);
        prefab.TellersNotice.SetActive(false);
        NoviceTipsGame_pre tips = Object.Instantiate(prefab);
        tips.F_Init();

        // At 5.1 seconds, the first animation is showing and the spin label is not.
        EngineHost.Run(5.1f);
        Assert.False(tips.SpinLab.activeSelf);
        Assert.True(tips.Anim1.activeSelf);
        // After the spin and its result, the later stages appear at 4.1, 9.2 and 14.3 seconds: the
        // spinning label, then the home label, then the second animation with the home label
        // hidden again.
        tips.OnSpin();
        tips.OnSpinOK();
        EngineHost.Run(4.1f);
        Assert.True(tips.SpiningLab.activeSelf);
        EngineHost.Run(5.1f);
        Assert.True(tips.HomeLab.activeSelf);
        EngineHost.Run(5.1f);
        Assert.True(tips.Anim2.activeSelf);
        Assert.False(tips.HomeLab.activeSelf);
        // Finishing the tutorial stores V_NoviceTips as 1 and sends the after-tutorial tracking
        // event to the phone.
        Assert.Equal(1, Setting.V_NoviceTips);
        Assert.Contains("11_AfterTutorial|TutorialStep|Tutorial|1", m_Ctrl.m_PhoneHelper.m_Phone.m_Tracked);

        // With a diamond bar name set, a freshly made tips object shows the tellers notice on its
        // first frame.
        m_Ctrl.m_DBMgr.m_slotsDB.V_DiamondBarName = "TellersBar";
        NoviceTipsGame_pre notice = Object.Instantiate(prefab);
        EngineHost.Step();
        Assert.True(notice.TellersNotice.activeSelf);
    }

    [Fact]
    public void PlayTablePausesTheGameShowsThePagesSwipesAndGoesBack()
    {
        // The mission's PlayTable file names one background, three pages in BG, an end image and
        // the left and right arrows; each name also gets an image file in the Egypt pack.
        PutRes("Egypt", "PlayTable", "<root><PlayTable BackGround=\"bg\" BG=\"p1,p2,p3\" End=\"end\" Left=\"l\" Right=\"r\"/></root>");
        foreach (string img in new[] { "bg", "p1", "p2", "p3", "end", "l", "r" }) PutRes("Egypt", img, "");
        // The mission name picks the resource pack the table is read from.
        m_Ctrl.m_DBMgr.m_slotsDB.V_NowMission = new MissionDB.MissionInfo { name = "Egypt" };
        Listen(EM_GAMEEVENT.PlayTableInfo);
        PlayTableSonBG_pre bgPrefab = EngineHost.MakePrefab<PlayTableSonBG_pre>("PlayTableBG");
        // When the background's fade finishes, it calls OnEndPlayTable on the background; the 0.5
        // second duration is why the test runs 0.6 seconds.
        bgPrefab.BGAlpha.eventReceiver = bgPrefab.gameObject;
        bgPrefab.BGAlpha.callWhenFinished = "OnEndPlayTable";
        bgPrefab.BGAlpha.duration = 0.5f;
        PlayTablePanel_pre panelPrefab = EngineHost.MakePrefab<PlayTablePanel_pre>("PlayTable");
        panelPrefab.PlayTablePre = EngineHost.MakePrefab<PlayTableSon_pre>("Page").gameObject;
        panelPrefab.ChildRoot.gameObject.AddComponent<UICenterOnChild>();
        // The page root starts hidden, and the panel shows it once the pages are built.
        panelPrefab.ChildRoot.gameObject.SetActive(false);
        PlayTableSonBG_pre bg = Object.Instantiate(bgPrefab);
        PlayTablePanel_pre panel = Object.Instantiate(panelPrefab);

        // the game console opens it
        string tag = m_Ctrl.m_DBMgr.m_slotsDB.V_PlayerTable.BackGround;
        bg.F_InitPlayTable(tag, tag);
        bg.F_InitPlayTableFather(panel.gameObject);
        panel.F_InitPlayTable(bg.gameObject, tag);
        EngineHost.Run(0.6f);
        PlayTableSon_pre[] pages = panel.ChildRoot.GetComponentsInChildren<PlayTableSon_pre>();
        // There is one page per BG entry, in order, and each page has its end image's atlas set.
        Assert.Equal("bg", bg.BGImg.spriteName);
        Assert.Equal(new[] { "p1", "p2", "p3" }, pages.Select(p => p.PageImg.spriteName));
        Assert.DoesNotContain(pages, p => p.EndImg.atlas == null);
        Assert.True(panel.ChildRoot.gameObject.activeSelf);
        Assert.Equal(-920f, pages[2].transform.localPosition.x);

        // Pages sit 920 apart. The move event shifts pages[2] from -920 to 1840, which is 2760, or
        // three page widths, and the opposite move puts it back.
        m_Ctrl.m_EventMgr.SendEvent(EM_GAMEEVENT.MissionGroupMove, "1", "0");
        Assert.Equal(1840f, pages[2].transform.localPosition.x);
        m_Ctrl.m_EventMgr.SendEvent(EM_GAMEEVENT.MissionGroupMove, "-1", "1");
        Assert.Equal(-920f, pages[2].transform.localPosition.x);

        // Going back waits for the fade, then destroys the pages and the background and drops the
        // page images from the atlas manager.
        panel.OnClickBackToGame();
        EngineHost.Run(0.6f);
        Assert.True(pages[0] == null && bg == null);
        Assert.False(m_Ctrl.m_AtlasMgr.F_IsImgInResDic("p1"));
        // PlayTableInfo is sent with false when the table opens and with true when it closes.
        Assert.Equal(new[] { "PlayTableInfo:false", "PlayTableInfo:true" }, m_Events);
    }

    [Fact]
    public void FaceBookBonusShowsTheBonusAndCollectingCreditsTheCoinsAndCloses()
    {
        // 500 points plus the 2000 coin bonus gives 2500 after collecting; the coins are shown
        // with a dollar sign and a thousands separator.
        m_Server.FbBonus = new GameServer.FacebookBonus { Desc = "Thanks for the like", Coins = 2000 };
        Level.F_SetPlayerPoint(500);
        PutAlert<FaceBookBonus_pre>(EM_AlertStyle.FaceBookBonus);
        FaceBookBonus_pre box = Open<FaceBookBonus_pre>(EM_AlertStyle.FaceBookBonus, "0");
        Assert.Equal("Thanks for the like", box.FBBTitle.text);
        Assert.Equal("$2,000", box.FBBCoins.text);
        Assert.False(box.LoadingObj.activeSelf);

        // Collecting credits the points at once and hides the bonus, and the alert closes itself
        // within 3.1 seconds.
        box.SendMessage("OnClickCollect");
        Assert.Equal(2500, Level.V_GetNowPoint);
        Assert.False(box.BonusObj.activeSelf);
        EngineHost.Run(3.1f);
        Assert.Equal(0, m_Ctrl.m_AlertMgr.V_AlertNum);
    }

    [Fact]
    public void AFaceBookBonusTheServerNoLongerHasShowsExpired()
    {
        // With no bonus set on the server, the box turns on its expired mark, which starts hidden,
        // and stops loading.
        PutAlert<FaceBookBonus_pre>(EM_AlertStyle.FaceBookBonus).GiftExpired.SetActive(false);
        FaceBookBonus_pre box = Open<FaceBookBonus_pre>(EM_AlertStyle.FaceBookBonus, "1");
        Assert.True(box.GiftExpired.activeSelf);
        Assert.False(box.LoadingObj.activeSelf);
    }

    [Fact]
    public void FacebookLoginOffersItsCoinsLogsInAndCloseGoesToTheLobbyScene()
    {
        // The local Facebook user fb42 becomes the player's account once the login button is
        // pressed.
        FB.SetLocalUser("fb42");
        Level.V_fbShowBonus = "5000";
        PutAlert<FacebookLogin_pre>(EM_AlertStyle.FacebookLogin);
        FacebookLogin_pre box = Open<FacebookLogin_pre>(EM_AlertStyle.FacebookLogin);
        // The bonus string is shown with a thousands separator.
        Assert.Equal("5,000", box.FBNum1.text);

        box.SendMessage("OnClickFacebook");
        Assert.True(Level.V_IsFbLogin);
        Assert.Equal("fb42", Level.V_FBAccount);
        // Closing loads the scene named Scence and leaves no alert open.
        box.SendMessage("OnClickClose");
        Assert.Equal("Scence", Application.loadedLevelName);
        Assert.Equal(0, m_Ctrl.m_AlertMgr.V_AlertNum);
    }

    [Fact]
    public void FirstBuyShowsTheOfferAndOnlyAPaidPurchaseClearsIt()
    {
        // The 3725 seconds remaining are 3600 + 120 + 5, shown as 01:02:05.
        Setting.FiristBuy_pid = "first_pack";
        Setting.FirstBuy_value = 250000;
        Setting.FirstBuy_price = "1.99";
        Setting.FirstBuy_vippo = 20;
        Setting.FirstBuy_remainder = 3725;
        PutAlert<FirstBuy_pre>(EM_AlertStyle.FirstBuy);
        FirstBuy_pre box = Open<FirstBuy_pre>(EM_AlertStyle.FirstBuy);
        Assert.Equal(new[] { "250,000", "$1.99", "+20 Status Points", "01:02:05" },
            new[] { box.CoinsLabel.text, box.PricesLabel.text, box.VipPointsLabel.text, box.TimeLabel.text });

        // Until the phone accepts payments, the press leaves the offer's product id in place and
        // hides the loading mark.
        box.SendMessage("OnClickGoto");
        Assert.Equal("first_pack", Setting.FiristBuy_pid);
        Assert.False(box.loadingObj.activeSelf);

        // A paid purchase clears the product id, and on the next frame the timer reads 00:00:00.
        m_Ctrl.m_PhoneHelper.m_Phone.AcceptPayments();
        box.SendMessage("OnClickGoto");
        EngineHost.Step();
        Assert.Equal(string.Empty, Setting.FiristBuy_pid);
        Assert.Equal("00:00:00", box.TimeLabel.text);
    }

    [Fact]
    public void FirstPurchShowsTwoPackagesOverItsBackgroundUnderTheSamePurchaseRule()
    {
        // Two packages share one ID, and the background image is read from the FirstPurch pack as
        // the ID plus .png.
        Setting.FiristBuy_pid = "first_pack";
        Setting.V_PurchInfo = new SettingDB.FirstPurchInfo
        {
            ID = "7", Pid = { "pack_a", "pack_b" }, Coins = { "1000", "5000" }, Price = { "0.99", "4.99" },
        };
        PutRes("FirstPurch", "7.png", "");
        FirstPurch_pre prefab = PutAlert<FirstPurch_pre>(EM_AlertStyle.FirstPurch);
        // Each of coins and prices gets two label rows, filled in package order.
        prefab.CoinsList = Kids<UILabel>(prefab, 2);
        prefab.PricesList = Kids<UILabel>(prefab, 2);
        FirstPurch_pre box = Open<FirstPurch_pre>(EM_AlertStyle.FirstPurch);
        // Prices here carry a space after the dollar sign, unlike the first-buy box.
        Assert.Equal(new[] { "1,000", "5,000", "$ 0.99", "$ 4.99" }, box.CoinsList.Concat(box.PricesList).Select(l => l.text));
        Assert.Equal("FirstPurch/7.png", box.backImg.spriteName);

        // The second package's button follows the first-buy rule: nothing changes until payments
        // are accepted.
        box.SendMessage("OnClickGoto2");
        Assert.Equal("first_pack", Setting.FiristBuy_pid);
        m_Ctrl.m_PhoneHelper.m_Phone.AcceptPayments();
        box.SendMessage("OnClickGoto2");
        Assert.Equal(string.Empty, Setting.FiristBuy_pid);
    }

    [Fact]
    public void InBoxListsTheNewMessagesAndDragsOnlyWhenTallerThanItsWindow()
    {
        // Each row is 100 units tall; five rows make the list draggable, while the two rows left
        // after removing three do not.
        InBoxListBox_pre row = EngineHost.MakePrefab<InBoxListBox_pre>("InfoPre");
        row.BoxSize.size = new Vector3(600, 100, 0);
        PutAlert<InBoxInfo_pre>(EM_AlertStyle.InBoxInfo).InfoPre = row.gameObject;
        Setting.m_NewInfoList.AddRange(new[] { "a", "b", "c", "d", "e" });
        InBoxInfo_pre box = Open<InBoxInfo_pre>(EM_AlertStyle.InBoxInfo);
        InBoxListBox_pre[] rows = box.ListRoot.GetComponentsInChildren<InBoxListBox_pre>();
        Assert.Equal(new[] { "a", "b", "c", "d", "e" }, rows.Select(r => r.InfoLab.text));
        Assert.Equal(-250f, rows[4].transform.localPosition.y);
        Assert.True(box.RootDraggable.enabled);

        // The first box is closed, so the second Open returns a box built from the shortened
        // message list.
        box.SendMessage("OnClickClose");
        Setting.m_NewInfoList.RemoveRange(2, 3);
        Assert.False(Open<InBoxInfo_pre>(EM_AlertStyle.InBoxInfo).RootDraggable.enabled);
    }

    /// <summary>
    /// Registers the invite alert with its gift and invite row prefabs and a scroll bar on each
    /// drag panel; the end mark starts hidden so the test can see it turn on.
    /// </summary>
    private void PutInviteSystem()
    {
        InviteSystem_pre prefab = PutAlert<InviteSystem_pre>(EM_AlertStyle.InviteSystem);
        prefab.GiftsItemObj = EngineHost.MakePrefab<GameFriendInfo_pre>("Gift").gameObject;
        prefab.InviteItemObj = EngineHost.MakePrefab<InviteInfo_pre>("Invite").gameObject;
        prefab.GiftsDragPanel.verticalScrollBar = prefab.GiftsDragPanel.gameObject.AddComponent<UIScrollBar>();
        prefab.InviteDragPanel.verticalScrollBar = prefab.InviteDragPanel.gameObject.AddComponent<UIScrollBar>();
        prefab.InviteEnd.SetActive(false);
    }

    [Fact]
    public void InviteSystemShowsFriendsWhoPlayAndInvitesTheSelectedFriends()
    {
        // There are two Facebook friends, and only f1 plays on the server, at level 12; logging in
        // first puts the box straight into the friends view.
        FB.SetLocalUser("me", ("f1", "Ann"), ("f2", "Bob"));
        m_Ctrl.m_FbHelper.FB_CallFBLogin(null);
        m_Server.GameFriends.Add(new GameServer.GameFriend { FBId = "f1", Nick = "Ann", Level = 12 });
        PutInviteSystem();
        InviteSystem_pre box = Open<InviteSystem_pre>(EM_AlertStyle.InviteSystem);
        GameFriendInfo_pre friend = box.GiftsListRoot.GetComponentInChildren<GameFriendInfo_pre>();
        // The gift row shows the friend's nick, the level and the Facebook id as its icon sprite.
        Assert.Equal(new[] { "Ann", "12", "f1" }, new[] { friend.GiftsName.text, friend.GiftsLv.text, friend.GiftsIcon.spriteName });
        Assert.True(box.FriendPanel.activeSelf);

        // The invite tab lists every Facebook friend by name.
        box.SendMessage("OnClickInviteFriend");
        InviteInfo_pre[] cells = box.InviteListRoot.GetComponentsInChildren<InviteInfo_pre>();
        Assert.Equal(new[] { "Ann", "Bob" }, cells.Select(c => c.InviteName.text));
        Assert.True(box.InvitePanel.activeSelf && cells[1].YesObj.activeSelf);
        // After select-all and one press on Bob's cell, only f2 is sent to the server, and the end
        // mark shows.
        box.SendMessage("OnClickInviteSelectAll");
        Assert.True(cells[0].AddObj.activeSelf && cells[1].AddObj.activeSelf);
        cells[1].SendMessage("OnClickAdd");
        box.SendMessage("OnClickInvite");
        Assert.Equal(new[] { "f2" }, m_Server.Invited);
        Assert.True(box.InviteEnd.activeSelf);
    }

    [Fact]
    public void AFriendListAnswerThatIsNoXmlTellsTheFriendListFailed()
    {
        Listen(EM_GAMEEVENT.FriendListSortNotOk);
        // The down/ path answers with something that is not XML, so the sort request reports
        // FriendListSortNotOk with an empty parameter.
        m_Ctrl.m_WebHelper.m_ServerUrl = m_Server.Url + "down/";
        Level.F_GetFBFriendSort();
        Assert.Equal(new[] { "FriendListSortNotOk:" }, m_Events);
    }

    [Fact]
    public void InviteSystemLogsInFirstAndWhenTheFriendsQueryFailsFallsBackToTheDefaultDialog()
    {
        // The player is not yet logged in, so the box shows the Facebook panel rather than the
        // friends panel.
        FB.SetLocalUser("me", ("f1", "Ann"));
        PutInviteSystem();
        InviteSystem_pre box = Open<InviteSystem_pre>(EM_AlertStyle.InviteSystem);
        Assert.True(box.FbPanel.activeSelf);
        Assert.False(box.FriendPanel.activeSelf);

        // The first press only logs the player in.
        box.SendMessage("OnClickInviteFriend");
        Assert.True(Level.V_IsFbLogin);
        // With no friends to query, the second press ends loading, keeps the Facebook panel and
        // invites nobody.
        FB.SetLocalUser("me");
        box.SendMessage("OnClickInviteFriend");
        Assert.False(box.LoadingAnim.activeSelf);
        Assert.True(box.FbPanel.activeSelf);
        Assert.Empty(m_Server.Invited);
    }
}
