/*
 * Coordinates the jumping wilds and the free-spin multiplier display for the current mission. On
 * hasJumpWild it spawns one JumpEffArr_pre per JumpWildIconPos entry. Each token reports back
 * through CheckMoveEnd, and once the dictionary is empty the win-line manager is told and
 * jumpWildEnd is broadcast. When the mission uses the free-spin multiplier, spin events create,
 * reset, fill in and remove a multiplier panel and toggle SlotsAndRewardMgr.minify.
 */
using UnityEngine;

public class JumpWild_pre : ViewBase, EventHandler
{
    MissionDB.MissionInfo m_myMission;
    SlotsAndRewardMgr slotsAndRewardMgr;
    public GameObject JumpEffArr;
    public GameObject JumpFreespinMultEff;
    private GameObject FresspinMultObj;
    private GameObject jiabeimultObj;

    private AudioClip m_AudioMultZhuandong;
    private AudioSource m_Source;

    /// <summary>
    /// Must run before any events arrive: it registers the handlers and fetches the mission and
    /// SlotsAndRewardMgr from father. The three spin-related events are subscribed only when
    /// V_JumpWildFreeSpinMult is 1.
    /// </summary>
    public void InitScr(GameObject father)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.hasJumpWild, this);
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWildFreeSpinMult == 1)
        {
            RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
            RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
            RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        }
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();

        initSoundEff();
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.hasJumpWild)
        {
            //防止假死
            m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = 10;
            //依序创建打开的Icon
            foreach (int indexPos in m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Keys)
            {
                // Tokens remove their keys only later, from MoveEnd through Invoke, so this loop's
                // dictionary is not changed while it runs. Each value is the comma-separated hop
                // list for the token starting at indexPos.
                string target = m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos[indexPos];
                CreatJumpEff(indexPos, target);
            }
        }
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            {
                ResetMultObj();
            }
        }
        // During free spins the panel is created once and minify is set to "min"; outside them the
        // panel and both references are dropped and minify is restored to "max".
        if (EventId == EM_GAMEEVENT.CanSpin)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            {
                if (FresspinMultObj==null)
                {
                    slotsAndRewardMgr.minify = "min";
                    FresspinMultObj = Instantiate(JumpFreespinMultEff) as GameObject;
                    FresspinMultObj.transform.parent = this.transform;
                    FresspinMultObj.transform.localPosition = new Vector3(0, 80, 0);
                    FresspinMultObj.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
            else
            {
                if (FresspinMultObj != null)
                {
                    Destroy(FresspinMultObj);
                    FresspinMultObj = null;
                    jiabeimultObj = null;
                }
                slotsAndRewardMgr.minify = "max";
            }
        }
        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            // A non-zero multiplier is shown once and then zeroed in CreatJumpFresspinMultEff, so
            // a later result without a new value does not show it again.
            if (m_myMission.JumpFreespinMult != 0)
            {
                CreatJumpFresspinMultEff(m_myMission.JumpFreespinMult);
                StopDiamondStartEff();
            }
        }
    }
    /// <summary>
    /// Called at each free-spin start: restarts the looping sound, shows the spinning child and
    /// hides the multiplier picked last time.
    /// </summary>
    private void ResetMultObj()
    {
        if (FresspinMultObj != null)
        {
            PlayDiamondStartEff();
            FresspinMultObj.transform.FindChild("jiabeizhuandong").gameObject.SetActive(true);
        }
        if (jiabeimultObj != null)
        {
            jiabeimultObj.SetActive(false);
        }
    }
    /// <summary>
    /// Example: mult 3 selects the child "jiabei3", and the panel is created first if CanSpin has
    /// not made it. A missing child makes FindChild return null and .gameObject throw.
    /// </summary>
    private void CreatJumpFresspinMultEff(int mult)
    {
        if (FresspinMultObj != null)
        {
            jiabeimultObj = FresspinMultObj.transform.FindChild("jiabei" + mult).gameObject;
        }
        else
        {
            FresspinMultObj = Instantiate(JumpFreespinMultEff) as GameObject;
            FresspinMultObj.transform.parent = this.transform;
            FresspinMultObj.transform.localPosition = new Vector3(0, 80, 0);
            FresspinMultObj.transform.localScale = new Vector3(1f, 1f, 1f);
            jiabeimultObj = FresspinMultObj.transform.FindChild("jiabei" + mult).gameObject;
        }
        jiabeimultObj.SetActive(true);
        FresspinMultObj.transform.FindChild("jiabeizhuandong").gameObject.SetActive(false);
        m_myMission.JumpFreespinMult = 0;
    }
    /// <summary>
    /// The token's MoveEnd calls CheckMoveEnd on its parent's JumpWild_pre, so the token is
    /// parented here. PosArr is set before SetPos because SetPos reads it at once.
    /// </summary>
    private void CreatJumpEff(int indexPos, string target)
    {
        GameObject temp = Instantiate(JumpEffArr) as GameObject;
        temp.transform.parent = this.transform;
        temp.transform.localScale = new Vector3(1f, 1f, 1f);
        //处理目标
        temp.GetComponent<JumpEffArr_pre>().PosArr = target.Split(new char[] { ',' });
        temp.GetComponent<JumpEffArr_pre>().SetPos(indexPos);
    }
    /// <summary>
    /// Runs after each token removes its key; only the call that sees zero entries fires the
    /// finish, so it happens once per batch.
    /// </summary>
    public void CheckMoveEnd()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Count == 0)
        {
            GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().JumpWildOK();
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.jumpWildEnd, null, null);
        }
    }

    private void initSoundEff()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMultZhuandong") != null)
        {
            m_AudioMultZhuandong = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMultZhuandong");
        }
        else
        {
            m_AudioMultZhuandong = null;
        }
    }
    /// <summary>
    /// Plays the sound looping and keeps the source so StopDiamondStartEff can stop it, which that
    /// method does only while the effect setting is non-zero.
    /// </summary>
    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMultZhuandong, true);
        }
    }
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

    void OnDestroy()
    {
        // Clears the shared dictionary so stale start cells are not spawned again.
        m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Clear();
        this.UnregisterObjEvent(this);
    }
}
