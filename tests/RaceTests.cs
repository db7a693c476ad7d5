/*
 * Exercises the race, ranking, gift bag, collect mission and shop views of the lobby. Tests seed
 * the game server's running race, last race or bags, fill RaceDB through F_GetRaceInfo, then build
 * panel prefabs, wire their child views and row prefabs, and check what the EngineHost frames
 * show. SeedRaces has to run before a race panel is built or refreshed, since the panels read
 * RaceDB. ParentStub logs each message that its rows send up through SendMessage, so a test can
 * compare the calls.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The parent of list rows, missing from the project: it keeps the presses its rows send up.</summary>
public class ParentStub : MonoBehaviour
{
    /// <summary>
    /// Each entry is the message name and its argument, as in "OnSelItem:2".
    /// </summary>
    public List<string> m_Got = new List<string>();

    /// <summary>
    /// Reached only through SendMessage from a row, with the argument the row sends.
    /// </summary>
    void OnClickRankClose(int lv)
    {
        m_Got.Add("OnClickRankClose:" + lv);
    }

    void OnSelItem(int index)
    {
        m_Got.Add("OnSelItem:" + index);
    }
}

public class RaceTests : LobbyTest
{
    private RaceDB Race { get { return m_Ctrl.m_DBMgr.m_RaceDB; } }

    /// <summary>
    /// FBId and avatar default to "0", which the end rank rows show as RankNotPic.
    /// </summary>
    private static GameServer.Racer Racer(string uid, string nick, long pts, string fbid = "0", string avatar = "0")
    {
        return new GameServer.Racer { UserId = uid, Nick = nick, Pts = pts, FBId = fbid, Avatar = avatar };
    }

    /// <summary>I am "u1", third of five; the first three ranks are paid; the last race had four racers.</summary>
    private void SeedRaces()
    {
        // u1 has 25000 points, third behind 90000 and 40000 among five racers, and 30 of the 100
        // seconds remain.
        Level.V_UserId = "u1";
        m_Server.RunningRace = new GameServer.Race
        {
            EndLenth = 30, RaceLenth = 100, Pool = 5000, Rewards = { 1000, 500, 100 },
            Racers = { Racer("u2", "Ann", 90000, "fbAnn"), Racer("u1", "Me", 25000), Racer("u3", "Cy", 40000), Racer("u4", "Di", 10000), Racer("u5", "Ed", 5000) },
        };
        // In the last race, u1 is second with 30000, u7 has avatar 3, and u8 is fourth, beyond the
        // three rewards.
        m_Server.LastRace = new GameServer.Race
        {
            Rewards = { 3000, 2000, 1000 },
            Racers = { Racer("u9", "Zed", 70000, "fbZed"), Racer("u1", "Me", 30000), Racer("u7", "Al", 20000, "0", "3"), Racer("u8", "Bo", 100) },
        };
        // Loads both races from the server into RaceDB.
        Race.F_GetRaceInfo();
    }

    [Fact]
    public void NoRacePanelShowsTheNotLoggedInViewLogsInThroughFacebookThenTheLoggedInView()
    {
        // A Facebook user exists but the player is not logged in, so the first panel shows the
        // not-logged-in view.
        FB.SetLocalUser("me");
        RaceNoRacePanel_pre prefab = EngineHost.MakePrefab<RaceNoRacePanel_pre>("NoRace");
        RaceNoRacePanel_pre panel = Object.Instantiate(prefab);
        EngineHost.Step();
        Assert.True(panel.NotLoginPanel.activeSelf);
        Assert.False(panel.IsLoginPanel.activeSelf);

        panel.SendMessage("OnClickFBLogin");
        Assert.True(Level.V_IsFbLogin);
        // The logged-in view is checked on a panel instantiated after the login.
        panel = Object.Instantiate(prefab);
        EngineHost.Step();
        Assert.True(panel.IsLoginPanel.activeSelf);
        Assert.False(panel.NotLoginPanel.activeSelf);
    }

    [Fact]
    public void RunningRaceShowsPoolTimeBarAndLeaderboardRefreshesFromTheServerAndEnds()
    {
        SeedRaces();
        Listen(EM_GAMEEVENT.RaceOpenValue);
        RaceNoFBLoginPanel_pre prefab = EngineHost.MakePrefab<RaceNoFBLoginPanel_pre>("Race");
        // The rank list is a child view with its own row prefab.
        prefab.RankInfo = Prefab<RaceRank_pre>(prefab);
        prefab.RankInfo.RankBoxPre = EngineHost.MakePrefab<RaceRankBox_pre>("RankBox").gameObject;
        RaceNoFBLoginPanel_pre panel = Object.Instantiate(prefab);
        panel.InitRaceBegin();
        // With 30 of 100 seconds left, the bar is filled to 1 - 30/100 = 0.7.
        Assert.Equal(new[] { "5000", "00:00:30", "RaceTimeFont" }, new[] { panel.GameRewardPool.text, panel.GameEndTime.text, panel.ProgBackImg.spriteName });
        Assert.Equal(0.7f, panel.GameEndProg.sliderValue, 3);

        // After 1.1 seconds the list shows one row per paid rank, ordered by points: Ann 90000, Cy
        // 40000, Me 25000.
        EngineHost.Run(1.1f);
        RaceRankBox_pre[] rows = panel.RankInfo.ListRoot.GetComponentsInChildren<RaceRankBox_pre>();
        Assert.Equal(new[] { "Ann", "Cy", "Me" }, rows.Select(r => r.NickName.text));
        EngineHost.Run(1f);
        // Points are shown divided by 100, so 90000 becomes "900 pts"; only the player's own row
        // has its flag on.
        Assert.Equal(new[] { "Top1", "900 pts", "fbAnn" }, new[] { rows[0].TopNumIcon.spriteName, rows[0].ScoreNum.text, rows[0].HeadIcon.spriteName });
        Assert.True(rows[2].SelfFlag.activeSelf);
        Assert.False(rows[0].SelfFlag.activeSelf);
        Assert.Equal("RaceTimeYello", panel.ProgBackImg.spriteName);

        // Dropping the third reward hides the third row after the next refresh, and adding it back
        // shows the row again.
        m_Server.RunningRace.Rewards.RemoveAt(2);
        Race.F_GetRaceInfo();
        EngineHost.Run(1f);
        Assert.False(rows[2].gameObject.activeSelf);
        m_Server.RunningRace.Rewards.Add(100);
        Race.F_GetRaceInfo();
        EngineHost.Run(1f);
        Assert.True(rows[2].gameObject.activeSelf);

        // The new pool and end time on the server show up after the next refresh: 11 seconds are
        // left here, then a plain "10" once ten seconds remain.
        m_Server.RunningRace.Pool = 8000;
        m_Server.RunningRace.EndLenth = 12;
        EngineHost.Run(17f);
        Assert.Equal("8000", panel.GameRewardPool.text);
        Assert.Equal("00:00:11", panel.GameEndTime.text);
        EngineHost.Run(1f);
        Assert.Equal("10", panel.GameEndTime.text);

        // Running past the end closes the race and sends one RaceOpenValue; the bar turns red, and
        // 1.1 seconds later the rank list is emptied.
        EngineHost.Run(10f);
        Assert.True(Race.V_JustEndRace);
        Assert.False(Race.V_IsOpenRace);
        Assert.Equal("RaceTimeRed", panel.ProgBackImg.spriteName);
        Assert.Equal(new[] { "RaceOpenValue:" }, m_Events);
        EngineHost.Run(1.1f);
        Assert.Empty(panel.RankInfo.ListRoot.GetComponentsInChildren<RaceRankBox_pre>());
    }

    [Fact]
    public void RaceHeaderShowsTheRacerCountAndTheThreeRowsNearMeOrOnlyMine()
    {
        SeedRaces();
        RaceStartRacePanel_pre prefab = EngineHost.MakePrefab<RaceStartRacePanel_pre>("RaceStart");
        prefab.PlayerInfo_1 = Prefab<RacePlayer_pre>(prefab);
        prefab.PlayerInfo_2 = Prefab<RacePlayer_pre>(prefab);
        prefab.PlayerInfo_3 = Prefab<RacePlayer_pre>(prefab);
        RaceStartRacePanel_pre panel = Object.Instantiate(prefab);
        RacePlayer_pre[] rows = { panel.PlayerInfo_1, panel.PlayerInfo_2, panel.PlayerInfo_3 };

        // Five racers are counted. With u1 third, the rows show ranks 2, 3 and 4, with u1 in the
        // middle row: its own background, a reward of 100 from the third reward, and 25000 shown
        // as "250 pts". Rank 4 has no reward.
        panel.F_InitRacePlayerInfo();
        Assert.Equal("5", panel.Lab_RaceNum.text);
        Assert.Equal(new[] { "2", "3", "4" }, rows.Select(r => r.RankNum.text));
        Assert.Equal(new[] { "MyBg", "100", "250 pts" }, new[] { rows[1].BackImg.spriteName, rows[1].ReawrdLab.text, rows[1].ScoreNum.text });
        Assert.True(rows[1].RewardObj.activeSelf);
        Assert.False(rows[2].RewardObj.activeSelf);
        Assert.Equal("OtherBg", rows[2].BackImg.spriteName);

        // Showing only self puts rank 3 in the first row, and the other rows use the other
        // background.
        panel.V_IsOnlyShowSelf = true;
        panel.F_InitRacePlayerInfo();
        Assert.Equal("3", rows[0].RankNum.text);
        Assert.Equal("MyBg", rows[0].BackImg.spriteName);
        Assert.Equal("OtherBg", rows[1].BackImg.spriteName);
    }

    [Fact]
    public void RaceMorePanelOpensItsTabsRefreshesThemOnRaceInfoAndCloses()
    {
        SeedRaces();
        RaceMorePanel_pre prefab = EngineHost.MakePrefab<RaceMorePanel_pre>("RaceMore");
        prefab.HistoryInfo = Prefab<RaceHistory_pre>(prefab);
        prefab.HistoryInfo.ItemPre = EngineHost.MakePrefab<EndRankInfo_pre>("EndRank").gameObject;
        prefab.RewardInfo = Prefab<RaceReward_pre>(prefab);
        prefab.RewardInfo.ItemPre = EngineHost.MakePrefab<RaceRewardBox_pre>("RewardBox").gameObject;
        // The open animation calls MoreInfoPlayEnd on the panel when it finishes, which is why the
        // test waits 1.1 seconds after pressing Reward.
        prefab.MoreInfoOpen.eventReceiver = prefab.gameObject;
        prefab.MoreInfoOpen.callWhenFinished = "MoreInfoPlayEnd";
        RaceMorePanel_pre panel = Object.Instantiate(prefab);
        EngineHost.Step();

        panel.F_SetMorePanel(true);
        panel.SendMessage("OnClickReward");
        EngineHost.Run(1.1f);
        // The reward tab lists the running race's three rewards in order, with the double effect
        // shown.
        Assert.True(panel.RewardInfo.gameObject.activeSelf && panel.Race2XEff.activeSelf);
        Assert.False(panel.Img_RewardBtnFont.enabled);
        Assert.Equal(new[] { "1000", "500", "100" }, panel.RewardInfo.ListRoot.GetComponentsInChildren<RaceRewardBox_pre>().Select(r => r.rewardNum.text));

        // A fourth reward reaches the open tab on the frame after F_GetRaceInfo, and the ranks are
        // numbered 1 to 4.
        m_Server.RunningRace.Rewards.Add(50);
        Race.F_GetRaceInfo();
        EngineHost.Step();
        Assert.Equal(new[] { "1", "2", "3", "4" }, panel.RewardInfo.ListRoot.GetComponentsInChildren<RaceRewardBox_pre>().Select(r => r.RankNum.text));

        // History lists the four racers of the last race, and each tab press hides the other tabs.
        panel.SendMessage("OnClickHistory");
        Assert.True(panel.HistoryInfo.gameObject.activeSelf);
        Assert.False(panel.RewardInfo.gameObject.activeSelf);
        Assert.Equal(4, panel.HistoryInfo.ListRoot.GetComponentsInChildren<EndRankInfo_pre>().Length);
        panel.SendMessage("OnClickRank");
        Assert.True(panel.RankInfo.gameObject.activeSelf);

        // With the more panel closed, tab presses show nothing.
        panel.F_SetMorePanel(false);
        panel.SendMessage("OnClickHistory");
        Assert.False(panel.HistoryInfo.gameObject.activeSelf || panel.RewardInfo.gameObject.activeSelf || panel.RankInfo.gameObject.activeSelf);
    }

    [Fact]
    public void EndRankRowsShowTopIconsScoreRewardNameSelfFlagAndAvatar()
    {
        // Avatar 3 is drawn from the Icon/3 texture and shown as FBICON3.
        EngineHost.PutResource("Icon/3", new Texture2D(64, 64));
        SeedRaces();
        RaceHistory_pre prefab = EngineHost.MakePrefab<RaceHistory_pre>("History");
        prefab.ItemPre = EngineHost.MakePrefab<EndRankInfo_pre>("EndRank").gameObject;
        RaceHistory_pre history = Object.Instantiate(prefab);
        history.F_InitAllHistory();
        EndRankInfo_pre[] rows = history.ListRoot.GetComponentsInChildren<EndRankInfo_pre>();

        // Zed, first with 70000, shows "700 pts", the first reward 3000 and his Facebook id as the
        // head icon. Rank 1 uses TopNumIcon, while rank 4, with reward 0 and no picture, uses
        // TopNumIconOther.
        Assert.Equal(new[] { "Top11", "700 pts", "3000", "Zed", "fbZed" },
            new[] { rows[0].TopNumIcon.spriteName, rows[0].ScoreNum.text, rows[0].Bonusnum.text, rows[0].NickName.text, rows[0].HeadIcon.spriteName });
        Assert.True(rows[0].TopNumIcon.enabled);
        Assert.False(rows[0].TopNumIconOther.enabled || rows[0].SelfFlag.activeSelf);
        Assert.True(rows[1].SelfFlag.activeSelf);
        Assert.Equal("FBICON3", rows[2].HeadIcon.spriteName);
        Assert.Equal(new[] { "4", "0", "RankNotPic" }, new[] { rows[3].RankNum.text, rows[3].Bonusnum.text, rows[3].HeadIcon.spriteName });
        Assert.True(rows[3].TopNumIconOther.enabled);
        Assert.False(rows[3].TopNumIcon.enabled);
    }

    [Fact]
    public void WhenTheRaceEndsOnTheServerTheRaceIsClosedAndTheRacePanelStaysIdle()
    {
        SeedRaces();
        // With no running race on the server, refreshing closes the race, clears its info, gives
        // -1 as the player's rank index and sends RaceInfoChange once.
        m_Server.RunningRace = null;
        Listen(EM_GAMEEVENT.RaceInfoChange);
        Race.F_GetRaceInfo();
        Assert.False(Race.V_IsOpenRace);
        Assert.Null(Race.V_GetRaceInfo);
        Assert.Equal(-1, Race.F_GetSelfRankIndex());
        Assert.Equal(new[] { "RaceInfoChange:" }, m_Events);

        RaceNoFBLoginPanel_pre panel = Object.Instantiate(EngineHost.MakePrefab<RaceNoFBLoginPanel_pre>("Race"));
        // A panel started after that leaves its time label empty.
        panel.InitRaceBegin();
        EngineHost.Run(2.1f);
        Assert.Equal(string.Empty, panel.GameEndTime.text);
    }

    [Fact]
    public void GiftBagRowsShowSenderMessageAndAmountAndCollectOrRefuseThroughTheServer()
    {
        // 100 chips plus the 500 coin bag gives 600, and refusing the club request leaves the
        // chips unchanged.
        m_Server.Chips = 100;
        m_Server.Bags.Add(new GameServer.Bag { Id = 1, Type = 1, ValueType = 101, FBId = "fb1", SendName = "Ann", Msg = "A gift", Btn = "collect", Coins = 500 });
        m_Server.Bags.Add(new GameServer.Bag { Id = 2, Type = 7, ValueType = 2, SendName = "Bob", Msg = "Join my club?", Btn = "Agree", Btn2 = "Refuse" });
        FriendInfo_pre row = EngineHost.MakePrefab<FriendInfo_pre>("Bag");
        // The atlas holds a sprite named 101, and the first bag, of value type 101, shows it; the
        // second bag, of value type 2, is expected to show 100.
        row.IconBG.atlas = row.IconBG.gameObject.AddComponent<UIAtlas>();
        row.IconBG.atlas.spriteList.Add(new UIAtlas.Sprite { name = "101" });
        row.NotAgreeObj.SetActive(false);
        row.AgreeObj.SetActive(false);
        PutAlert<GiftSystem_pre>(EM_AlertStyle.GiftSystem).ItemPre = row.gameObject;
        GiftSystem_pre bag = Open<GiftSystem_pre>(EM_AlertStyle.GiftSystem);
        FriendInfo_pre[] rows = bag.ListRoot.GetComponentsInChildren<FriendInfo_pre>();

        Assert.Equal(new[] { "Ann", "A gift", "$500", "101", "color1", "COLLECT", "fb1" }, new[] { rows[0].BagSendName.text, rows[0].BagScre.text,
            rows[0].BagScre2.text, rows[0].IconBG.spriteName, rows[0].colorBG.spriteName, rows[0].BagReceiveBtn.text, rows[0].BagIcon.spriteName });
        Assert.True(rows[0].NotAgreeObj.activeSelf);
        Assert.Equal(new[] { "100", "color2", "Agree", "Refuse" }, new[] { rows[1].IconBG.spriteName, rows[1].colorBG.spriteName,
            rows[1].BagAgreeBtn.text, rows[1].BagDisagreeBtn.text });
        Assert.True(rows[1].AgreeObj.activeSelf);
        Assert.False(rows[1].BoxA.gameObject.activeSelf);

        // Collecting removes the row on the next frame, leaving only Bob's.
        rows[0].SendMessage("OnClickCollect");
        Assert.Equal(600, Level.V_GetNowPoint);
        EngineHost.Step();
        rows = bag.ListRoot.GetComponentsInChildren<FriendInfo_pre>();
        Assert.Equal(new[] { "Bob" }, rows.Select(r => r.BagSendName.text));
        rows[0].SendMessage("OnClickDisagree");
        EngineHost.Step();
        Assert.Empty(bag.ListRoot.GetComponentsInChildren<FriendInfo_pre>());
        Assert.Equal(600, Level.V_GetNowPoint);
    }

    [Fact]
    public void CollectMissionRowShowsItsFiveItemsItsCollectStateAndForwardsThePress()
    {
        // There are two missions of five items each, read from eight bonuses: row i starts at
        // bonus index 5i, so the second row's third label is bonus 7, that is 100 × 8 = 800.
        Level.V_CollectMission.Add(new LevelDB.CollectMission { m_ExtraBonus = 5000, m_LV = 3 });
        Level.V_CollectMission.Add(new LevelDB.CollectMission { m_ExtraBonus = 8000, m_LV = 6 });
        for (int i = 0; i < 8; i++) Level.V_CollectMissionBonus.Add(new LevelDB.CollectBonus { m_SpriteBonus = 100 * (i + 1), m_SpriteName = "item" + i });
        CollectMissionInfo_pre prefab = EngineHost.MakePrefab<CollectMissionInfo_pre>("Collect");
        prefab.CollectListLab = Kids<UILabel>(prefab, 5);
        prefab.CollectListSprite = Kids<UISprite>(prefab, 5);
        prefab.CollectListSpriteBG = Kids<UISprite>(prefab, 5);
        ParentStub list = new GameObject("CollectList").AddComponent<ParentStub>();
        CollectMissionInfo_pre row = Object.Instantiate(prefab);

        row.F_InitCollectMisInfo(list.gameObject, 0);
        Assert.Equal(new[] { "5,000", "collect" }, new[] { row.CollectBonus.text, row.CollectSprite.spriteName });
        Assert.True(row.CollectBox.enabled);
        Assert.Equal(new[] { "100", "200", "300", "400", "500" }, row.CollectListLab.Select(l => l.text));
        Assert.Equal("item4", row.CollectListSprite[4].spriteName);
        // The press forwards the mission's m_LV, 3, to the parent list.
        row.SendMessage("OnClickRankClose");
        Assert.Equal(new[] { "OnClickRankClose:3" }, list.m_Got);

        CollectMissionInfo_pre second = Object.Instantiate(prefab);
        second.F_InitCollectMisInfo(list.gameObject, 1);
        // The second mission shows the grey sprite, and its box cannot be pressed.
        Assert.Equal(new[] { "collectHui", "800" }, new[] { second.CollectSprite.spriteName, second.CollectListLab[2].text });
        Assert.False(second.CollectBox.enabled);
        // Marking the first mission collected and initialising it again shows "collected" and
        // disables its box.
        Level.V_CollectMission[0].m_IfCollect = true;
        row.F_InitCollectMisInfo(list.gameObject, 0);
        Assert.Equal("collected", row.CollectSprite.spriteName);
        Assert.False(row.CollectBox.enabled);
    }

    [Fact]
    public void SelfTopInfoShowsTheFacebookPromptUntilLoggedInThenMyEntry()
    {
        // Until the Facebook login the entry shows the prompt; an entry made afterwards shows the
        // rank info.
        FB.SetLocalUser("me");
        Setting.V_SelfRankInfo = new SettingDB.RankInfo { Index = "2", Nick = "Me", info = "Lv 30", FBId = "me" };
        SelfTopInfo_pre prefab = EngineHost.MakePrefab<SelfTopInfo_pre>("SelfTop");
        SelfTopInfo_pre entry = Object.Instantiate(prefab);
        EngineHost.Step();
        Assert.True(entry.NeedFBObj.activeSelf);
        Assert.False(entry.RankInfo.activeSelf);

        entry.SendMessage("OnClickFBLogin");
        entry = Object.Instantiate(prefab);
        EngineHost.Step();
        Assert.True(entry.RankInfo.activeSelf);
        // Rank index 2 is shown as the silver sprite, with the number label off.
        Assert.False(entry.RankNum.enabled);
        Assert.Equal(new[] { "silver", "Me", "Lv 30", "me" }, new[] { entry.UserRank.spriteName, entry.UserName.text, entry.UserLevel.text, entry.UserHeadIcon.spriteName });
    }

    [Fact]
    public void TopInfoSelfShowsMyWeekRankBonusAndPayoutCountdownOrTheMonthDescription()
    {
        Setting.m_WeekRankSelf = new SettingDB.RankInfo { Index = "5", Nick = "Me", info = "Lv 30", bonus = "20000", FBId = "me" };
        Setting.m_MonthRankSelf = new SettingDB.RankInfo { Index = "1", Nick = "Me", desc = "Play more to win" };
        // 90061 seconds is 86400 + 3600 + 60 + 1, shown as "1d 01:01:01".
        Setting.V_WeekRankTime = 90061;
        TopInfoSelf_pre prefab = EngineHost.MakePrefab<TopInfoSelf_pre>("TopSelf");
        TopInfoSelf_pre week = Object.Instantiate(prefab);
        week.F_initTopInfo(EM_TopStyle.ThisWeek, EM_TopStyle.ThisWeek);
        Assert.Equal(new[] { "Top44", "5", "$20000", "Pays out in 1d 01:01:01", "me" },
            new[] { week.UserRank.spriteName, week.RankNum.text, week.UserBonus.text, week.UserTime.text, week.UserHeadIcon.spriteName });
        Assert.True(week.Btn.activeSelf);

        // The test only requires initialising without a week entry to complete.
        Setting.m_WeekRankSelf = null;
        Object.Instantiate(prefab).F_initTopInfo(EM_TopStyle.ThisWeek, EM_TopStyle.ThisWeek);

        TopInfoSelf_pre month = Object.Instantiate(prefab);
        // The month view shows the description in place of the button.
        month.F_initTopInfo(EM_TopStyle.ThisMonth, EM_TopStyle.ThisMonth);
        Assert.Equal(new[] { "Top11", "Play more to win" }, new[] { month.UserRank.spriteName, month.BtnNoneLab.text });
        Assert.False(month.Btn.activeSelf);
        Assert.True(month.BtnNoneLab.enabled);
    }

    [Fact]
    public void ShopItemPressSelectsItInItsParentAndTheCheckMarkFollows()
    {
        ParentStub shop = new GameObject("Shop").AddComponent<ParentStub>();
        ShopItem_pre prefab = EngineHost.MakePrefab<ShopItem_pre>("Item");
        prefab.ParObj = shop.gameObject;
        ShopItem_pre first = Object.Instantiate(prefab);
        ShopItem_pre second = Object.Instantiate(prefab);
        // The second item has index 2, and a press sends OnSelItem with it to ParObj.
        second.index = 2;
        EngineHost.Step();

        second.SendMessage("OnClickBuy");
        Assert.Equal(new[] { "OnSelItem:2" }, shop.m_Got);
        // The check mark is on only for the item whose index matches.
        first.F_SetCheckIndex(2);
        second.F_SetCheckIndex(2);
        Assert.False(first.CheckImg.enabled);
        Assert.True(second.CheckImg.enabled);
    }
}
