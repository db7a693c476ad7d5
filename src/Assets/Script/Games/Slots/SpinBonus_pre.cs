/*
 * Runs a single-pick bonus with three buttons placed at the icon positions listed for the
 * SPINBONUS special win. The first click calls F_Disappare on every button, disables their
 * colliders and shows v_SpinBonus[1][0] on the picked one. Two seconds later the other buttons
 * show values 1 and 2. After two more seconds the buttons are destroyed and the end panel opens
 * with v_SpinBonus[1][0]. The music started in Start uses the clip that F_ShowAlert's initSoundEff
 * loads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SpinBonus_pre : ViewBase, AlertHandler
{
	public GameObject Pre_SelectShowNum = null;
    public SpinBonueEnd_pre EndGameObj;
    public UISprite Notice;

    private float m_TimeCount = 0.0f;
    private float m_WaitCount = 0.0f;
    private List<SpinBonusBtn_pre> m_CanSelectSpinBonus = new List<SpinBonusBtn_pre>();
    /// <summary>
    /// -1 means no pick yet; the first click sets it, which blocks every later click.
    /// </summary>
    private int m_SelectIndex = -1;
    /// <summary>
    /// Seconds from the pick until the other buttons are revealed.
    /// </summary>
    private float m_TimeDaly = 2.0f;
    /// <summary>
    /// Seconds from that reveal until EndGame.
    /// </summary>
    private float m_WaitDaly = 2.0f;
    /// <summary>
    /// True during the first phase, which runs from the pick to the reveal.
    /// </summary>
    private bool m_isShowSelectSpinBonus = false;
    /// <summary>
    /// True during the second phase, which runs from the reveal to EndGame.
    /// </summary>
    private bool m_isAllShowSpinBonus = false;
    //点击切换奖励
    private AudioClip m_ChangeIconAudio;
    private AudioSource m_ChangeIconSource;
    //背景音乐
    private AudioClip m_Audio;// 音乐        
    private AudioSource m_Source;

	// Use this for initialization
	void Start()
	{
        GetSpinBonusInfo();
        InitScenceSpinEff();

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2 != String.Empty)
        {
            PlayEff();
        }
	}

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();

        string fileName = "Pick";
        Texture2D tex_Pick = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, fileName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Notice, fileName, tex_Pick, "AllPngWH", "SpinBonue");
        Notice.MakePixelPerfect();

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus2 != String.Empty)
        {
            initSoundEff();
        }
    }

    void Update()
    {
        if (m_isShowSelectSpinBonus)
        {
            m_TimeCount += Time.deltaTime;
            // Both blocks are plain ifs, so the second phase starts counting in the same frame the
            // first one ends. With both delays at 2, EndGame runs about 4 seconds after the pick.
            if (m_TimeCount >= m_TimeDaly)
            {
                m_isShowSelectSpinBonus = false;
                m_isAllShowSpinBonus = true;
                m_TimeCount = 0f;
                ShowAnotherSelect();
            }
        }

        if (m_isAllShowSpinBonus)
        {
            m_WaitCount += Time.deltaTime;
            if (m_WaitCount >= m_WaitDaly)
            {
                m_isAllShowSpinBonus = false;
                m_WaitCount = 0f;
                EndGame();
            }
        }
    }


    void EndGame()
    {
        CleanAll();
        Notice.enabled = false;
        // The award is always the first value, whichever button was picked; the other values are
        // only shown.
        EndGameObj.F_Init(m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1][0]);
        EndGameObj.gameObject.SetActive(true);
    }

    void CleanAll()
    {
        foreach (SpinBonusBtn_pre nowBtn in m_CanSelectSpinBonus)
        {
            GameObject.Destroy(nowBtn.gameObject);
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
        // Hides the end panel and reports forgo to the alert manager.
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, String.Empty, String.Empty);
    }

    void ClickSpinBonusBtn(int index)
    {
        //只能点一次
        if (m_SelectIndex == -1)
        {
            m_SelectIndex = index;
            for (int i = 0; i < m_CanSelectSpinBonus.Count; i++)
            {
                m_CanSelectSpinBonus[i].F_Disappare();

                BoxCollider nowCollider = m_CanSelectSpinBonus[i].gameObject.GetComponent<BoxCollider>();
                // Colliders are turned off on every button, the picked one included, so no further
                // clicks arrive.
                nowCollider.enabled = false;
            }
            //显示单倍的
            m_CanSelectSpinBonus[m_SelectIndex].F_SetPicksNum(m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1][0].ToString());
            m_isShowSelectSpinBonus = true;

            PlayChangeIconEff();
       }
    }

    void GetSpinBonusInfo()
    {
        string[] nowPosSplit = null;
        Vector3 newPos = Vector3.zero;
        // The last SPINBONUS entry is used. At least one must exist, and its position string needs
        // three or more '_'-separated icon indices, such as "3_8_13", or the parsing below fails.
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeWinNum; i++)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSpeWinIconIdByIndex(i) == (int)EM_RewardIconType.SPINBONUS)
            {
                nowPosSplit = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSpeWinIconPosByIndex(i).Split('_');
            }
        }

        // F_GetPosByIconIndex turns each icon index into a position, of which only x and y are
        // used.
        newPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(nowPosSplit[0]));
        CreateSpinBonus(0, newPos.x, newPos.y);

        newPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(nowPosSplit[1]));
        CreateSpinBonus(1, newPos.x, newPos.y);

        newPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(nowPosSplit[2]));
        CreateSpinBonus(2, newPos.x, newPos.y);
    }

    void CreateSpinBonus(int index, float PosX, float PosY)
    {
        GameObject newspinBonus = (GameObject)GameObject.Instantiate(Pre_SelectShowNum);
        newspinBonus.name = "new_" + index;

        SpinBonusBtn_pre newbtn = newspinBonus.GetComponent<SpinBonusBtn_pre>();
        if (newbtn != null)
        {
            // F_InitBox receives this view's transform before the button is reparented below.
            newbtn.F_InitBox(index, this.transform);
            m_CanSelectSpinBonus.Add(newbtn);
        }

        GameObject parent = GameObject.FindGameObjectWithTag("SlotsAndReward");//必须的
        // A GameObject tagged "SlotsAndReward" must exist, because its transform becomes the
        // parent. The z position is fixed at -223.
        newspinBonus.transform.parent = parent.transform;
        newspinBonus.transform.localScale = new Vector3(1f, 1f, 1f);
        newspinBonus.transform.localPosition = new Vector3(PosX, PosY, -223f);
    }

    void ShowAnotherSelect()
    {
        // Starts at 1 because index 0 is on the picked button. For example, picking button 1 gives
        // button 0 value [1] and button 2 value [2].
        int showNum = 1;
        for (int i = 0; i < m_CanSelectSpinBonus.Count; i++)
        {
            if (m_CanSelectSpinBonus[i].m_BtnStyle != SpinBonusBtn_pre.PicksGameStartType.PicksNum)//已经点击过的不改变值
            {
                m_CanSelectSpinBonus[i].F_SetPicksNum(m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1][showNum].ToString());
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
        // A click while the sound is already playing does not restart it.
        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_ChangeIconAudio))
        {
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
        // Music needs V_Effect to be non-zero. A source that is already playing is stopped before
        // a new one starts.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_Audio))
            {
                m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
            }
            else
            {
                if (m_Source)
                {
                    m_Source.Stop();
                }

                m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
            }
        }
    }

    //停止背景音乐
    public void StopEff()
    {
        // Stops only when the clip is playing and a source was recorded by PlayEff.
        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_Audio) && m_Source != null)
        {
            m_Source.Stop();
        }
    }
}
