/*
 * Runs a bonus round in which the player taps hidden buttons to reveal icons, and the third reveal
 * of any one kind ends the round. The reveal order comes from the current mission's
 * MedusaGameClick list. F_ShowAlert fills the prize labels and unlocks taps after two seconds.
 * Each tap goes through ChangeIcon, which counts matches per kind and lights progress dots. On a
 * third match, a timed chain of BeforeMiniGameBonus, MiniGameBonus and MiniGameBonusEnd marks the
 * winners, reveals the rest and sets the win total, which Update then counts up; OnClickClose pays
 * the total, clears the mission's bonus data and closes the alert.
 */
using UnityEngine;
using System;


public class MedusaRespinGameBonus_pre : ViewBase ,AlertHandler,EventHandler
{
    //玩Bonus玩法的图
    public GameObject MiniGame;
    //BonusGame的图
    public GameObject MiniGameWin;
    //最后BonusGame的金币数值
    public UILabel MiniGameWinLable;
    //所有金币数值显示
    public UILabel[] AllBonusLable;
    //中大奖的时候闪烁按钮
    public GameObject[] MiniGameWinBigEff;
    //飞出奖励到按钮上的特效
    public GameObject MiniGameWinEff;
    //所有按钮
    public GameObject[] MiniGameButton;
    //对应按钮的Icon
    public GameObject[] MiniGameIcon;
    //标题橙青BG
    public UISprite WinTitleBG;
    //显示合计BG
    public UISprite WinLableBG;

    //点特效
    public GameObject[] dianEff;


    /// <summary>
    /// Mission record read once in Awake; it supplies the prize list, the reveal order and the
    /// final win, and OnClickClose clears those fields.
    /// </summary>
    private MissionDB.MissionInfo m_myMission;


    private SlotsWinLineMgr slotsWinLineMgr;
    private SlotsRewardMgr slotsRewardMgr;

    //对应1的Icon个数
    private int iconNum1;
    /// <summary>
    /// Match counters for kinds 2, 3 and 4, used like iconNum1; each also picks the next progress
    /// dot within its kind's block of three.
    /// </summary>
    private int iconNum2;
    private int iconNum3;
    private int iconNum4;
    /// <summary>
    /// Sprite name of the kind that reached three matches; BeforeMiniGameBonus compares each icon's
    /// sprite name against it.
    /// </summary>
    private string winIcon = "0";

    //当前点中的个数
    private int ClickNum = -1;
    //当前滚动到的数值
    private float tmpWinNum;
    /// <summary>
    /// Value currently shown by the win counter, moved toward tmpWinNum each frame in Update.
    /// </summary>
    private float tmpWinNumGo;
    //防止出界
    private bool LockButton = true;

    public AudioClip ClickAudio;
    //背景音乐
    private AudioClip MiniGameAudio;
    private AudioClip WinMiniGameAudio;
    /// <summary>
    /// Source of the clip started last; StopDiamondStartEff stops it before another clip starts and
    /// on close.
    /// </summary>
    private AudioSource m_Source;
	// Use this for initialization
	void Awake () {
	
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        // Both objects must exist in the scene under these exact names, or GameObject.Find returns
        // null and GetComponent throws.
        slotsWinLineMgr = GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>();
        slotsRewardMgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();

        InitRes();
        // Sound setup has to come before PlayMiniGameStartEff, which needs MiniGameAudio already
        // loaded.
        initSoundEff();

        //BG开场特效
        PlayMiniGameStartEff();

    }

    /// <summary>
    /// Points every icon, its matching dot and both backgrounds at the mission's MedusaMiniGameBg
    /// atlas. dianEff is indexed inside the icon loop, so it needs at least as many entries as
    /// MiniGameIcon. If the atlas can be neither found nor built, InitWildAnimRes returns null and
    /// that null is assigned.
    /// </summary>
    private void InitRes()
    {
        string name = "MedusaMiniGameBg";
        for (int i = 0; i < MiniGameIcon.Length; i++)
        {
            UISprite tempUISp = MiniGameIcon[i].GetComponent<UISprite>();
            tempUISp.atlas = InitWildAnimRes(name, tempUISp.atlas);

            UISprite tempDotUISp = dianEff[i].GetComponent<UISprite>();
            tempDotUISp.atlas = InitWildAnimRes(name, tempDotUISp.atlas);
        }
        WinTitleBG.atlas = InitWildAnimRes(name, WinTitleBG.atlas);
        WinLableBG.atlas = InitWildAnimRes(name, WinLableBG.atlas);
    }


