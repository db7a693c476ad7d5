/*
 * Shows a one-round collection bar with three jackpot counters. On CollectSprite it spawns flying
 * icons from each listed board position toward a fixed point and immediately sends
 * DiamondPointEnd. EndWalletPoint then starts a two-stage delay in Update that plays the finish
 * sound and reveals up to eight collection sprites, alerting when the round's reward equals one of
 * the three jackpot values. StartSpin hides the sprites again, and CanSpin expands or shrinks the
 * panel depending on remaining free spins. InitScr must run before Start because it supplies the
 * SlotsAndRewardMgr that CheckOpenBar uses.
 */
using UnityEngine;
using System;

public class OnceJackPotBar_pre : ViewBase, EventHandler
{
    //钻石收集的预制体
    public GameObject[] SpriteCollects;
    public GameObject CollectSpriteIcon;
    public TweenPosition OnceJackPotBarAnim1;
    public TweenPosition OnceJackPotBarAnim2;
    public UILabel MiniValue;
    public UILabel MajorValue;
    public UILabel GrandValue;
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

    /// <summary>
    /// Node passed in by the creator; InitScr reads SlotsAndRewardMgr from it.
    /// </summary>
    GameObject m_Father;
    public UISprite OnceJackPotUpBg;
    public UISprite OnceJackPotDownBg;

    public bool ifPlayAnim = true;

    /// <summary>
    /// Currently displayed jackpot values, eased toward the mission's values in Update.
    /// </summary>
    float mini;
    float major;
    float grand;

    //初始化
    void Start()
    {
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        CheckOpenBar();
    }

    //初始化代码
    public void InitScr(GameObject father)
    {
        //初始化数据库
        safeUseDB();

        //初始化音效
        initSoundEff();

        // 监听事件
        RegisterEventHandle(EM_GAMEEVENT.CollectSprite, this);
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);

        InitBG();

