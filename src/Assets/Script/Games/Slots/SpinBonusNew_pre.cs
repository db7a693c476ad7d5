/*
 * Runs a multi-pick bonus whose buttons spawn in two timed waves at positions read from the slots
 * DB. Each click reveals the next value of v_SpinBonus[1], and after a one-second pause that value
 * is added to the win total and the remaining-picks label drops. Once v_SpinBonusNum picks are
 * scored, the unpicked buttons show the remaining values. Three seconds later the buttons are
 * destroyed and the end panel opens with the total. Start's PlayEff and StartAnimPlaying rely on
 * the music clip and animation that only F_ShowAlert sets up.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SpinBonusNew_pre : ViewBase, AlertHandler
{
	public GameObject Pre_SelectShowNum = null;
    public SpinBonueEnd_pre EndGameObj;
    public UISprite NoticeTitle;
    public UISprite Notice;
    public UISprite SpinBonusMain;
    public UILabel LifeText;
    public UILabel WinText;

    private List<SpinBonusBtnNew_pre> m_CanSelectSpinBonus = new List<SpinBonusBtnNew_pre>();
    /// <summary>
    /// Index of the last clicked button, or -1 before the first click.
    /// </summary>
    private int m_SelectIndex = -1;
    /// <summary>
    /// Set once the last allowed pick has been scored. Update then waits three times m_waitMax
    /// before EndGame, and clicks are ignored meanwhile.
    /// </summary>
    private bool m_isCanEndGame = false;

    /// <summary>
    /// Cleared by a click and restored by Update after m_waitMax seconds, so a second click during
    /// the one-second reveal is ignored.
    /// </summary>
    private bool m_isCanSelOther = true;
    private float m_waitCount = 0f;
    private float m_waitMax = 1f;
    /// <summary>
    /// Number of picks already scored. It is also the index into v_SpinBonus[1] of the value the
    /// next click reveals.
    /// </summary>
    private int m_OpenTime = 0;
    private int m_CanOpenTime = 0;

    private long m_GetGoldNum = 0;

    //点击切换奖励
    private AudioClip m_ChangeIconAudio;
    private AudioSource m_ChangeIconSource;
    //背景音乐
    private AudioClip m_Audio;// 音乐        
    private AudioSource m_Source;

    public UIAtlas m_speedUpAtlas;
    public UISprite SpecAnimImg;
    private AnimHandle m_SpeedUpAnim = new AnimHandle();
    private Vector3 m_IconPos;
    private bool m_PlayAnim = false;

    /// <summary>
    /// Target positions parsed from V_SpinBonusBtn. Entry i is used for button i.
    /// </summary>
    private List<Vector3> m_PosList = new List<Vector3>();

	// Use this for initialization
	void Start()
	{
        InitScenceSpinEff();

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2 != String.Empty)
        {
            PlayEff();
        }

        // Starts the animation that InitAnim prepared in F_ShowAlert. The buttons later spawn at
        // this image's position.
        StartAnimPlaying();
        GetSpinBonusInfo();
	}

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();

        string fileName = "PickTitle";
        Texture2D tex_PickTitle = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, fileName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(NoticeTitle, fileName, tex_PickTitle, "AllPngWH", "SpinBonue");
        NoticeTitle.transform.localScale = new Vector3(500, 60, 1);

        fileName = "Pick";
        Texture2D tex_Pick = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, fileName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Notice, fileName, tex_Pick, "AllPngWH", "SpinBonue");
        Notice.transform.localScale = new Vector3(753, 376.5f, 1);

        fileName = "SpinBonusMain";
        Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, fileName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(SpinBonusMain, fileName, tex, "AllPngWH", "SpinBonue");
        SpinBonusMain.MakePixelPerfect();

        // V_SpinBonusMain is "x,y,z": for example, "0,120,0" gives local position (0, 120, 0).
        // Fewer than three parts or a non-numeric part makes the parse throw.
        string[] mainPosInfo = m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonusMain.Split(',');
        SpinBonusMain.transform.localPosition = new Vector3(float.Parse(mainPosInfo[0]), float.Parse(mainPosInfo[1]), float.Parse(mainPosInfo[2]));

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2 != String.Empty)
        {
            initSoundEff();
        }

        InitAnim();
    }

    void Update()
    {
        if (m_isCanEndGame)
        {
            m_waitCount += Time.deltaTime;
            // The end delay is three times the reveal delay, which is 3 seconds after the last
            // pick is scored when m_waitMax is 1.
            if (m_waitCount >= m_waitMax * 3f)
            {
                m_isCanEndGame = false;
                m_waitCount = 0f;
                EndGame();
            }
        }
        else if (!m_isCanSelOther)
        {
            // The same counter times the reveal phase. It was reset to 0 at the previous
            // transition, so each phase counts from zero.
            m_waitCount += Time.deltaTime;
            if (m_waitCount >= m_waitMax)
            {
                m_waitCount = 0f;
                m_isCanSelOther = true;
                // The pick is counted before UpdateScore, so m_OpenTime - 1 indexes the value just
                // revealed. Example with {100, 200, 50, 300} and 2 picks: the first click shows
                // 100, then m_OpenTime is 1, win is 100 and lives is 1. The second click shows
                // 200, then m_OpenTime is 2, win is 300 and lives is 0, and the end phase starts.
                m_OpenTime += 1;
                UpdateScore();
                if (m_OpenTime >= m_CanOpenTime)
                {
                    m_isCanEndGame = true;
                    // Unpicked buttons then show the values from index m_OpenTime on, which in the
                    // example are 50 and 300. These values are not added to the total.
                    ShowAnotherSelect();
                }
            }
        }
        if (m_PlayAnim)
        {
            m_SpeedUpAnim.F_Update();
        }
    }

    void EndGame()
    {
        CleanAll();
        // The end panel receives the accumulated total, not any single entry.
        EndGameObj.F_Init(m_GetGoldNum);
        EndGameObj.gameObject.SetActive(true);
    }

    void CleanAll()
    {
        for (int i = 0; i < m_CanSelectSpinBonus.Count; i++)
        {
            GameObject.Destroy(m_CanSelectSpinBonus[i].gameObject);
        }
        m_CanSelectSpinBonus.Clear();

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2 != String.Empty)
        {
            StopEff();
        } 
    }

    void ResultInfoShowEnd()
    {
        EndGameObj.gameObject.SetActive(false);
        // Reports forgo to the alert manager and frees every resource loaded under the "SpinBonue"
        // tag. That includes the images from F_ShowAlert and the atlas built by InitWildAnimRes.
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, String.Empty, String.Empty);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("SpinBonue");
    }

    void StartWork()
    {
        for (int i = 0; i < m_CanSelectSpinBonus.Count; i++)
        {
            // GetComponent must find a BoxCollider on every button.
            BoxCollider nowCollider = m_CanSelectSpinBonus[i].gameObject.GetComponent<BoxCollider>();
            nowCollider.enabled = true;
        }
    }

    //用户选择
    void ClickSpinBonusBtn(int index)
    {
        // Both flags must allow the click, so no click counts during the end phase or while the
        // previous value is still being revealed.
        if (!m_isCanEndGame && m_isCanSelOther)
        {
            m_isCanSelOther = false;
            m_SelectIndex = index;
            // Reveals the value at m_OpenTime without scoring it. Update adds the gold once the
            // delay elapses.
            m_CanSelectSpinBonus[m_SelectIndex].F_SetPicksNum(m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1][m_OpenTime].ToString(), true);
            PlayChangeIconEff();
        }
        
    }

    void GetSpinBonusInfo()
    {
        // V_SpinBonusBtn holds '|'-separated "x,y,z" triples; for example, "0,0,0|100,0,0" gives
        // two positions.
        string[] PosInfo = m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonusBtn.Split('|');

        for (int i = 0; i < PosInfo.Length; i++)
        {
            string[] info = PosInfo[i].Split(',');
            m_PosList.Add(new Vector3(float.Parse(info[0]), float.Parse(info[1]), float.Parse(info[2])));
        }

        
        // The coroutine creates the buttons, so m_CanSelectSpinBonus is still empty when this
        // method returns.
        StartCoroutine("CreatSpinBonusDelay");

        m_CanOpenTime = m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonusNum;
        LifeText.text = m_CanOpenTime.ToString();
        m_GetGoldNum = 0;
        WinText.text = m_GetGoldNum.ToString("n0");
    }

    IEnumerator CreatSpinBonusDelay()
    {    
        yield return new WaitForSeconds(1f);
        // v_SpinBonus[1].Count sets the number of buttons, so m_PosList needs at least that many
        // entries. With 5 values, buttons 0 and 1 appear after one second and buttons 2 to 4 after
        // two seconds.
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1].Count / 2; i++)
        {
            CreateSpinBonus(i, m_PosList[i].x, m_PosList[i].y, m_PosList[i].z);
        }
        yield return new WaitForSeconds(1f);
        for (int i = m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1].Count / 2; i < m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1].Count; i++)
        {
            CreateSpinBonus(i, m_PosList[i].x, m_PosList[i].y, m_PosList[i].z);
        }
    }

    //刷新奖励
    void UpdateScore()
    {
        LifeText.text = (m_CanOpenTime - m_OpenTime).ToString();
        // Adds the value the last click revealed, since m_OpenTime has already been increased.
        m_GetGoldNum += m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1][m_OpenTime - 1];
        WinText.text = m_GetGoldNum.ToString("n0");
    }

    void CreateSpinBonus(int index, float PosX, float PosY, float PosZ)
    {
        GameObject newspinBonus = (GameObject)GameObject.Instantiate(Pre_SelectShowNum);
        newspinBonus.name = "new_" + index;
        newspinBonus.transform.parent = this.transform;
        // Each button starts at the animation image's x and y with z at -3, and F_InitBox receives
        // its target position.
        newspinBonus.transform.localPosition = new Vector3(SpecAnimImg.transform.localPosition.x, SpecAnimImg.transform.localPosition.y, -3f);
        newspinBonus.transform.localScale = new Vector3(1f, 1f, 1f);

        SpinBonusBtnNew_pre newbtn = newspinBonus.GetComponent<SpinBonusBtnNew_pre>();
        // Only instances that carry SpinBonusBtnNew_pre are tracked, and only tracked buttons are
        // later revealed or destroyed.
        if (newbtn != null)
        {
            newbtn.F_InitBox(index, newspinBonus.transform.parent, PosX, PosY, PosZ);
            m_CanSelectSpinBonus.Add(newbtn);
        }
    }

    void ShowAnotherSelect()
    {
        // Values for unpicked buttons continue from the first unused index in list order, skipping
        // buttons already showing a pick.
        int showNum = m_OpenTime;
        for (int i = 0; i < m_CanSelectSpinBonus.Count; i++)
        {
            if (m_CanSelectSpinBonus[i].m_BtnStyle != SpinBonusBtnNew_pre.PicksGameStartType.PicksNum)
            {
                m_CanSelectSpinBonus[i].F_SetPicksNum(m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1][showNum].ToString(), false);
                showNum += 1;
            }
        }
    }

    //初始化点击音效
    void InitScenceSpinEff()
    {
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_ChangeIconAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "PickSound");
    }

    //播放点击音效
    void PlayChangeIconEff()
    {
        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_ChangeIconAudio))
        {
            m_ChangeIconSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ChangeIconAudio, false);
        }
        else
        {
            // A click while the sound is still playing stops that source and starts the clip
            // again.
            StopChangeIconEff();
            m_ChangeIconSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ChangeIconAudio, false);
        }
    }

    //停止点击音效
    void StopChangeIconEff()
    {
        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_ChangeIconAudio) && m_ChangeIconSource != null)
        {
            m_ChangeIconSource.Stop();
        }
    }

    //初始化背景音乐
    void initSoundEff()
    {
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The clip is assigned only if the pack returns it; otherwise m_Audio keeps its previous
        // value.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2))
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2);
        }
    }

    //播放背景音乐
    public void PlayEff()
    {
        // Music plays only when V_Effect is non-zero. A copy that is already playing is stopped
        // before a new source starts.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_Audio))
            {
                m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, true);
            }
            else
            {
                if (m_Source)
                {
                    m_Source.Stop();
                }

                m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, true);
            }
        }
    }

    //停止背景音乐
    public void StopEff()
    {
        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_Audio) && m_Source != null)
        {
            m_Source.Stop();
        }
    }

    void InitAnim()
    {
        string[] SpecAnimInfo = m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonusAnim.Split(',');
        SpecAnimImg.transform.localPosition = new Vector3(float.Parse(SpecAnimInfo[0]), float.Parse(SpecAnimInfo[1]), float.Parse(SpecAnimInfo[2]));
        string fileName = "SpinBonusAnim";
        SpecAnimImg.atlas = InitWildAnimRes(fileName, m_speedUpAtlas);
        // Sprite "01" is shown first, and the atlas is then handed to m_SpeedUpAnim with
        // AnimPlaySpeed 15.
        SpecAnimImg.spriteName = "01";
        SpecAnimImg.MakePixelPerfect();

        m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
        m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
        m_SpeedUpAnim.AnimPlaySpeed = 15;
    }

    void StartAnimPlaying()
    {
        m_PlayAnim = true;
        SpecAnimImg.enabled = true;
        // An animation that is already running is not restarted.
        if (!m_SpeedUpAnim.IsPlayingAnim)
        {
            m_SpeedUpAnim.F_StartPlayAnim(true, true, null, string.Empty);
        }
    }

    UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        // A cached atlas with this name is reused. Otherwise one is built from the mission texture
        // under the "SpinBonue" tag, and null is returned if the texture is missing.
        UIAtlas newAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (newAtlas == null)
        {
            string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D texture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, resName);
            if (texture == null)
            {
                return null;
            }
            newAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(texture, resName, modelAtlas, "SpinBonue");
        }
        return newAtlas;
    }
}
