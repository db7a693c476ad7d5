/*
 * Drives a progress bar that fills as icons are collected. When a CollectMoveIcon event arrives,
 * it spawns one flying icon for each board position listed in the slots data, aimed at the object
 * named MoveIcon. A later EndWalletPoint call sets the fill target from the collected/total ratio.
 * Update then eases the scroll bar toward that target each frame, activating collection sprites;
 * when the bar reaches 1, it grants the step reward and resets the bar to 0. On CanSpin it expands
 * or shrinks the panel depending on whether free spins remain, swapping the bet multiplier in and
 * out.
 */
using UnityEngine;
using System;

public class MoveBar_pre : ViewBase, EventHandler
{
    //钻石收集的预制体
    public GameObject[] SpriteCollects;
    public GameObject MainObj;
    public GameObject CollectMoveIcon;
    public UIScrollBar MoveIconScrollBar;

    /// <summary>
    /// Found by object name in Start and used by CheckOpenBar to set the panel's minify state.
    /// </summary>
    SlotsAndRewardMgr slotsAndRewardMgr;

    bool m_IfPointFinish = false;//钻石飞行已经结束
    float m_DiamondFinishTimeGo = 0;
    bool m_IfDelayCollect = false;//是否延时钻石结束且开始有收集
    float m_DelayCollectTimeGo = 0f;

    bool m_IsPlayedDiamondStartEff = false;
    bool m_IsPlayedDiamondFinishEff = false;
    public AudioClip DiamondFinishAudioDef = null;
    public AudioClip DiamondStartAudioDef = null;
    AudioClip m_DiamondFinishAudio = null;
    AudioSource m_DiamondFinishSource = null;
    AudioClip m_DiamondStartAudio = null;
    AudioSource m_DiamondStartSource = null;
    MissionDB.MissionInfo m_myMission = null;
    float m_DiamondFinishTime = 0.1f;
    float m_DelayCollectTime = 0.1f;
    public TweenPosition MovePointAnim;
    
    GameObject MoveBarObj;
    GameObject m_Father;
    GameObject MoveIconObj;
    /// <summary>
    /// Gate for the fill loop in Update: set true by MoveIcon and false once the bar reaches 1, so
    /// a full bar stops filling until the next MoveIcon call.
    /// </summary>
    bool MoveBack = true;
    public UISprite MoveBarBg;
    public UISprite IconBg;
    public UISprite[] Step;
    /// <summary>
    /// Re-armed by each CollectMoveIcon event and cleared by the first MoveIcon call, so extra
    /// EndWalletPoint calls in one round do not resend DiamondPointEnd.
    /// </summary>
    bool moveTag = true;
    /// <summary>
    /// Fill target for the scroll bar, kept in the range up to 1 by MoveIcon.
    /// </summary>
    float NowNum;

    /// <summary>
    /// True while the panel is in its minimized state; CheckOpenBar flips it so each free-spin
    /// transition runs only once.
    /// </summary>
    public bool ifPlayAnim = true;