        //指向父类用于销毁父类节点的
        m_Father = father;
		// Start calls CheckOpenBar, which uses this manager, so InitScr has to be called first.
		slotsAndRewardMgr = m_Father.GetComponent<SlotsAndRewardMgr>();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // Each event ID is checked separately; unregistered IDs fall through without effect.
        if (EventId == EM_GAMEEVENT.CollectSprite)
        {
            InitWildSpritePoint();
        }
        if (EventId == EM_GAMEEVENT.CanSpin)
        {
            CheckOpenBar();
        }
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            CleanCollectSprite();
        }
    }

    void CheckOpenBar()
    {
        // Same toggle as the other bar: ifPlayAnim ensures each free-spin transition plays both
        // tweens only once, here without changing any bet multiplier.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum>0 && ifPlayAnim)
        {
            OnceJackPotBarAnim1.Play(false);
            OnceJackPotBarAnim2.Play(false);
            slotsAndRewardMgr.minify = "max";
            ifPlayAnim = false;
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0 && !ifPlayAnim)
        {
            OnceJackPotBarAnim1.Play(true);
            OnceJackPotBarAnim2.Play(true);
            slotsAndRewardMgr.minify = "min";
            ifPlayAnim = true;
        }
    }

  

  

    /// <summary>
    /// 清屏
    /// </summary>
    public void CleanCollectSprite()
    {
        for (int i = 0; i < SpriteCollects.Length; i++)
        {
            SpriteCollects[i].SetActive(false);
        }
    }

    void InitWildSpritePoint()
    {
        // Only the start flag is reset here; the finish flag is reset in Update just before the
        // finish sound plays.
        m_IsPlayedDiamondStartEff = false;
        PlayDiamondStartEff();
        foreach (string sprPos in m_myMission.OnceCollectPos)
        {
            Debuger.LogError("在这里创建收集物：" + sprPos);
            // Entries are board icon indices stored as text; int.Parse throws on a non-numeric
            // one.
            Vector3 SpriteIconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(sprPos));
            CreateOneJackPotPoint(SpriteIconPos);
        }
        // Sent right after spawning, without waiting for the icons to land.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
    }

    void CreateOneJackPotPoint(Vector3 Pos)
    {
        GameObject Icon = (GameObject)Instantiate(CollectSpriteIcon);
        Icon.name = "CollectSpriteIcon";
        Icon.transform.parent = this.transform;
        // Board positions are scaled by 0.9 and offset by this bar's world position; e.g. Pos
        // (100, 50) with the bar at (10, 0) gives local (80, 45, -1).
        Icon.transform.localPosition = new Vector3(Pos.x * 0.9f - this.transform.position.x, Pos.y * 0.9f - this.transform.position.y, -1f);
        Icon.transform.localScale = new Vector3(1.0f, 1f, 1f);
        CollectSpriteIcon_pre SpriteScr = Icon.GetComponent<CollectSpriteIcon_pre>();
        if (SpriteScr != null)
        {
            float SpriteIconPositionX = Icon.transform.localPosition.x;
            float SpriteIconPositionY = Icon.transform.localPosition.y;
            // All icons fly to the same fixed local point.
            float TargetIconPositionX = -225;
            float TargetIconPositionY = -200;
            SpriteScr.F_Init(SpriteIconPositionX, SpriteIconPositionY, TargetIconPositionX, TargetIconPositionY);
        }
    }
    void CreatCollect()
    {
       
        // Caps the count at 8 and writes the cap back into the mission data.
        if (m_myMission.OnceCollectNum >= 8)
        {
            m_myMission.OnceCollectNum = 8;
        }
        Debuger.LogError("本次收集：" + m_myMission.OnceCollectNum + "个");
        for (int i = 0; i < m_myMission.OnceCollectNum; i++)
        {
            SpriteCollects[i].SetActive(true);
        }
        Debuger.LogError("奖金"+m_myMission.OnceRewardNum);
        // Tiers are tested Minor, Major, then Grand, so if two tiers share a value the earlier one
        // wins; a reward matching none shows no alert.
        if (m_myMission.OnceRewardNum > 0)
        {
            if (m_myMission.OnceRewardNum == m_myMission.OnceMinor)
            {
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.OnceJackPotBonus, 1f, "Minor", null, string.Empty);
            }
            else if (m_myMission.OnceRewardNum == m_myMission.OnceMajor)
            {
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.OnceJackPotBonus, 1f, "Major", null, string.Empty);
            }
            else if (m_myMission.OnceRewardNum == m_myMission.OnceGrand)
            {
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.OnceJackPotBonus, 1f, "Grand", null, string.Empty);
            }
        }
    }

    void WaitCanSpin()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
    }

    //移动钻石条
    void Update()
    {
        //只作用于数字显示
        if (m_myMission.OnceMinor - mini < 10)
        {
            mini = m_myMission.OnceMinor;
        }
        else
        {
            mini = Mathf.Lerp(mini, m_myMission.OnceMinor, 0.03f);
        }

        if (m_myMission.OnceMajor - major < 10)
        {
            major = m_myMission.OnceMajor;
        }
        else
        {
            major = Mathf.Lerp(major, m_myMission.OnceMajor, 0.03f);
        }
        if (m_myMission.OnceGrand - grand < 10)
        {
            grand = m_myMission.OnceGrand;
        }
        else
        {
            grand = Mathf.Lerp(grand, m_myMission.OnceGrand, 0.03f);
        }
        // "n0" formats with group separators and no decimals.
        MiniValue.text = (mini.ToString("n0"));
        MajorValue.text = (major.ToString("n0"));
        GrandValue.text = (grand.ToString("n0"));

        //延时钻石结束后的收集物播放
        if (m_IfDelayCollect)
        {
            m_DelayCollectTimeGo = m_DelayCollectTimeGo + Time.deltaTime;
            if (m_DelayCollectTimeGo > m_DelayCollectTime)
            {
                m_IfDelayCollect = false;
                m_DelayCollectTimeGo = 0;
                CreatCollect();
            }
        }
        // First delay stage, started by EndWalletPoint: after m_DiamondFinishTime seconds it plays
        // the finish sound and arms the second stage, so sprites appear about 0.2 s after the
        // signal.
        if (m_IfPointFinish)
        {
            m_DiamondFinishTimeGo = m_DiamondFinishTimeGo + Time.deltaTime;
            if (m_DiamondFinishTimeGo > m_DiamondFinishTime)
            {
                m_DiamondFinishTimeGo = 0;
                m_IfPointFinish = false;
                // Clearing the flag first lets the finish sound play again for every round.
                m_IsPlayedDiamondFinishEff = false;
                PlayDiamondFinishEff();
                m_IfDelayCollect = true;
            }
        }
    }
    /// <summary>
    /// Loads the mission's upper and lower background textures from its resource pack by mission
    /// name and sizes each sprite to its texture.
    /// </summary>
    void InitBG()
    {
        string spAtlasName = "OnceJackPotUpBg";
        string itemName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D newTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(itemName, spAtlasName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(OnceJackPotUpBg, spAtlasName, newTexture, "AllPngWH");
        OnceJackPotUpBg.MakePixelPerfect();
        spAtlasName = "OnceJackPotDownBg";
        newTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(itemName, spAtlasName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(OnceJackPotDownBg, spAtlasName, newTexture, "AllPngWH");
        OnceJackPotDownBg.MakePixelPerfect();
    }

    /// <summary>
    /// 传递钻石飞行结束信号
    /// </summary>
    public void EndWalletPoint()
    {
        m_IfPointFinish = true;
    }
    /// <summary>
    /// 初始化声音读取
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
        // Requires the effects setting to be nonzero and the finish sound not yet played this
        // round.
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
        // Limited to once per round by the flag that InitWildSpritePoint clears.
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
    void OnDestroy()
    {
        // Removes this handler from event dispatch when the object is destroyed.
        UnregisterObjEvent(this);
    }
}
