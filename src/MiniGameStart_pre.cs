/*
 * Plays a one-off opening effect before a mini game, then returns OK to the alert manager. Start
 * picks the effect and its duration by the index stored in V_MiniGameNameEffOnce, spawns the
 * effect and plays a sound. Update times the effect and closes when the duration passes, and
 * OnClickEnd cuts it short. An empty index or a missing effect closes at once.
 */
using UnityEngine;

public class MiniGameStart_pre : ViewBase, AlertHandler, EventHandler
{
    //播放开场特效的先后顺序
    public GameObject[] StartEffList;
    //对应播放时间
    public float[] StartEffTime;
    private GameObject EffObj;

    /// <summary>
    /// Enabled only while an effect plays; it is disabled again when the effect ends or is skipped.
    /// </summary>
    public BoxCollider EndEffBox;
    //碰撞器

    private bool m_IfStartEff = false;
    //当前是否打开开场特效动画
    private float m_StartEffAll = 4;
    //特效播放总时间
    private float m_StartEffGo;
    //特效播放进度

    //开场音效
    public AudioClip SoundEff;
    //钻石开场掉落音效
    private AudioClip m_Audio;
    //开场音乐播放器
    private AudioSource m_Source;


    // Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniGameNameEffOnce != string.Empty)
        {

            // The stored value is parsed as an index into both StartEffList and StartEffTime, so
            // the two arrays must line up entry for entry.
            int effIndex = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniGameNameEffOnce);
            if (StartEffList[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniGameNameEffOnce)] != null)
            {
                initSoundEff();
                EffObj = (GameObject)Instantiate(StartEffList[effIndex]);
                EffObj.name = "EffObj";
                EffObj.transform.parent = this.transform;
                EffObj.transform.localScale = Vector3.one;
                EffObj.transform.localPosition = Vector3.zero;
                m_StartEffAll = StartEffTime[effIndex];
                m_IfStartEff = true;
                EndEffBox.enabled = true;
                PlayDiamondStartEff();
            }
            else
            {
                OnClickClose();
            }
        }
        else
        {
            OnClickClose();
        }
    }


    /// <summary>
    /// Skips the effect by setting progress to the full duration, so the next Update adds
    /// deltaTime, passes the limit and closes. For example, with a 3 s effect, progress 3 plus
    /// 0.016 exceeds 3.
    /// </summary>
    private void OnClickEnd()
    {
        m_StartEffGo = m_StartEffAll;
        EndEffBox.enabled = false;
    }

    // Update is called once per frame

    void Update()
    {
        if (m_IfStartEff)
        {
            m_StartEffGo += Time.deltaTime;
            if (m_StartEffGo > m_StartEffAll)
            {
                // Progress is reset and the flag cleared before closing, so this branch runs only
                // once.
                m_StartEffGo = 0;
                m_IfStartEff = false;
                EndEffBox.enabled = false;
                Destroy(EffObj);
                OnClickClose();

            }

        }

    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }


    //关闭界面
    private void OnClickClose()
    {
        // Stops the sound, drops the event registration, then returns OK.
        StopDiamondStartEff();
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty, string.Empty);

    }
    public void F_ShowAlert(string Parameter)
    {
    }
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    private void initSoundEff()
    {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "ChangeBgOnceSoundMini") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "ChangeBgOnceSoundMini");
        }
        else
        {
            m_Audio = null;
        }
    }
    //钻石掉落
    private void PlayDiamondStartEff()
    {
        // Prefers the mission's pack clip and replays the earlier source if one exists; without a
        // pack clip it falls back to the SoundEff set in the Inspector. Both paths play only when
        // V_Effect is nonzero.
        if (m_Audio != null)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                if (m_Source == null)
                {
                    m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
                }
                else
                {
                    m_Source.Play();
                }
            }
        }
        else 
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff, false);
            }
        }
    }
    private void StopDiamondStartEff()
    {
        if (m_Source != null)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                if (m_Source.isPlaying)
                {
                    m_Source.Stop();
                }
            }
        }
    }

}