    //初始化
    void Start()
    {
        // Needs a scene object named SlotsAndReward carrying SlotsAndRewardMgr, otherwise
        // CheckOpenBar below fails on a null manager.
        slotsAndRewardMgr = GameObject.Find("SlotsAndReward").GetComponent<SlotsAndRewardMgr>();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        // RewardTopCollectNum must not exceed SpriteCollects.Length, or the index throws.
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RewardTopCollectNum; i++)
        {
            SpriteCollects[i].SetActive(true);
        }
        // Restores the bar's starting fill from the saved collected/total counts so a reopened
        // view shows prior progress.
        MoveIconScrollBar.scrollValue = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NowTopCollectNum/ m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllTopCollectNum;
        CheckOpenBar();
        // Cleared after setup, so CreatReward only grants a step if something sets this count
        // again before the bar fills.
        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 0;
    }

    //初始化代码
    public void InitScr(GameObject father)
    {
        //初始化数据库
        safeUseDB();

        //初始化音效
        initSoundEff();

        // 监听事件
        RegisterEventHandle(EM_GAMEEVENT.CollectMoveIcon, this);
        // CanSpin is used to re-check the free-spin state and resize the panel.
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);

        InitBG();
        //指向父类用于销毁父类节点的
        m_Father = father;
    }

    /// <summary>
    /// Events are matched independently, so one call can only act on the ID it carries; other
    /// registered IDs are ignored.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CollectMoveIcon)
        {
            InitWildSpritePoint();
            moveTag = true;
        }
        if (EventId == EM_GAMEEVENT.CanSpin)
        {
            CheckOpenBar();
        }
    }
    /// <summary>
    /// 钻石赠送
    /// </summary>
    void InitWildSpritePoint()
    {
        // Both sound flags are reset so each collection round plays its start and finish sounds
        // once.
        m_IsPlayedDiamondStartEff = false;
        m_IsPlayedDiamondFinishEff = false;
        PlayDiamondStartEff();
        foreach (string sprPos in m_ControlMgr.m_DBMgr.m_slotsDB.TopCollectIconPos)
        {
            // Each entry is a board icon index stored as text; int.Parse throws on any non-numeric
            // entry.
            Vector3 SpriteIconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(sprPos));
            CreateOneJackPotPoint(SpriteIconPos);
        }
    }
    /// <summary>
    /// Spawns one collect icon at a board position and starts its flight toward the MoveIcon
    /// marker.
    /// </summary>
    void CreateOneJackPotPoint(Vector3 Pos)
    {
        // Both lookups are by object name on every call and fail with a null reference if either
        // object is missing.
        MoveIconObj = GameObject.Find("MoveIcon");
        MoveBarObj = GameObject.Find("MoveBarObj");
        GameObject Icon = (GameObject)Instantiate(CollectMoveIcon);
        Icon.name = "CollectMoveIcon";
        Icon.transform.parent = MoveBarObj.transform;
        // Board positions are scaled by 0.9 and offset by the bar's world position; e.g. Pos (100,
        // 50) with the bar at (10, 0) gives local (80, 45, -5). The negative z keeps the icon in
        // front.
        Icon.transform.localPosition = new Vector3(Pos.x * 0.9f - MoveBarObj.transform.position.x, Pos.y * 0.9f - MoveBarObj.transform.position.y, -5f);
        Icon.transform.localScale = new Vector3(1.0f, 1f, 1f);
        CollectSpriteIcon_pre SpriteScr = Icon.GetComponent<CollectSpriteIcon_pre>();
        if (SpriteScr != null)
        {
            float SpriteIconPositionX = Icon.transform.localPosition.x;
            float SpriteIconPositionY = Icon.transform.localPosition.y;
            // The flight ends 60 units left of the MoveIcon marker.
            float TargetIconPositionX = MoveIconObj.transform.localPosition.x - 60f;
            float TargetIconPositionY = MoveIconObj.transform.localPosition.y;
            SpriteScr.F_Init(SpriteIconPositionX, SpriteIconPositionY, TargetIconPositionX, TargetIconPositionY);
        }
    }

    /// <summary>
    /// Signals that the flying icons have landed; it only changes the bar when moveTag is still set
    /// for this round.
    /// </summary>
    public void EndWalletPoint()
    {
        m_IfPointFinish = true;
        MoveIcon();
    }
    void MoveIcon()
    {
        if (moveTag)
        {
            moveTag = false;
            // Caps the fill target at 1, e.g. a ratio of 1.2 becomes 1, so the bar never aims past
            // full.
            if ((m_ControlMgr.m_DBMgr.m_slotsDB.NowTopCollectNum / m_ControlMgr.m_DBMgr.m_slotsDB.AllTopCollectNum) < 1)
            {
                NowNum = m_ControlMgr.m_DBMgr.m_slotsDB.NowTopCollectNum / m_ControlMgr.m_DBMgr.m_slotsDB.AllTopCollectNum;
                MoveBack = true;
            }
            else
            {
                NowNum = 1;
                MoveBack = true;
            }
            // Sent after the target is set, so listeners learn the point flight is over while the
            // bar starts filling.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
        }
    }
    /// <summary>
    /// Grants the reward for the step stored in StartRewardTopCollectNum; values other than 1 to 5
    /// grant nothing.
    /// </summary>
    void CreatReward()
    {
        MoveBarObj = GameObject.Find("MoveBarObj");
        
        // Steps 1 and 3 add RewardCoins through an AddCoin event; every step 1 to 5 shows an alert
        // with its step number, and step 5 uses the mini-game alert style.
        switch (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum)
        {
            case 1:
                CreatCollect(1);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddCoin, m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString(), null);
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.MoveBarWinStep, 1f, "1", null, string.Empty);
                PlaySoundEff();
                break;
            case 2:
                Debuger.LogError("赠送freespin");
                CreatCollect(2);
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.MoveBarWinStep, 1f, "2", null, string.Empty);
                PlaySoundEff();
                break;
            case 3:
                CreatCollect(3);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddCoin, m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString(), null);
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.MoveBarWinStep, 1f, "3", null, string.Empty);
                PlaySoundEff();
                break;
            case 4:
                CreatCollect(4);
                Debuger.LogError("赠送freespin");
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.MoveBarWinStep, 1f, "4", null, string.Empty);
                PlaySoundEff();
                break;
            case 5:
                CreatCollect(5);
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.MoveBarMiniGame, 1f, "5", null, string.Empty);
                PlaySoundEff();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 收集几个，创造几个
    /// </summary>
    /// <param name="CollectNum"></param>
    void CreatCollect(int CollectNum) 
    {
        for (int i = 0; i < CollectNum; i++)
        {
            SpriteCollects[i].SetActive(true);
        }
    }
    
    /// <summary>
    /// With free spins left, it reverses the tween, marks the panel "max", saves the current
    /// multiplier and applies FreeSpinMult if it is nonzero. With none left, it plays the tween
    /// forward, marks it "min" and restores the saved multiplier.
    /// </summary>
    void CheckOpenBar()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum>0 && ifPlayAnim)
        {
            MovePointAnim.Play(false);
            slotsAndRewardMgr.minify = "max";
            ifPlayAnim = false;
            m_ControlMgr.m_DBMgr.m_slotsDB.m_selMultLast = m_ControlMgr.m_DBMgr.m_slotsDB.m_selMult;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinMult != 0)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.m_selMult = m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinMult;
                // Recalculates spin cost only when the multiplier changed.
                m_ControlMgr.m_DBMgr.m_slotsDB.costNeedUseInfo();
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0 && !ifPlayAnim)
        {
            MovePointAnim.Play(true);
            slotsAndRewardMgr.minify = "min";
            ifPlayAnim = true;
            m_ControlMgr.m_DBMgr.m_slotsDB.m_selMult = m_ControlMgr.m_DBMgr.m_slotsDB.m_selMultLast;
            // Restoring always recalculates the cost, even if FreeSpinMult was 0 and nothing was
            // swapped.
            m_ControlMgr.m_DBMgr.m_slotsDB.costNeedUseInfo();
        }
    }

    //移动钻石条
    void Update()
    {
        // Fills only while below the target and MoveBack is set, so the bar idles between rounds.
        if (MoveIconScrollBar.scrollValue < NowNum && MoveBack)
        {
            //计算增长值时叠加极小值是为了防止物件被卡死永远不饱和
            MoveIconScrollBar.scrollValue = MoveIconScrollBar.scrollValue + (NowNum - MoveIconScrollBar.scrollValue) * Time.deltaTime + 0.002f;
            CreatCollect(m_ControlMgr.m_DBMgr.m_slotsDB.RewardTopCollectNum);
            // Called every filling frame, but the played flag limits the sound to once per round.
            PlayDiamondFinishEff();
            if (MoveIconScrollBar.scrollValue >= 1f)
            {
                CreatReward();
                // Clearing MoveBack before resetting to 0 stops the loop from refilling toward the
                // still-set target of 1.
                MoveBack = false;
                MoveIconScrollBar.scrollValue = 0f;
            }
        }
     }

    /// <summary>
    /// Loads the mission's textures from its resource pack by mission name: "MoveBar", "IconBG",
    /// and "1", "2", … for each Step sprite in order. MakePixelPerfect sizes each sprite to its new
    /// texture.
    /// </summary>
    void InitBG()
    {
        //MoveBar
        string spAtlasName = "MoveBar";
        string itemName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D newTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(itemName, spAtlasName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MoveBarBg, spAtlasName, newTexture, "AllPngWH");
        MoveBarBg.MakePixelPerfect();
        //IconBg
        spAtlasName = "IconBG";
        newTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(itemName, spAtlasName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(IconBg, spAtlasName, newTexture, "AllPngWH");
        IconBg.MakePixelPerfect();
        for (int i = 0; i < Step.Length; i++)
        {
            newTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(itemName, (i + 1).ToString());
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Step[i], (i + 1).ToString(), newTexture, "AllPngWH");
            Step[i].MakePixelPerfect();
        }
    }
    /// <summary>
    /// Prefers the mission's own CollectStart and CollectFinish clips and falls back to the
    /// inspector defaults when the pack lacks them.
    /// </summary>
    void initSoundEff()
    {
        //钻石收集音效
        string itemName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(itemName, "CollectStart") != null)
        {
            m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(itemName, "CollectStart");
        }
        else
        {
            m_DiamondStartAudio = DiamondStartAudioDef;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(itemName, "CollectFinish") != null)
        {
            m_DiamondFinishAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(itemName, "CollectFinish");
        }
        else
        {
            m_DiamondFinishAudio = DiamondFinishAudioDef;
        }

    }
    /// <summary>
    /// 钻石赠送结束,播放手机震动声
    /// </summary>
    void PlayDiamondFinishEff()
    {
        // Plays only when the effects setting is nonzero, and at most once until
        // InitWildSpritePoint clears the flag.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedDiamondFinishEff)
        {
            m_IsPlayedDiamondFinishEff = true;
            m_DiamondFinishSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondFinishAudio, false);
        }
    }

    /// <summary>
    /// 钻石赠送开始，播放震动声
    /// </summary>
    void PlayDiamondStartEff()
    {
       
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedDiamondStartEff)
        {
            m_IsPlayedDiamondStartEff = true;
            m_DiamondStartSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio, false);
        }
    }
    /// <summary>
    /// Stops the finish clip only if one was started and is still playing.
    /// </summary>
    void StopDiamondFinishEff()
    {
        if (m_DiamondFinishSource != null)
        {
            if (m_DiamondFinishSource.isPlaying)
            {
                m_DiamondFinishSource.Stop();
            }
        }
    }
    void StopDiamondStartEff()
    {
        if (m_DiamondStartSource != null)
        {
            if (m_DiamondStartSource.isPlaying)
            {
                m_DiamondStartSource.Stop();
            }
        }
    }
    /// <summary>
    /// The win sound has no fallback: it plays only when the mission pack contains MoveBarWinEff
    /// and effects are enabled.
    /// </summary>
    void PlaySoundEff()
    {
        string itemName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(itemName, "MoveBarWinEff") != null && m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(itemName, "MoveBarWinEff"), false);
        }
    }
    void OnDestroy()
    {
        // Unregisters this handler so destroyed views receive no further events.
        UnregisterObjEvent(this);
    }

    
}