    /// <summary>
    /// Left empty, so the EscCloseAlert registered in Awake does not close this view; closing goes
    /// through OnClickClose.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
    }


    /// <summary>
    /// Shows the board. Each prize label takes the same index in MedusaGameAllBouns, parsed as a
    /// whole number and shown with group separators; for example, "1500000" becomes 1,500,000 under
    /// an English culture. The list must be at least as long as AllBonusLable. Taps stay locked
    /// until UnLock runs two seconds later.
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        MiniGame.SetActive(true);

        for (int i = 0; i < AllBonusLable.Length; i++)
        {
            AllBonusLable[i].text = long.Parse(m_myMission.MedusaGameAllBouns[i]).ToString("n0");
        }

        //默认文本
        for (int i = 0; i < MiniGameIcon.Length; i++)
        {
            // Sprite "0" is the face-down look; ChangeIcon replaces it on reveal.
            MiniGameIcon[i].GetComponent<UISprite>().spriteName = "0";
        }
        Invoke("UnLock", 2f);
    }
    public void UnLock()
    {
        LockButton = false;
    }

    /// <summary>
    /// Starts the end sequence once a kind reaches three. It locks further taps, plays the win clip
    /// and attaches a fly-out effect to every revealed icon whose sprite matches winIcon, then
    /// calls MiniGameBonus after two seconds.
    /// </summary>
    private void BeforeMiniGameBonus()
    {
        PlayWinMiniGameStartEff();
        LockButton = true;
        for (int i = 0; i < MiniGameButton.Length; i++)
        {
            if (MiniGameIcon[i].GetComponent<UISprite>().spriteName == winIcon)
            {
                GameObject winEff = Instantiate(MiniGameWinEff) as GameObject;
                winEff.transform.SetParent(MiniGameIcon[i].transform);
                winEff.transform.localPosition = Vector3.zero;
                winEff.transform.localScale = new Vector3(0.006451613f, 0.006451613f, 1);
            }
        }

        Invoke("MiniGameBonus", 2f);
    }
    //获得了TOP按钮的个数
    private void MiniGameBonus()
    {
        // Reveals every button not yet tapped, in button-index order, continuing through
        // MedusaGameClick from where the taps stopped. For example, after four taps the first
        // remaining button shows entry 4. These reveals are dimmed to grey and do not count
        // matches.
        for (int j = 0; j < MiniGameButton.Length; j++)
        {
            if (MiniGameButton[j].activeSelf)
            {
                ClickNum++;
                MiniGameButton[j].SetActive(false);
                MiniGameIcon[j].SetActive(true);
                MiniGameIcon[j].GetComponent<UISprite>().spriteName = m_myMission.MedusaGameClick[ClickNum];
                MiniGameIcon[j].GetComponent<TweenAlpha>().Play(true);
                MiniGameIcon[j].GetComponent<UISprite>().color = new Color(0.3f, 0.3f, 0.3f);
            }
        }

        Invoke("MiniGameBonusEnd", 1.5f);
    }

    private void MiniGameBonusEnd()
    {
        MiniGameWin.SetActive(true);
        // Setting the target here starts the count-up in Update; until then both values are zero
        // and the label shows 0.
        tmpWinNum = long.Parse(m_myMission.MedusaGameBouns);
    }


    //滚动数值
    void Update()
    {
        // Counts the display up at tmpWinNum/4.5 per second, so any total takes about 4.5 seconds,
        // and snaps once within 100 of the target. For example, a 9000 win rises 2000 per second
        // and lands on 9000 after roughly 4.45 s. A negative gap also passes this test, so an
        // overshoot snaps back.
        if ((tmpWinNum - tmpWinNumGo) < 100.0f)
        {
            tmpWinNumGo = tmpWinNum;
        }
        else
        {
            tmpWinNumGo += (tmpWinNum / 4.5f) * Time.deltaTime;
        }
        MiniGameWinLable.text = tmpWinNumGo.ToString("n0");
    }


    /// <summary>
    /// Each of the twelve button handlers ignores taps while LockButton is set, then plays the
    /// click clip and reveals its own index.
    /// </summary>
    public void ClickMiniGameButton0()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(0);
    }
    public void ClickMiniGameButton1()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(1);
    }
    public void ClickMiniGameButton2()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(2);
    }
    public void ClickMiniGameButton3()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(3);
    }
    public void ClickMiniGameButton4()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(4);
    }
    public void ClickMiniGameButton5()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(5);
    }
    public void ClickMiniGameButton6()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(6);
    }
    public void ClickMiniGameButton7()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(7);
    }
    public void ClickMiniGameButton8()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(8);
    }
    public void ClickMiniGameButton9()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(9);
    }
    public void ClickMiniGameButton10()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(10);
    }
    public void ClickMiniGameButton11()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(11);
    }

    /// <summary>
    /// Reveals button i with the next entry of MedusaGameClick. ClickNum starts at -1 and is
    /// incremented first, so the first tap reads entry 0 whichever button is tapped.
    /// </summary>
    public void ChangeIcon(int i) 
    {
        ClickNum++;
        MiniGameButton[i].SetActive(false);
        MiniGameIcon[i].SetActive(true);
        MiniGameIcon[i].GetComponent<UISprite>().spriteName = m_myMission.MedusaGameClick[ClickNum];
        
        
        // Kinds "1" to "4" each own a block of three dots (0-2, 3-5, 6-8, 9-11), lit in order by
        // that kind's counter. For example, taps revealing 2, 1, 2, 2 light dots 3, 0, 4 and 5,
        // and the last tap sets winIcon to "2" and starts BeforeMiniGameBonus. Any other entry is
        // only shown.
        switch (m_myMission.MedusaGameClick[ClickNum])
        { 
            case "1":
                dianEff[iconNum1].SetActive(true);
                iconNum1++;
                if (iconNum1 == 3)
                {
                    MiniGameWinBigEff[0].SetActive(true);
                    
                    winIcon = "1";
                    BeforeMiniGameBonus();
                }
                break;
            case "2":
                dianEff[iconNum2 + 3].SetActive(true);
                iconNum2++;
                if (iconNum2 == 3)
                {
                    MiniGameWinBigEff[1].SetActive(true);
                    
                    winIcon = "2";
                    BeforeMiniGameBonus();
                }
                break;
            case "3":
                dianEff[iconNum3 + 6].SetActive(true);
                iconNum3++;
                if (iconNum3 == 3)
                {
                    MiniGameWinBigEff[2].SetActive(true);
                    
                    winIcon = "3";
                    BeforeMiniGameBonus();
                }
                break;
            case "4":
                dianEff[iconNum4 + 9].SetActive(true);
                iconNum4++;
                if (iconNum4 == 3)
                {
                    MiniGameWinBigEff[3].SetActive(true);
                    
                    winIcon = "4";
                    BeforeMiniGameBonus();
                }
                break;
        }
        
        
        
    }



    /// <summary>
    /// Pays out and closes. The coin event carries MedusaGameBouns, so it must be sent before the
    /// three mission fields are nulled. Spinning is re-enabled only when StartRewardTopCollectNum
    /// is zero; otherwise an error is logged and no CanSpin is sent. The alert then returns forgo.
    /// </summary>
    public void OnClickClose()
    {
        StopDiamondStartEff();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_myMission.MedusaGameBouns, "true");
        m_myMission.MedusaGameAllBouns = null;
        m_myMission.MedusaGameClick = null;
        m_myMission.MedusaGameBouns = null;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
        }
        else 
        {
            Debuger.LogError("无法Spin：" + m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
        }


        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty, string.Empty);
    }
    private  void OnClickGoto()
    {
        OnClickClose();
    }

    #region 动画初始化

    //动画初始化
    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        // Reuses an atlas already registered under resName; otherwise builds one from the texture
        // of that name in the current mission's resource pack, using modelAtlas as the model.
        // Returns null when neither exists.
        UIAtlas atlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (atlas == null)
        {
            string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D AnimImg1 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);
            if (AnimImg1 != null)
            {
                atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(AnimImg1, resName, modelAtlas, string.Empty);
            }
        }
        return atlas;
    }


    /// <summary>
    /// Loads this mission's clips from its resource pack. A missing music clip leaves its field
    /// null, which makes the matching Play method start nothing; a missing click clip keeps the one
    /// set in the Inspector.
    /// </summary>
    private void initSoundEff()
    {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "MiniGameBGM") != null)
        {
            MiniGameAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "MiniGameBGM");
        }
        else
        {
            MiniGameAudio = null;
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "WinMiniGameBGM") != null)
        {
            WinMiniGameAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "WinMiniGameBGM");
        }
        else
        {
            WinMiniGameAudio = null;
        }


        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "ClickAudio") != null)
        {
            ClickAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "ClickAudio");
        }

    }

    /// <summary>
    /// Starts the round's music only when V_Effect is nonzero and a clip was found; the returned
    /// source is kept so a later stop can reach it.
    /// </summary>
    private void PlayMiniGameStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (MiniGameAudio != null)
            {
                StopDiamondStartEff();
                m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(MiniGameAudio, true);
            }
        }
    }

    /// <summary>
    /// Replaces the round music with the win clip once a kind reaches three matches.
    /// </summary>
    private void PlayWinMiniGameStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (WinMiniGameAudio != null)
            {
                StopDiamondStartEff();
                m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WinMiniGameAudio, false);
            }
        }
    }
    /// <summary>
    /// Stops whichever clip m_Source holds; with V_Effect at zero it does nothing, matching the
    /// Play methods, which start nothing then.
    /// </summary>
    private void StopDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_Source != null && m_Source.isPlaying)
            {
                m_Source.Stop();
            }
        }
    }
    #endregion
}
