/*
 * Runs the machine add-ons on the "Reels" machine that AddOnTest sets up. Each test seeds the
 * mission and slots data, builds a prefab and starts it under SlotsAndReward. It then sends game
 * events and moves engine time forward with EngineHost.Run, and checks labels, bars, shown
 * objects, opened alerts and the events in m_Events. The expected numbers follow from the base
 * setup. The play cost is the bet times OpenRule 25, so bet 2 costs 50, bet 5 costs 125 and bet 10
 * costs 250. Cell i lies on reel i / 3 and row i % 3, at (-200 + 100 × reel, 100 − 100 × row). Run
 * times are picked to land just before or just after an animation ends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CollectBarTests : AddOnTest
{
    /// <summary>
    /// Picks the bar's skin through V_DiamondBarName and seeds the mission: 3 of 10 diamonds
    /// collected and a bonus of 12.5. The diamond values are keyed by bet, 40 for bet 2 and 80 for
    /// bet 4, so the bar's value label follows bet changes.
    /// </summary>
    private DiamondBar_pre StartDiamondBar(string skin)
    {
        Slots.V_DiamondBarName = skin;
        m_Mission.IconNowNum = 3;
        m_Mission.IconFullNum = 10;
        m_Mission.IconBonus = 12.5f;
        m_Mission.IconBet[2f] = 40;
        m_Mission.IconBet[4f] = 80;
        DiamondBar_pre pre = Prefab<DiamondBar_pre>();
        pre.DiamondPre = Prefab<DiamondPoint_pre>().gameObject;
        pre.Icon_16Pre = Prefab<Icon_16Anim_pre>().gameObject;
        pre.WalletPointPre = Prefab<WalletPoint_pre>().gameObject;
        pre.TellersAnimPre = Prefab<DelayAnim_pre>().gameObject;
        // Listening starts before the bar does, so a DiamondPointEnd raised at any later point
        // ends up in m_Events.
        Listen(EM_GAMEEVENT.DiamondPointEnd);
        return StartAddOn(pre);
    }

    /// <summary>
    /// Collects diamonds at cells 0 and 14, the first and last cells, so the flying diamonds start
    /// near (-200, 100) and (200, -100); now, full and bonus are the values the bar should show
    /// once they land.
    /// </summary>
    private void Collect(int now, float bonus)
    {
        Slots.V_DiamondList = new List<int> { 0, 14 };
        Slots.V_IconNowNum = now;
        Slots.V_IconFullNum = 10;
        Slots.V_IconBonus = bonus;
        Send(EM_GAMEEVENT.DiamondPoint, "-1");
    }

    [Fact]
    public void DiamondBarShowsItsProgressAndFliesCollectedDiamondsIn()
    {
        DiamondBar_pre bar = StartDiamondBar("DiamondBar");
        // The slider is the collected share, 3 / 10 = 0.3.
        Assert.Equal(new[] { "3", "10", "40" }, new[] { bar.NowDiamond.text, bar.FullDiamond.text, bar.Diamond.text });
        Assert.Equal(0.3f, bar.DiamondSlide.sliderValue, 3);

        Collect(5, 900);
        // At 0.45 s the diamonds are still near their start cells. By 2.05 s they have landed and
        // been removed, the labels show 5 and 900, and the slider reads 5 / 10.
        EngineHost.Run(0.45f);
        Vector3[] diamonds = bar.GetComponentsInChildren<DiamondPoint_pre>().Select(d => d.transform.localPosition).ToArray();
        Assert.True(diamonds[0].x < -150 && diamonds[0].y > 75 && diamonds[1].x > 150 && diamonds[1].y < -75);
        EngineHost.Run(1.6f);
        Assert.Equal(new[] { "5", "900" }, new[] { bar.NowDiamond.text, bar.Bonus.text });
        Assert.Equal(0.5f, bar.DiamondSlide.sliderValue, 3);
        Assert.Empty(bar.GetComponentsInChildren<DiamondPoint_pre>());
        Assert.Equal(new[] { "DiamondPointEnd:" }, m_Events);

        // Changing the bet to 4 switches the label to the bet-4 value, 80.
        Slots.F_SetPlayerBet(4);
        Assert.Equal("80", bar.Diamond.text);
    }

    [Fact]
    public void WalletBarKeepsTheBonusCentsAndEndsAfterTheWalletsArrive()
    {
        DiamondBar_pre bar = StartDiamondBar("WalletBar");
        bar.WalletEff.SetActive(false);
        // The wallet skin shows the bonus with two decimals (12.5 gives "12.50") and leaves the
        // count label empty.
        Assert.Equal(new[] { "12.50", "" }, new[] { bar.Bonus.text, bar.NowDiamond.text });
        Collect(6, 20.25f);
        // After 1.6 s the wallet effect is on but the end event has not come. After 1.2 s more
        // come the bonus "20.25", the slider at 6 / 10 and DiamondPointEnd.
        EngineHost.Run(1.6f);
        Assert.True(bar.WalletEff.activeSelf);
        Assert.Empty(m_Events);
        EngineHost.Run(1.2f);
        Assert.Equal("20.25", bar.Bonus.text);
        Assert.Equal(0.6f, bar.DiamondSlide.sliderValue, 3);
        Assert.Equal(new[] { "DiamondPointEnd:" }, m_Events);
    }

    [Fact]
    public void TellersBarShowsTheCollectedValueUntilItsAnimationEnds()
    {
        DiamondBar_pre bar = StartDiamondBar("TellersBar");
        // CollectValue starts hidden so the test can see the collect turn it on.
        bar.CollectValue.gameObject.SetActive(false);
        Assert.Equal("30", bar.TellerPre.text);
        Collect(10, 900);
        EngineHost.Run(1.6f);
        Assert.True(bar.CollectValue.gameObject.activeSelf);
        Assert.Equal("80", bar.CollectValue.text);
        Assert.Empty(m_Events);
        // After 0.8 s more the tellers animation is over: the collected value is hidden again, and
        // only then is DiamondPointEnd raised.
        EngineHost.Run(0.8f);
        Assert.False(bar.CollectValue.gameObject.activeSelf);
        Assert.Equal(new[] { "100", "10" }, new[] { bar.TellerPre.text, bar.NowDiamond.text });
        Assert.Equal(new[] { "DiamondPointEnd:" }, m_Events);
    }

    [Fact]
    public void MoveBarFillsOverSpinsPaysItsStepAndSwapsTheBetInFreeSpins()
    {
        PutAlert<ParamAlert>(EM_AlertStyle.MoveBarWinStep);
        // One reward step is reached, so the first of five collect sprites is lit, and 2 of 10
        // moves fill the scroll bar to 0.2.
        m_Mission.RewardTopCollectNum = 1;
        m_Mission.NowTopCollectNum = 2;
        m_Mission.AllTopCollectNum = 10;
        MoveBar_pre pre = Prefab<MoveBar_pre>();
        pre.SpriteCollects = Kids(pre, "c1", "c2", "c3", "c4", "c5");
        pre.Step = new UISprite[0];
        pre.CollectMoveIcon = Prefab<CollectSpriteIcon_pre>().gameObject;
        // The bar object and its MoveIcon child start active.
        GameObject barObj = Kids(pre, "MoveBarObj")[0];
        Kids(barObj, "MoveIcon")[0].SetActive(true);
        barObj.SetActive(true);
        MoveBar_pre bar = StartAddOn(pre);
        Assert.Equal(new[] { true, false, false, false, false }, Shown(bar.SpriteCollects));
        Assert.Equal(0.2f, bar.MoveIconScrollBar.scrollValue, 3);

        Listen(EM_GAMEEVENT.DiamondPointEnd, EM_GAMEEVENT.AddCoin);
        // A collect at cell 4 that fills the bar to 10 of 10 and moves the reward from step 1 to
        // step 2, paying 5000.
        Slots.TopCollectIconPos = new List<string> { "4" };
        Slots.NowTopCollectNum = 10;
        Slots.AllTopCollectNum = 10;
        Slots.RewardTopCollectNum = 2;
        Slots.StartRewardTopCollectNum = 1;
        Slots.RewardCoins = 5000;
        Send(EM_GAMEEVENT.CollectMoveIcon);
        EngineHost.Run(0.6f);
        // At 0.6 s the moving icon has landed (DiamondPointEnd) and the bar is filling. After 4 s
        // more the 5000 coins are paid, the bar is back at 0, and two steps are shown.
        Assert.Equal(new[] { "DiamondPointEnd:" }, m_Events);
        Assert.True(bar.MoveIconScrollBar.scrollValue > 0.2f);
        EngineHost.Run(4f);
        Assert.Equal(new[] { "DiamondPointEnd:", "AddCoin:5000" }, m_Events);
        Assert.Equal(0f, bar.MoveIconScrollBar.scrollValue);
        Assert.Equal(new[] { true, true, false, false, false }, Shown(bar.SpriteCollects));
        Assert.Equal("1", OpenAlert<ParamAlert>().m_Param);

        // In free spins the bet multiplier becomes FreeSpinMult 10, so the cost is 10 × 25 = 250
        // and the add-ons get "max". With no free spins left, bet 2, cost 50 and "min" come back.
        Slots.V_FreeSpinNum = 5;
        Slots.FreeSpinMult = 10;
        Send(EM_GAMEEVENT.CanSpin);
        Assert.Equal(new object[] { 10f, 250L, "max" }, new object[] { Slots.m_selMult, Slots.V_PlayCost, AddOns.minify });
        Slots.V_FreeSpinNum = 0;
        Send(EM_GAMEEVENT.CanSpin);
        Assert.Equal(new object[] { 2f, 50L, "min" }, new object[] { Slots.m_selMult, Slots.V_PlayCost, AddOns.minify });
    }

    [Fact]
    public void OnceJackPotBarLightsTheCollectedSlotsAndOpensTheWonJackpot()
    {
        PutAlert<ParamAlert>(EM_AlertStyle.OnceJackPotBonus);
        // After 6 s the three once-jackpot labels show these values with thousands separators.
        m_Mission.OnceMinor = 1000;
        m_Mission.OnceMajor = 5000;
        m_Mission.OnceGrand = 20000;
        OnceJackPotBar_pre pre = Prefab<OnceJackPotBar_pre>();
        pre.SpriteCollects = Kids(pre, "1", "2", "3", "4", "5", "6", "7", "8");
        pre.CollectSpriteIcon = Prefab<CollectSpriteIcon_pre>().gameObject;
        OnceJackPotBar_pre bar = StartAddOn(pre);
        EngineHost.Run(6f);
        Assert.Equal(new[] { "1,000", "5,000", "20,000" }, new[] { bar.MiniValue.text, bar.MajorValue.text, bar.GrandValue.text });

        // Two newly collected cells bring the lit count to OnceCollectNum 3. The reward 5000
        // equals OnceMajor, so the alert gets "Major".
        m_Mission.OnceCollectPos = new List<string> { "0", "5" };
        m_Mission.OnceCollectNum = 3;
        m_Mission.OnceRewardNum = 5000;
        Send(EM_GAMEEVENT.CollectSprite);
        EngineHost.Run(0.9f);
        Assert.Equal(3, bar.SpriteCollects.Count(s => s.activeSelf));
        EngineHost.Run(1f);
        Assert.Equal("Major", OpenAlert<ParamAlert>().m_Param);

        // A new spin turns every collected slot off.
        Send(EM_GAMEEVENT.StartSpin);
        Assert.DoesNotContain(true, Shown(bar.SpriteCollects));
    }
}

public class JackPotBarTests : AddOnTest
{
    [Fact]
    public void AllJackPotCountsUpDimsJackpotsTheBetMissesAndTipsTheMinimumBet()
    {
        // The jackpot minimum bets 1, 2 and 5 times OpenRule 25 give the tips 25, 50 and 125. At
        // bet 2 only the background of the third jackpot, whose bet is above 2, is enabled.
        m_Mission.AllJackPot = new long[] { 1000, 5000, 20000 };
        m_Mission.AllJackPotBet = new float[] { 1, 2, 5 };
        AllJackPot_pre pre = Prefab<AllJackPot_pre>();
        pre.BetLab2 = Kids<UILabel>(pre, 3);
        pre.BetObj2 = Kids(pre, "b1", "b2", "b3");
        pre.BgSprite2 = Kids<UISprite>(pre, 3);
        pre.JaPot1.SetActive(false);
        pre.JaPot2.SetActive(false);
        AllJackPot_pre jp = StartAddOn(pre);
        Assert.True(jp.JaPot1.activeSelf);
        Assert.False(jp.JaPot2.activeSelf);
        Assert.Equal(new[] { "$1,000", "$5,000", "$20,000" }, new[] { jp.minorValue.text, jp.majorValue.text, jp.megaValue.text });
        Assert.Equal(new[] { "Min bet 25", "Min bet 50", "Min bet 125" }, jp.BetLab2.Select(l => l.text));
        Assert.Equal(new[] { false, false, true }, jp.BgSprite2.Select(s => s.enabled));

        // The labels count up from the old values. After 20 s the minor is between 10,000 and
        // 12,000 on its way from 1,000 to 21,000, and by 41 s all three show the new values. A
        // later step of only 10 lands within 1 s.
        m_Mission.AllJackPot = new long[] { 21000, 25000, 80000 };
        Send(EM_GAMEEVENT.slotsResultOk);
        EngineHost.Run(20f);
        Assert.InRange(long.Parse(jp.minorValue.text.Trim('$').Replace(",", "")), 10000, 12000);
        EngineHost.Run(21f);
        Assert.Equal(new[] { "$21,000", "$25,000", "$80,000" }, new[] { jp.minorValue.text, jp.majorValue.text, jp.megaValue.text });
        m_Mission.AllJackPot = new long[] { 21010, 25000, 80000 };
        Send(EM_GAMEEVENT.slotsResultOk);
        EngineHost.Run(1f);
        Assert.Equal("$21,010", jp.minorValue.text);

        // Clicking the third jackpot shows only its bet tip, which is hidden again within 4.1 s.
        jp.SendMessage("OnClickThreeJackPot3");
        Assert.Equal(new[] { false, false, true }, Shown(jp.BetObj2));
        EngineHost.Run(4.1f);
        Assert.DoesNotContain(true, Shown(jp.BetObj2));

        // At bet 5 every jackpot's minimum bet is met, so no background is enabled.
        Slots.F_SetPlayerBet(5);
        Assert.DoesNotContain(true, jp.BgSprite2.Select(s => s.enabled));
    }

    [Fact]
    public void IndiaJackPotBarCountsUpToTheNewValuesAndWarnsOfTheMinimumBet()
    {
        // Entries are separated by commas and fields by underscores. The labels show the second
        // field as the go count, the third as the all count, the fourth as the value with two
        // decimals, and the grand entry's fifth field as its minimum-bet label.
        m_Mission.JackPot = "1_2_10_500.5_100,2_0_20_9000_100,4_1_30_50000_100";
        Slots.V_JackPotBarName = "JackPotBar";
        JackPotBar_pre pre = Prefab<JackPotBar_pre>();
        // The move tweens start off, and the grand one sends OnEndMove to the bar when it
        // finishes.
        foreach (TweenPosition t in new[] { pre.MiniMove, pre.MajorMove, pre.GrandMove }) t.enabled = false;
        pre.GrandMove.eventReceiver = pre.gameObject;
        pre.GrandMove.callWhenFinished = "OnEndMove";
        JackPotBar_pre bar = StartAddOn(pre);
        Assert.Equal(new[] { "500.50", "9,000.00", "50,000.00" }, new[] { bar.MiniValue.text, bar.MajorValue.text, bar.GrandValue.text });
        Assert.Equal(new[] { "2", "10", "1", "30" }, new[] { bar.MiniGo.text, bar.MiniAll.text, bar.GrandGo.text, bar.GrandAll.text });
        // At bet 2 the grand warning shows. It goes away once the bet reaches 4, the grand entry's
        // first field.
        Assert.True(bar.GrandMinBet.activeSelf);
        Assert.Equal("100.00", bar.GrandMinBetLab.text);

        // The new mission is read under a culture that uses a comma for decimals, yet the values
        // must still come out as 600.50 and so on.
        OnCommaLocale(() => Slots.F_SetJackPotMission("1_3_10_600.5_100,2_1_20_9500_100,4_2_30_51000_100"));
        Send(EM_GAMEEVENT.slotsResultOk);
        EngineHost.Run(0.5f);
        // The count-up takes about a second: at 0.5 s the mini is near 550.5, halfway from 500.5
        // to 600.5.
        Assert.InRange(float.Parse(bar.MiniValue.text), 540f, 560f);
        EngineHost.Run(0.6f);
        Assert.Equal(new[] { "600.50", "9,500.00", "51,000.00" }, new[] { bar.MiniValue.text, bar.MajorValue.text, bar.GrandValue.text });
        // The go counts change only on JackPotEnd, to the new second fields 3 and 2.
        Send(EM_GAMEEVENT.JackPotEnd);
        Assert.Equal(new[] { "3", "2" }, new[] { bar.MiniGo.text, bar.GrandGo.text });

        Slots.F_SetPlayerBet(4);
        Assert.False(bar.GrandMinBet.activeSelf);
        Assert.False(Slots.V_IfJackPotMinBetStart);
    }

    [Fact]
    public void IndiaTreasureShowsThePacksJackpotArt()
    {
        // Only the header of a 300 × 120 PNG named jackpot is written to the pack. The sprite
        // takes the file's name and, through MakePixelPerfect, its size.
        PutPng("jackpot", 300, 120);
        IndiaTreasureImg_pre img = StartAddOn(Prefab<IndiaTreasureImg_pre>());
        Assert.Equal("jackpot", img.UpImgSprite.spriteName);
        Assert.Equal(new Vector3(300, 120, 1).ToString(), img.UpImgSprite.transform.localScale.ToString());
    }

    [Fact]
    public void GloriousPlayScalesFourJackpotsByTheBetAndMarksMultiplierWilds()
    {
        m_Mission.JackPotFourAdd = new long[] { 100, 200, 300, 400 };
        m_Mission.JackPotFourBase = new long[] { 1, 2, 3, 4 };
        GloriousPlay_pre pre = Prefab<GloriousPlay_pre>();
        pre.MultIcon = Art("MultIcon", "X2", "X3");
        GloriousPlay_pre play = StartAddOn(pre);
        EngineHost.Run(3.5f);
        Assert.Equal(new[] { "150", "300", "450", "600" }, new[] { play.MiniValue.text, play.MinorValue.text, play.MajorValue.text, play.GrandValue.text });

        // A multiplier wild at cell 4 lies on reel 1, row 1, so it is placed at (-100, 0) and
        // shows its X3 child for multiplier 3.
        m_Mission.AddMultWildPos = new[] { "4" };
        m_Mission.AddMultWildMult = "3";
        Send(EM_GAMEEVENT.SpinEnd);
        Transform wild = play.transform.Find("MultIcon(Clone)");
        Assert.Equal(new Vector3(-100, 0, 0).ToString(), wild.localPosition.ToString());
        Assert.Equal(new[] { false, true }, new[] { wild.Find("X2").gameObject.activeSelf, wild.Find("X3").gameObject.activeSelf });

        // A new spin removes the icon after one step and clears AddMultWildPos.
        Send(EM_GAMEEVENT.StartSpin);
        EngineHost.Step();
        Assert.Null(play.transform.Find("MultIcon(Clone)"));
        Assert.Null(m_Mission.AddMultWildPos);
    }

    [Fact]
    public void VampireJackpotsScaleByTheBetLightWinLinesAndOpenTheWonJackpot()
    {
        PutAlert<ParamAlert>(EM_AlertStyle.WildRoseJackPotBonus);
        // Each jackpot shows its value plus its base times the play cost: 1000 + 10 × 50 = 1500.
        // At bet 4 (cost 100) the mini becomes 1000 + 10 × 100 = 2000.
        m_Mission.OnceMinor = 1000;
        m_Mission.OnceMinorBase = 10;
        m_Mission.OnceMajor = 5000;
        m_Mission.OnceMajorBase = 20;
        m_Mission.OnceGrand = 20000;
        m_Mission.OnceGrandBase = 100;
        VampireMoneyPlayer_pre pre = Prefab<VampireMoneyPlayer_pre>();
        pre.ShowLine = Kids(pre, "l1", "l2", "l3");
        VampireMoneyPlayer_pre bar = StartAddOn(pre);
        EngineHost.Run(3.5f);
        Assert.Equal(new[] { "1,500", "6,000", "25,000" }, new[] { bar.MiniValue.text, bar.MajorValue.text, bar.GrandValue.text });

        // Line "2" lights the second of the three lines.
        Send(EM_GAMEEVENT.VampireMoneyShowLine, "2", "false");
        Assert.Equal(new[] { false, true, false }, Shown(bar.ShowLine));
        Send(EM_GAMEEVENT.StartSpin);
        // Super jackpot "3-2,5,8" lights the third line. The reward 6000 equals the shown major,
        // 5000 + 20 × 50, so the alert gets "Major", and the lines go off after 3.3 s.
        m_Mission.SuperJackpot = new[] { "3-2,5,8" };
        m_Mission.OnceRewardNum = 6000;
        Send(EM_GAMEEVENT.VampireMoneyJackPot);
        Assert.Equal(new[] { false, false, true }, Shown(bar.ShowLine));
        EngineHost.Run(3.3f);
        Assert.Equal("Major", OpenAlert<ParamAlert>().m_Param);
        Assert.DoesNotContain(true, Shown(bar.ShowLine));

        Slots.F_SetPlayerBet(4);
        EngineHost.Run(3.5f);
        Assert.Equal("2,000", bar.MiniValue.text);
    }
}

public class MachineDressTests : AddOnTest
{
    [Fact]
    public void WildRoseCylinderAnimatesThePacksCylinderOnTheTemplatesFrames()
    {
        // The 512 × 512 pack image becomes the atlas texture, while the widget keeps the 200 × 400
        // size of the template frame c01.
        PutPng("Cylinder", 512, 512);
        WildRoseCylinder_pre pre = Prefab<WildRoseCylinder_pre>();
        pre.WildAtlas.spriteList.Add(new UIAtlas.Sprite { name = "c01", width = 200, height = 400 });
        pre.CylinderBg.spriteName = "c01";
        WildRoseCylinder_pre cylinder = StartAddOn(pre);
        Assert.Equal("Cylinder", cylinder.CylinderBg.atlas.spriteMaterial.mainTexture.name);
        Assert.Equal(new Vector3(200, 400, 1).ToString(), cylinder.CylinderBg.transform.localScale.ToString());
    }

    [Fact]
    public void BgTitleShowsTheTitleAndTurnsTheAlternateTitlesEvery20Seconds()
    {
        // Each alternate title is built from BGTitleListPre and named BgTitle. Only the first is
        // shown, and the second replaces it after 20 s.
        PutPng("Title", 400, 80);
        PutPng("T1", 300, 60);
        PutPng("T2", 300, 60);
        Slots.V_BgTitle = "Title";
        Slots.V_BgTitleList = "T1,T2";
        BgTitle_pre pre = Prefab<BgTitle_pre>();
        pre.BGTitleListPre = EngineHost.MakePrefab<UISprite>("TitleItem").gameObject;
        BgTitle_pre title = StartAddOn(pre);
        UISprite[] items = title.GetComponentsInChildren<UISprite>().Where(s => s.gameObject.name == "BgTitle").ToArray();
        Assert.Equal("Title", title.BGTitle.spriteName);
        Assert.Equal(new[] { "T1", "T2" }, items.Select(s => s.spriteName));
        Assert.Equal(new[] { true, false }, Shown(items.Select(s => s.gameObject)));
        EngineHost.Run(20.1f);
        Assert.Equal(new[] { false, true }, Shown(items.Select(s => s.gameObject)));
    }

    [Fact]
    public void UnicornTurntableSpinsToTheOutcomeOpensItsBonusThenLaysFreeSpinIcons()
    {
        PutAlert<ParamAlert>(EM_AlertStyle.UnicornMagicTurntableBonus);
        PutRes("Reels", "AudioGrilBg", "");
        GameConsole_pre console = PutConsole();
        console.SlotsWinLineMgr.Lines[0].SetActive(true);
        m_Mission.UnicornMagicType = 1;
        UnicornMagicTurntable_pre pre = Prefab<UnicornMagicTurntable_pre>();
        foreach (UIAtlas a in new[] { pre.UnicornMagicAtlas, pre.UnicornMagicGirlAtlas, pre.UnicornMagicWildAtlas }) a.spriteMaterial = new Material();
        pre.TurntableObj = EngineHost.MakePrefab<Animator>("Wheel").gameObject;
        pre.TurntableEff = new[] { Art("Eff0"), Art("Eff1") };
        pre.PlayTime = new[] { 0f, 4.6f, 0f, 0f };
        pre.GirlIcon = Art("Girl", "Icon");
        pre.GirlIcon.transform.Find("Icon").gameObject.AddComponent<UISprite>();
        pre.hei.gameObject.SetActive(false);
        UnicornMagicTurntable_pre wheel = StartAddOn(pre);
        Animator spinning = wheel.TurntableFather.GetComponentInChildren<Animator>();
        Assert.Equal("min", AddOns.minify);
        Assert.True(wheel.TurntableKuang.activeSelf);

        Send(EM_GAMEEVENT.StopCanSpin);
        // After 5.3 s the dark cover shows, the hidden reel is back and the win line is off. The
        // finger effect comes on between 12.3 s and 13.3 s, once the wheel's animator has stopped
        // at speed 0. After 2.1 s more the bonus alert opens with "1" and the AudioGrilBg sound
        // plays.
        EngineHost.Run(5.3f);
        Assert.True(wheel.hei.gameObject.activeSelf);
        Assert.True(console.Slots_5_3Pre.transform.Find("Row_1").gameObject.activeSelf);
        Assert.False(console.SlotsWinLineMgr.Lines[0].activeSelf);
        EngineHost.Run(7f);
        Assert.False(wheel.FingeEff.activeSelf);
        EngineHost.Run(1f);
        Assert.True(wheel.FingeEff.activeSelf);
        Assert.Equal(0f, spinning.speed);
        EngineHost.Run(2.1f);
        Assert.Equal("1", OpenAlert<ParamAlert>().m_Param);
        Assert.True(GameObject.Find("AudioGrilBg").GetComponent<AudioSource>().isPlaying);

        // Free spins switch the add-ons to "max", and after one step no animator is left under
        // TurntableFather.
        Slots.V_FreeSpinNum = 8;
        Send(EM_GAMEEVENT.CanSpin);
        EngineHost.Step();
        Assert.Equal("max", AddOns.minify);
        Assert.Null(wheel.TurntableFather.GetComponentInChildren<Animator>());
        // Free-spin icons go at cells 3 and 8; cell 3 is reel 1, row 0, at (-100, 100).
        m_Mission.UnicornMagicFreeSpin = new[] { "f1", "3,8", "" };
        Send(EM_GAMEEVENT.SpinEnd);
        Send(EM_GAMEEVENT.StartSpin);
        UISprite[] girls = wheel.GetComponentsInChildren<UISprite>().Where(s => s.name == "Icon").ToArray();
        Assert.Equal(new[] { 12, 7 }, girls.Select(g => g.depth));
        Assert.Equal(new Vector3(-100, 100, 0).ToString(), girls[0].transform.parent.localPosition.ToString());
    }
}

public class JackPotBetTests : AddOnTest
{
    [Fact]
    public void JackPotBetShowsFourBetsAndSetsThePickedOne()
    {
        // Bets 1, 2, 5 and 10 times OpenRule 25 give the four labels. The atlas holds a sprite
        // named after the mission, so the icon is taken from that atlas.
        m_Mission.JackpotBet = new float[] { 1, 2, 5, 10 };
        JackPotBet_pre pre = PutAlert<JackPotBet_pre>(EM_AlertStyle.JackPotBet);
        pre.JackpotLab = Kids<UILabel>(pre, 4);
        pre.PrefabIconAtlas = Kids<UIAtlas>(pre, 1);
        pre.PrefabIconAtlas[0].spriteList.Add(new UIAtlas.Sprite { name = "Reels" });
        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.JackPotBet, string.Empty);
        EngineHost.Step();
        JackPotBet_pre bet = OpenAlert<JackPotBet_pre>();
        Assert.Equal(new[] { "25", "50", "125", "250" }, bet.JackpotLab.Select(l => l.text));
        Assert.Equal("Reels", bet.MissionIcon.spriteName);
        Assert.Same(bet.PrefabIconAtlas[0], bet.MissionIcon.atlas);

        Listen(EM_GAMEEVENT.slotsInfoChange);
        // Picking index 2 sets bet 5 and cost 125, raises slotsInfoChange and closes the alert.
        bet.SendMessage("OnClick2");
        Assert.Equal(125, Slots.V_PlayCost);
        Assert.Equal(new[] { "slotsInfoChange:" }, m_Events);
        Assert.Equal(0, m_Ctrl.m_AlertMgr.V_AlertNum);
    }

    [Fact]
    public void WithoutTheIconInItsAtlasesJackPotBetShowsTheDownloadedIcon()
    {
        // No atlas has a "Reels" sprite, so the icon is the downloaded icon/Reels.png, whose
        // texture is named Reels.
        JackPotBet_pre pre = PutAlert<JackPotBet_pre>(EM_AlertStyle.JackPotBet);
        pre.JackpotLab = new UILabel[0];
        pre.PrefabIconAtlas = Kids<UIAtlas>(pre, 1);
        PutRes("icon", "Reels.png", "");
        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.JackPotBet, string.Empty);
        EngineHost.Step();
        UISprite icon = OpenAlert<JackPotBet_pre>().MissionIcon;
        Assert.Equal("icon/Reels.png", icon.spriteName);
        Assert.Equal("Reels", icon.atlas.spriteMaterial.mainTexture.name);
    }
}
