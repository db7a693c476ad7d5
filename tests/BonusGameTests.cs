/*
 * Drives the slot add-ons' bonus games and win pop-ups through scripted sequences and checks what
 * they show, which events they raise and how many alerts stay open. Each test seeds shared game
 * data on m_Mission or Slots and places a prefab as an alert or add-on. It then opens that prefab
 * and advances EngineHost in timed steps, so that coroutines and tweens reach each checkpoint
 * before it is asserted. Most run lengths sit just past a threshold the test wants crossed, and
 * the expected numbers trace back to the seeded data.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MedusaTests : AddOnTest
{
    [Fact]
    public void MedusaRespinLocksBigWildsExpandsRowsShowsItsTitleAndOpensTheBonus()
    {
        // The bonus alert is registered up front because the respin ends by opening it, which the
        // last assertions check through the alert count.
        PutAlert<ParamAlert>(EM_AlertStyle.MedusaRespinGameBonus);
        SlotsRewardMgr reward = PutConsole().SlotsRewardMgr;
        m_Mission.HasMedusaRespin = true;
        // Lock positions 1 and 3 become the keys of BigWildObjDic, and the wilds created for them
        // are expected at local x -100 and 100.
        m_Mission.MedusaRespinLockPos = new[] { "1", "3" };
        // Expanding row "2" is expected to be carried into Slots.ExpandingRowListNext and to set
        // runRowName to Row_2 and Row_4.
        m_Mission.ExpandingRowArr = new[] { "2" };
        MedusaRespinGame_pre pre = Prefab<MedusaRespinGame_pre>();
        pre.jihuo = Kids(pre, "j0", "j1", "j2", "j3", "j4");
        // The title starts hidden, so only the MedusaReSpinTitle event below can have turned it
        // on.
        pre.MedusaReSpinTitle.SetActive(false);
        Listen(EM_GAMEEVENT.DiamondPointEnd);
        MedusaRespinGame_pre respin = StartAddOn(pre);
        Assert.Equal(new[] { 1, 3 }, reward.BigWildObjDic.Keys);
        Assert.Equal(new[] { -100f, 100f }, reward.BigWildObjDic.Values.Select(w => w.transform.localPosition.x));
        Assert.Equal(new[] { "Row_2", "Row_4" }, m_Mission.runRowName);
        Assert.Equal(new[] { "2" }, Slots.ExpandingRowListNext);
        // Three seconds of game time lets the respin's delayed DiamondPointEnd fire, and it must
        // be the only event heard, with an empty argument.
        EngineHost.Run(3f);
        Assert.Equal(new[] { "DiamondPointEnd:" }, m_Events);

        Send(EM_GAMEEVENT.MedusaReSpinTitle);
        Assert.True(respin.MedusaReSpinTitle.activeSelf);
        // Within 1.6 seconds the title is expected to hide itself again.
        EngineHost.Run(1.6f);
        Assert.False(respin.MedusaReSpinTitle.activeSelf);

        // While HasMedusaRespin is still true, a new spin keeps both big wilds under the reward
        // manager.
        Send(EM_GAMEEVENT.StartSpin);
        Assert.Equal(2, reward.transform.childCount);
        m_Mission.HasMedusaRespin = false;
        // Once the flag is cleared, the next spin removes the wilds and clears the row lists. Step
        // lets destroyed objects leave the hierarchy before the child count is read.
        Send(EM_GAMEEVENT.StartSpin);
        EngineHost.Step();
        Assert.Equal(0, reward.transform.childCount);
        Assert.Empty(m_Mission.runRowName);
        Assert.Empty(Slots.ExpandingRowListNext);

        // SpecialReward is set before MedusaGamePlay. The bonus alert must not be open at 2.1
        // seconds and must be open by 2.3.
        Slots.V_RewardStyle = EM_RewardStyle.SpecialReward;
        Send(EM_GAMEEVENT.MedusaGamePlay);
        EngineHost.Run(2.1f);
        Assert.Equal(0, m_Ctrl.m_AlertMgr.V_AlertNum);
        EngineHost.Run(0.2f);
        Assert.Equal(1, m_Ctrl.m_AlertMgr.V_AlertNum);
    }

    [Fact]
    public void MedusaBonusRevealsPicksUntilThreeOfAKindThenCountsUpAndCreditsTheWin()
    {
        PutConsole();
        // There are four prizes on the board, and their labels are expected to use thousands
        // separators.
        m_Mission.MedusaGameAllBouns = new[] { "1000", "5000", "20000", "90000" };
        // Twelve pick results in reveal order, where click i shows MedusaGameClick[i] as icon i's
        // sprite name. Clicks 0 to 4 give 4, 2, 4, 3, 4, which is the third 4.
        m_Mission.MedusaGameClick = new[] { "4", "2", "4", "3", "4", "1", "2", "3", "1", "2", "3", "1" };
        // The credited win equals the fourth prize, so MiniGameWinBigEff[3] is the effect expected
        // to light.
        m_Mission.MedusaGameBouns = "90000";
        MedusaRespinGameBonus_pre pre = PutAlert<MedusaRespinGameBonus_pre>(EM_AlertStyle.MedusaRespinGameBonus);
        pre.AllBonusLable = Kids<UILabel>(pre, 4);
        pre.MiniGameWinBigEff = Kids(pre, "w1", "w2", "w3", "w4");
        pre.MiniGameWinEff = Art("WinEff");
        pre.MiniGameButton = Kids<BoxCollider>(pre, 12).Select(b => b.gameObject).ToArray();
        pre.MiniGameIcon = Kids<UISprite>(pre, 12).Select(s => s.gameObject).ToArray();
        pre.dianEff = Kids<UISprite>(pre, 12).Select(s => s.gameObject).ToArray();
        // Everything starts hidden so the assertions can tell what the bonus itself turned on.
        foreach (GameObject g in pre.MiniGameIcon.Concat(pre.dianEff).Append(pre.MiniGame).Append(pre.MiniGameWin)) g.SetActive(false);
        // Each icon gets a disabled TweenAlpha for the bonus to drive.
        foreach (GameObject g in pre.MiniGameIcon) g.AddComponent<TweenAlpha>().enabled = false;
        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MedusaRespinGameBonus, string.Empty);
        MedusaRespinGameBonus_pre bonus = OpenAlert<MedusaRespinGameBonus_pre>();
        Assert.True(bonus.MiniGame.activeSelf);
        Assert.Equal(new[] { "1,000", "5,000", "20,000", "90,000" }, bonus.AllBonusLable.Select(l => l.text));
        // A click before the 2.1-second opening ends is ignored, so button 0 stays active.
        bonus.ClickMiniGameButton0();
        Assert.True(bonus.MiniGameButton[0].activeSelf);

        EngineHost.Run(2.1f);
        // The third 4 arrives at click 4, so click 5 is expected to be ignored and button 5 stays
        // shown.
        for (int i = 0; i < 6; i++) bonus.SendMessage("ClickMiniGameButton" + i);
        Assert.Equal("4", bonus.MiniGameIcon[4].GetComponent<UISprite>().spriteName);
        Assert.True(bonus.MiniGameButton[5].activeSelf);
        Assert.Equal(new[] { 3, 6, 9, 10, 11 }, Enumerable.Range(0, 12).Where(i => bonus.dianEff[i].activeSelf));
        Assert.True(bonus.MiniGameWinBigEff[3].activeSelf);
        // Only the matching icons 0, 2 and 4 carry a child object.
        Assert.Equal(new[] { 1, 0, 1, 0, 1 }, bonus.MiniGameIcon.Take(5).Select(g => g.transform.childCount));

        // After another 2.1 seconds every button is hidden and the unpicked icons are revealed
        // from the rest of the list. For example, icon 5 shows "1" and icon 11 is dimmed to a red
        // channel of 0.3.
        EngineHost.Run(2.1f);
        Assert.DoesNotContain(true, Shown(bonus.MiniGameButton));
        Assert.Equal("1", bonus.MiniGameIcon[5].GetComponent<UISprite>().spriteName);
        Assert.Equal(0.3f, bonus.MiniGameIcon[11].GetComponent<UISprite>().color.r);
        // The count-up is part way after 2.5 seconds, somewhere between 10000 and 30000, and shows
        // the full 90,000 after four more.
        EngineHost.Run(2.5f);
        Assert.True(bonus.MiniGameWin.activeSelf);
        Assert.InRange(float.Parse(bonus.MiniGameWinLable.text), 10000f, 30000f);
        EngineHost.Run(4f);
        Assert.Equal("90,000", bonus.MiniGameWinLable.text);

        // Closing credits the raw 90000 through OnlyAddCoinAdmin, then raises CanSpin, closes the
        // alert and clears MedusaGameBouns.
        Listen(EM_GAMEEVENT.OnlyAddCoinAdmin, EM_GAMEEVENT.CanSpin);
        bonus.OnClickClose();
        Assert.Equal(new[] { "OnlyAddCoinAdmin:90000", "CanSpin:" }, m_Events);
        Assert.Equal(0, m_Ctrl.m_AlertMgr.V_AlertNum);
        Assert.Null(m_Mission.MedusaGameBouns);
    }
}

public class PickBonusTests : AddOnTest
{
    /// <summary>
    /// Builds a pick box with a collider to receive clicks and its number label hidden, so a shown
    /// label means the box was revealed.
    /// </summary>
    private static GameObject Box<T>() where T : SpinBonusBtn_pre
    {
        T box = Prefab<T>();
        box.gameObject.AddComponent<BoxCollider>();
        box.NumLab.gameObject.SetActive(false);
        return box.gameObject;
    }

    /// <summary>
    /// Gives the end panel one label as WinLab and hides the panel, so the bonus itself must show
    /// it at the end.
    /// </summary>
    private static void PutEnd(SpinBonueEnd_pre end)
    {
        end.WinLab = Kids<UILabel>(end, 1)[0];
        end.gameObject.SetActive(false);
    }

    /// <summary>The pick-box bonus of four boxes and two picks, opened and run to its boxes.</summary>
    private SpinBonusNew_pre OpenSpinBonusNew()
    {
        // Positions are comma-separated x,y,z values, and the boxes are split by "|". The fourth
        // box is therefore expected at 0, -150, 0.
        Slots.V_SpinBonusMain = "0,100,0";
        Slots.V_SpinBonusBtn = "-200,0,0|0,0,0|200,0,0|0,-150,0";
        Slots.V_SpinBonusAnim = "0,200,-1";
        // Prizes for bonus index 1. Picks take them in list order whatever box is clicked, and the
        // unpicked boxes get the rest in box order.
        Slots.v_SpinBonus[1] = new List<long> { 100, 200, 300, 400 };
        // Two picks, which show as the starting LifeText "2".
        Slots.v_SpinBonusNum = 2;
        SpinBonusNew_pre pre = PutAlert<SpinBonusNew_pre>(EM_AlertStyle.SpinBonusNew);
        pre.Pre_SelectShowNum = Box<SpinBonusBtnNew_pre>();
        PutEnd(pre.EndGameObj);
        foreach (string f in new[] { "01", "02", "03" }) pre.m_speedUpAtlas.spriteList.Add(new UIAtlas.Sprite { name = f });
        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SpinBonusNew, string.Empty);
        // 2.1 seconds lets the opening finish and the four boxes get dealt.
        EngineHost.Run(2.1f);
        return OpenAlert<SpinBonusNew_pre>();
    }

    [Fact]
    public void SpinBonusNewCountsPicksAndWinningsRevealsTheRestAndEndsWithTheTotal()
    {
        // Provides the SpinBonusAnim texture; the second test leaves it out.
        PutPng("SpinBonusAnim", 256, 256);
        SpinBonusNew_pre bonus = OpenSpinBonusNew();
        SpinBonusBtnNew_pre[] boxes = bonus.GetComponentsInChildren<SpinBonusBtnNew_pre>();
        Assert.Equal(4, boxes.Length);
        Assert.Equal(new Vector3(0, -150, 0).ToString(), boxes[3].transform.localPosition.ToString());
        Assert.Equal(new[] { "2", "0" }, new[] { bonus.LifeText.text, bonus.WinText.text });
        string frame = bonus.SpecAnimImg.spriteName;
        // Within 0.1 seconds the animation must have moved to another frame.
        EngineHost.Run(0.1f);
        Assert.NotEqual(frame, bonus.SpecAnimImg.spriteName);

        // Box 2 reveals the first prize, 100, at once. The click on box 0 during that reveal is
        // ignored and leaves its BoxObj up, so box 0 is clicked again below.
        boxes[2].SendMessage("OnClick");
        boxes[0].SendMessage("OnClick");
        Assert.Equal("100", boxes[2].NumLab.text);
        Assert.True(boxes[0].BoxObj.activeSelf);
        EngineHost.Run(1.1f);
        Assert.Equal(new[] { "1", "100" }, new[] { bonus.LifeText.text, bonus.WinText.text });
        boxes[0].SendMessage("OnClick");
        EngineHost.Run(1.1f);
        // Two picks of 100 and 200 give 300, with no picks left.
        Assert.Equal(new[] { "0", "300" }, new[] { bonus.LifeText.text, bonus.WinText.text });
        // Unpicked boxes 1 and 3 show the remaining 300 and 400 and are dimmed to red 0.5, while
        // the picked boxes keep 1.
        Assert.Equal(new[] { "200", "300", "100", "400" }, boxes.Select(b => b.NumLab.text));
        Assert.Equal(new[] { 1f, 0.5f, 1f, 0.5f }, boxes.Select(b => b.NumLab.color.r));

        // After 3.1 more seconds the boxes are destroyed and the end panel shows the total.
        EngineHost.Run(3.1f);
        Assert.Empty(bonus.GetComponentsInChildren<SpinBonusBtnNew_pre>());
        Assert.True(bonus.EndGameObj.gameObject.activeSelf);
        Assert.Equal("300", bonus.EndGameObj.WinLab.text);
        bonus.EndGameObj.SendMessage("OnClickClose");
        Assert.Equal(0, m_Ctrl.m_AlertMgr.V_AlertNum);
        // Closing also drops SpinBonusAnim from the atlas manager's resources.
        Assert.Null(m_Ctrl.m_AtlasMgr.F_IsResInResDic("SpinBonusAnim"));
    }

    [Fact]
    public void SpinBonusNewOnAPackWithoutItsAnimationStillDealsTheBoxes()
    {
        SpinBonusNew_pre bonus = OpenSpinBonusNew();
        // Without the texture, SpecAnimImg gets no atlas, yet all four boxes are still dealt.
        Assert.Null(bonus.SpecAnimImg.atlas);
        Assert.Equal(4, bonus.GetComponentsInChildren<SpinBonusBtnNew_pre>().Length);
    }

    [Fact]
    public void SpinBonusPutsThreeBoxesOnTheTriggeringIconsRevealsThemAndEndsWithThePick()
    {
        // The bonus is expected to place its boxes under this tagged object, so it exists before
        // the alert opens.
        GameObject reels = new GameObject("SlotsAndReward");
        reels.tag = "SlotsAndReward";
        // Fifteen "1" icons with a spec win whose underscored field lists three icon indices. The
        // three boxes land at those icons' positions at z -223.
        Slots.SlotsResult_CallBack("<result icon=\"" + string.Join(",", Enumerable.Repeat("1", 15)) + "\"><spec win=\"0,11,2_7_12\"/></result>");
        // The picked box shows 500, and the other two show 100 and 200 in box order.
        Slots.v_SpinBonus[1] = new List<long> { 500, 100, 200 };
        SpinBonus_pre pre = PutAlert<SpinBonus_pre>(EM_AlertStyle.SpinBonus);
        pre.Pre_SelectShowNum = Box<SpinBonusBtn_pre>();
        PutEnd(pre.EndGameObj);
        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SpinBonus, string.Empty);
        EngineHost.Step();
        SpinBonus_pre bonus = OpenAlert<SpinBonus_pre>();
        SpinBonusBtn_pre[] boxes = reels.GetComponentsInChildren<SpinBonusBtn_pre>();
        Assert.Equal(new[] { "(-200.0, -100.0, -223.0)", "(0.0, 0.0, -223.0)", "(200.0, 100.0, -223.0)" },
            boxes.Select(b => b.transform.localPosition.ToString()));

        // Picking box 1 disables every collider, so the following click on box 0 reveals nothing.
        boxes[1].SendMessage("OnClick");
        boxes[0].SendMessage("OnClick");
        Assert.DoesNotContain(true, boxes.Select(b => b.GetComponent<BoxCollider>().enabled));
        Assert.Equal(new[] { false, true, false }, boxes.Select(b => b.NumLab.gameObject.activeSelf));
        Assert.Equal("500", boxes[1].NumLab.text);
        // After 2.1 seconds the other boxes show the remaining prizes. After 2.1 more they are
        // gone, Notice is disabled and the end panel shows the single pick's 500.
        EngineHost.Run(2.1f);
        Assert.Equal(new[] { "100", "500", "200" }, boxes.Select(b => b.NumLab.text));
        EngineHost.Run(2.1f);
        Assert.Empty(reels.GetComponentsInChildren<SpinBonusBtn_pre>());
        Assert.False(bonus.Notice.enabled);
        Assert.Equal("500", bonus.EndGameObj.WinLab.text);
        bonus.EndGameObj.SendMessage("OnClickClose");
        Assert.Equal(0, m_Ctrl.m_AlertMgr.V_AlertNum);
    }
}

public class JumpWildTests : AddOnTest
{
    /// <summary>
    /// Builds the frog prefab. Its WildAnim and MoveWildAnim frames each get a disabled sprite
    /// animation, and EffArr gets one disabled scale tween. A disabled position tween calls
    /// MoveTweenEnd on the frog when it finishes.
    /// </summary>
    private static GameObject Frog()
    {
        JumpEffArr_pre frog = Prefab<JumpEffArr_pre>();
        frog.WildAnim = Art("WildAnim", "Anim");
        frog.MoveWildAnim = Art("MoveWildAnim", "JumpMoveWildAnim1", "JumpMoveWildAnim2", "JumpMoveWildAnim3", "JumpMoveWildAnim4");
        foreach (Transform t in new[] { frog.WildAnim, frog.MoveWildAnim }.SelectMany(a => Enumerable.Range(0, a.transform.childCount).Select(a.transform.GetChild)))
        {
            t.gameObject.AddComponent<UISpriteAnimation>().enabled = false;
        }
        frog.EffArr = Kids<TweenScale>(frog, 1).Select(s => s.gameObject).ToArray();
        frog.EffArr[0].GetComponent<TweenScale>().enabled = false;
        frog.DiaPointAnim = frog.gameObject.AddComponent<TweenPosition>();
        frog.DiaPointAnim.enabled = false;
        frog.DiaPointAnim.eventReceiver = frog.gameObject;
        frog.DiaPointAnim.callWhenFinished = "MoveTweenEnd";
        return frog.gameObject;
    }

    /// <summary>
    /// Returns the local positions of the direct children with the given name, used to see where
    /// wilds were dropped.
    /// </summary>
    private static string[] Placed(Component parent, string name)
    {
        return Enumerable.Range(0, parent.transform.childCount).Select(parent.transform.GetChild)
            .Where(t => t.gameObject.name == name).Select(t => t.localPosition.ToString()).ToArray();
    }

    [Fact]
    public void FrogsHopAlongTheirPathsLeavingWildsAndTheWinLinesShowWhenAllHaveLanded()
    {
        GameConsole_pre console = PutConsole();
        // One paying line over icons 0, 3 and 6, which is later expected to show as the second of
        // the two win lines.
        Slots.SlotsResult_CallBack("<result icon=\"" + string.Join(",", Enumerable.Repeat("1", 15))
            + "\"><line id=\"2\" num=\"3\" icon=\"1\" bonus=\"150\" list=\"0,3,6\"/></result>");
        // Gives the first frog its path as comma-separated steps.
        Slots.JumpWildIconPos[0] = "1_1,4_2";
        JumpWild_pre pre = Prefab<JumpWild_pre>();
        pre.JumpEffArr = Frog();
        JumpWild_pre jump = StartAddOn(pre);
        Listen(EM_GAMEEVENT.jumpWildEnd);
        // hasJumpWild sets StopSpinTime to 10 seconds.
        Send(EM_GAMEEVENT.hasJumpWild);
        Assert.Equal(10f, Slots.StopSpinTime);
        // 2.6 seconds in, the frog sits at z -20. Two WildAnim copies are expected, one at z 0.1
        // and one at -19.9, just in front of the frog.
        EngineHost.Run(2.6f);
        JumpEffArr_pre frog = jump.GetComponentInChildren<JumpEffArr_pre>();
        Assert.Equal("(-200.0, 0.0, -20.0)", frog.transform.localPosition.ToString());
        Assert.Equal(new[] { "(-200.0, 100.0, 0.1)", "(-200.0, 0.0, -19.9)" }, Placed(jump, "WildAnim(Clone)"));
        // After 3 more seconds a MoveWildAnim copy sits at x -100 without its JumpMoveWildAnim2
        // frame, and jumpWildEnd has still not been raised.
        EngineHost.Run(3f);
        Assert.Equal(new[] { "(-100.0, 0.0, -19.9)" }, Placed(jump, "MoveWildAnim(Clone)"));
        Assert.Null(jump.transform.Find("MoveWildAnim(Clone)/JumpMoveWildAnim2"));
        Assert.Empty(m_Events);
        // By the end, the win lines show, jumpWildEnd is raised once and all five sprite
        // animations under the add-on are enabled.
        EngineHost.Run(2.6f);
        Assert.Equal(new[] { false, true }, Shown(console.SlotsWinLineMgr.Lines));
        Assert.Equal(new[] { "jumpWildEnd:" }, m_Events);
        Assert.Equal(new[] { true, true, true, true, true }, jump.GetComponentsInChildren<UISpriteAnimation>().Select(a => a.enabled));

        // The next spin removes the frog and its animations; Step lets the destruction complete.
        Send(EM_GAMEEVENT.StartSpin);
        EngineHost.Step();
        Assert.Null(jump.GetComponentInChildren<JumpEffArr_pre>());
        Assert.Empty(jump.GetComponentsInChildren<UISpriteAnimation>());
    }

    [Fact]
    public void InFreeSpinsTheMultiplierWheelTurnsEachSpinAndStopsOnTheServersMultiplier()
    {
        Slots.V_JumpWildFreeSpinMult = 1;
        JumpWild_pre pre = Prefab<JumpWild_pre>();
        pre.JumpFreespinMultEff = Art("MultWheel", "jiabeizhuandong", "jiabei2", "jiabei3");
        JumpWild_pre jump = StartAddOn(pre);
        // With five free spins left, CanSpin builds the wheel at (0, 80, 0) and sets AddOns.minify
        // to "min".
        Slots.V_FreeSpinNum = 5;
        Send(EM_GAMEEVENT.CanSpin);
        Transform wheel = jump.transform.Find("MultWheel(Clone)");
        Assert.Equal("(0.0, 80.0, 0.0)", wheel.localPosition.ToString());
        Assert.Equal("min", AddOns.minify);
        // Each StartSpin shows the jiabeizhuandong child.
        Send(EM_GAMEEVENT.StartSpin);
        Assert.True(wheel.Find("jiabeizhuandong").gameObject.activeSelf);

        // A server multiplier of 3 leaves only jiabei3 shown, and the multiplier is reset to 0
        // once used.
        m_Mission.JumpFreespinMult = 3;
        Send(EM_GAMEEVENT.slotsResultOk);
        Assert.Equal(new[] { false, false, true }, Shown(new[] { "jiabeizhuandong", "jiabei2", "jiabei3" }.Select(n => wheel.Find(n).gameObject)));
        Assert.Equal(0, m_Mission.JumpFreespinMult);

        // With no free spins left, CanSpin removes the wheel and sets minify back to "max".
        Slots.V_FreeSpinNum = 0;
        Send(EM_GAMEEVENT.CanSpin);
        EngineHost.Step();
        Assert.Null(jump.transform.Find("MultWheel(Clone)"));
        Assert.Equal("max", AddOns.minify);
    }

    [Fact]
    public void JumpWildAnimSkinsTheWildWithThePacksWildAnim()
    {
        // The pack's WildAnim texture, which the wild's background must take as its atlas texture.
        PutPng("WildAnim", 512, 256);
        JumpWildAnim_pre pre = Prefab<JumpWildAnim_pre>();
        // The sprite's 128 by 96 size is expected to become the background's local scale, with z
        // 1.
        pre.WildAtlas.spriteList.Add(new UIAtlas.Sprite { name = "w01", width = 128, height = 96 });
        pre.JumpWildBg.spriteName = "w01";
        JumpWildAnim_pre wild = Object.Instantiate(pre);
        EngineHost.Step();
        Assert.Equal("WildAnim", wild.JumpWildBg.atlas.spriteMaterial.mainTexture.name);
        Assert.Equal(new Vector3(128, 96, 1).ToString(), wild.JumpWildBg.transform.localScale.ToString());
    }
}

public class WinPopupTests : AddOnTest
{
    [Fact]
    public void SpecRuleShowsItsImageForThreeSecondsThenFadesAndCloses()
    {
        // The alert uses the image named by V_SpecShowImg, then clears that name and resets
        // jackPotCollectFlag.
        PutPng("Rule1", 600, 300);
        Slots.V_SpecShowImg = "Rule1";
        Slots.V_SpecShowTransparent = 0.6f;
        Slots.V_DiamondBarName = "DiamondBar";
        Slots.jackPotCollectFlag = true;
        ShowSpecRule_pre pre = PutAlert<ShowSpecRule_pre>(EM_AlertStyle.ShowSpecRule);
        UISprite faded = pre.HideAnim.gameObject.AddComponent<UISprite>();
        // A disabled alpha tween to 0 that calls AllHide on the alert when it finishes.
        pre.HideAnim.enabled = false;
        pre.HideAnim.to = 0f;
        pre.HideAnim.eventReceiver = pre.gameObject;
        pre.HideAnim.callWhenFinished = "AllHide";
        Listen(EM_GAMEEVENT.EndDiaMondNOtice);
        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShowSpecRule, string.Empty);
        EngineHost.Step();
        ShowSpecRule_pre rule = OpenAlert<ShowSpecRule_pre>();
        Assert.Equal("Rule1", rule.SpecImg.spriteName);
        Assert.Equal(0.6f, rule.TransparentBG.alpha);
        Assert.Equal(string.Empty, Slots.V_SpecShowImg);
        Assert.False(Slots.jackPotCollectFlag);

        // At 3.1 seconds EndDiaMondNOtice is raised with 0. The fade is part way 0.5 seconds
        // later, and 0.6 after that the alert is closed and Rule1 is released.
        EngineHost.Run(3.1f);
        Assert.Equal(new[] { "EndDiaMondNOtice:0" }, m_Events);
        EngineHost.Run(0.5f);
        Assert.InRange(rule.HideAnim.GetComponent<UISprite>().alpha, 0.3f, 0.7f);
        EngineHost.Run(0.6f);
        Assert.Equal(0, m_Ctrl.m_AlertMgr.V_AlertNum);
        Assert.Null(m_Ctrl.m_AtlasMgr.F_IsResInResDic("Rule1"));
    }

    [Fact]
    public void MiniGameStartPlaysItsIntroThenClosesWithOkOrAtOnceWhenSkippedOrMissing()
    {
        MiniGameStart_pre pre = PutAlert<MiniGameStart_pre>(EM_AlertStyle.MiniGameStart);
        // V_MiniGameNameEffOnce picks the entry: "1" plays Intro for 2 seconds, while "0" hits the
        // null entry and closes the alert at once.
        pre.StartEffList = new[] { null, Art("Intro") };
        pre.StartEffTime = new[] { 0f, 2f };
        AlertReceiver receiver = new GameObject("Receiver").AddComponent<AlertReceiver>();
        Slots.V_MiniGameNameEffOnce = "1";
        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MiniGameStart, string.Empty, receiver.gameObject, "OnAlertClosed");
        EngineHost.Step();
        MiniGameStart_pre intro = OpenAlert<MiniGameStart_pre>();
        Assert.NotNull(intro.transform.Find("EffObj"));
        Assert.True(intro.EndEffBox.enabled);
        // The alert is still open at 1.9 seconds and has returned OK to the receiver by 2.1, just
        // past StartEffTime[1].
        EngineHost.Run(1.9f);
        Assert.Equal(1, m_Ctrl.m_AlertMgr.V_AlertNum);
        EngineHost.Run(0.2f);
        Assert.Equal(EM_AlertRetVal.OK, receiver.m_Ret);

        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MiniGameStart, string.Empty);
        EngineHost.Step();
        // OnClickEnd skips the intro and closes the alert on the next frame.
        OpenAlert<MiniGameStart_pre>().SendMessage("OnClickEnd");
        EngineHost.Step();
        Assert.Equal(0, m_Ctrl.m_AlertMgr.V_AlertNum);

        Slots.V_MiniGameNameEffOnce = "0";
        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MiniGameStart, string.Empty);
        EngineHost.Step();
        Assert.Equal(0, m_Ctrl.m_AlertMgr.V_AlertNum);
    }

    [Fact]
    public void FiveInARowSoundsMovesAsideForTheRaceAndClosesInTwoStepsUnderTheTopBanner()
    {
        // With a race open, the pop-up is expected at x 67.
        m_Ctrl.m_DBMgr.m_RaceDB.V_IsOpenRace = true;
        Slots.V_IfTopFiveOfAKind = true;
        FiveInARow_pre pre = PutAlert<FiveInARow_pre>(EM_AlertStyle.FiveInARow);
        pre.FiveSoundEff = new AudioClip { name = "Five" };
        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FiveInARow, string.Empty);
        EngineHost.Step();
        FiveInARow_pre five = OpenAlert<FiveInARow_pre>();
        // The sound object is found by the clip's name. It plays while the pop-up is open, and the
        // alert backdrop is dimmed to 0.2.
        AudioSource sound = GameObject.Find("Five").GetComponent<AudioSource>();
        Assert.Equal(67f, five.transform.localPosition.x);
        Assert.True(sound.isPlaying);
        Assert.Equal(0.2f, m_Ctrl.m_AlertMgr.m_AlertBack.alpha);

        // The first close step stops the sound, clears the backdrop, hides Main and resets the
        // top-five flag while the alert still counts. It is removed 0.15 seconds later.
        five.SendMessage("OnClickClose");
        Assert.False(sound.isPlaying);
        Assert.Equal(0f, m_Ctrl.m_AlertMgr.m_AlertBack.alpha);
        Assert.False(five.Main.activeSelf);
        Assert.False(Slots.V_IfTopFiveOfAKind);
        Assert.Equal(1, m_Ctrl.m_AlertMgr.V_AlertNum);
        EngineHost.Run(0.15f);
        Assert.Equal(0, m_Ctrl.m_AlertMgr.V_AlertNum);
        Assert.False(m_Ctrl.m_AlertMgr.m_AlertBack.gameObject.activeSelf);

        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FiveInARow, string.Empty);
        EngineHost.Step();
        // The sound object is already destroyed, and with the flag cleared one click closes the
        // pop-up at once.
        Assert.True(sound == null);
        OpenAlert<FiveInARow_pre>().SendMessage("OnClickClose");
        Assert.Equal(0, m_Ctrl.m_AlertMgr.V_AlertNum);
    }

    [Fact]
    public void FiveInARowClosesWhenItsNineteenFrameAnimationEnds()
    {
        PutAlert<FiveInARow_pre>(EM_AlertStyle.FiveInARow);
        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FiveInARow, string.Empty);
        EngineHost.Step();
        // After F_StartPlay the pop-up is still open at 1.8 seconds and has closed itself by 2.0.
        OpenAlert<FiveInARow_pre>().F_StartPlay();
        EngineHost.Run(1.8f);
        Assert.Equal(1, m_Ctrl.m_AlertMgr.V_AlertNum);
        EngineHost.Run(0.2f);
        Assert.Equal(0, m_Ctrl.m_AlertMgr.V_AlertNum);
    }
}
