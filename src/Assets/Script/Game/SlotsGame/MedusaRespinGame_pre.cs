/*
 * Runs the Medusa respin feature on the slots screen. InitScr subscribes to three game events,
 * caches the current mission and three scene managers, loads two audio clips and applies any lock
 * state the mission already has. StartSpin either clears or keeps the locked big wilds, depending
 * on ExpandingRowArr and HasMedusaRespin. MedusaGamePlay opens the bonus alert after a delay, and
 * MedusaReSpinTitle shows a title for 1.5 seconds. Lock positions arrive as numeric strings that
 * index columns, big wilds and jihuo entries. Delayed steps go through Invoke by method name, so
 * renaming those methods also means changing the strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class MedusaRespinGame_pre : ViewBase, EventHandler
{
	public GameObject MedusaReSpinTitle;
	/// <summary>
	/// Indexed by the parsed lock position, so it needs an entry for every position the mission can
	/// report.
	/// </summary>
	public GameObject[] jihuo;

    MissionDB.MissionInfo m_myMission;

    SlotsWinLineMgr slotsWinLineMgr;
    SlotsRewardMgr slotsRewardMgr;
    GameConsole_pre gameConsole;

    AudioClip RespinTitle;
    AudioClip Respinjihuo;
    AudioSource m_Source;
    float AudioTime = 0;
	
    public void InitScr(GameObject father) {
       
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.MedusaGamePlay, this);
        RegisterEventHandle(EM_GAMEEVENT.MedusaReSpinTitle, this);

        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        // GameObject.Find only finds active objects, so these three panels must be active when
        // InitScr runs or GetComponent fails.
        slotsWinLineMgr = GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>();
        slotsRewardMgr  = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();
        gameConsole = GameObject.Find("GameConsole").GetComponent<GameConsole_pre>();

        initSoundEff();
        OpenLongIcon();
        
    }

    void InitBG()
    {
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        if (EventId == EM_GAMEEVENT.MedusaReSpinTitle)
        {
            StartMedusaReSpinTitle();
        }
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            // While expanding rows are pending, locked wilds are cleared only once the respin has
            // ended, and the early return skips the normal reset below.
            if (m_myMission.ExpandingRowArr != null)
            {
                if (!m_myMission.HasMedusaRespin)
                {
                    // Columns 0 to 4 are cleared whether or not each one holds a big wild.
                    for (int i = 0; i < 5; i++)
                    {
                        slotsRewardMgr.DestoryLockBigWild(i);
                    }
                    m_myMission.MedusaRespinLockPos = null;
                    m_myMission.runRowName.Clear();
                    m_ControlMgr.m_DBMgr.m_slotsDB.ExpandingRowListNext.Clear();
                }
                return;
            }

            // Ordinary spin: drop the pending rows, reapply lock state, then hide every highlight.
            m_ControlMgr.m_DBMgr.m_slotsDB.ExpandingRowListNext.Clear();
            OpenLongIcon();
            CloseAlljihuo();
        }
        if (EventId == EM_GAMEEVENT.MedusaGamePlay) {
			
        	// Delay in seconds before the bonus alert: 3 for goldAndSpecial, 2 for SpecialReward,
        	// 1 for any other style.
        	int waitTime = 1;
			switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle){
                case EM_RewardStyle.goldAndSpecial:
					waitTime = 3;
					break;
				case EM_RewardStyle.SpecialReward:
					waitTime = 2;
					break;
            }
            Invoke("HasMiniGame", waitTime);
        }
    }

    public void Openjihuo()
    {

        if (m_myMission.ExpandingRowArr != null)
        {
            return;
        }
        PlayjihuoStartEff();

        // The spin sound is stopped and the scene spin effect re-initialised before the highlights
        // appear.
        if (gameConsole.m_SpinSource != null) { gameConsole.m_SpinSource.Stop(); }
        gameConsole.m_SpinSource = null;
        gameConsole.InitScenceSpinEff();

        // Only positions without an entry in BigWildObjDic are highlighted; with locks {"1","3"}
        // and column 1 already holding a big wild, only jihuo[3] turns on.
        for (int i = 0; i < m_myMission.MedusaRespinLockPos.Length; i++)
        {
            if (!slotsRewardMgr.BigWildObjDic.ContainsKey(int.Parse(m_myMission.MedusaRespinLockPos[i])))
            {
                jihuo[int.Parse(m_myMission.MedusaRespinLockPos[i])].SetActive(true);
            }
        }
     }

    public void OpenLongIcon()
    {
        if (m_myMission.ExpandingRowArr != null)
        {
            // A copy is made, so clearing ExpandingRowListNext later leaves ExpandingRowArr
            // intact; DiamondPointEnd follows 3 seconds later.
            m_ControlMgr.m_DBMgr.m_slotsDB.ExpandingRowListNext = new List<string>(m_myMission.ExpandingRowArr);
 
            Invoke("WaitForLongIcon", 3);
        }

		// This branch and the next do the same work; row names are 1-based, so lock "2" creates a
		// big wild in column 2 and adds "Row_3".
		if (m_myMission.HasMedusaRespin && m_myMission.MedusaRespinLockPos != null)
		{
			for (int i = 0; i < m_myMission.MedusaRespinLockPos.Length; i++)
			{
				slotsRewardMgr.CreateLockBigWild(int.Parse(m_myMission.MedusaRespinLockPos[i]));
				string rowName = "Row_" + (int.Parse(m_myMission.MedusaRespinLockPos[i]) + 1).ToString();
				m_myMission.runRowName.Add(rowName);
			}
		}
        else if (m_myMission.ExpandingRowArr != null && m_myMission.MedusaRespinLockPos != null)
        {
            for (int i = 0; i < m_myMission.MedusaRespinLockPos.Length; i++)
            {
                slotsRewardMgr.CreateLockBigWild(int.Parse(m_myMission.MedusaRespinLockPos[i]));
                string rowName = "Row_" + (int.Parse(m_myMission.MedusaRespinLockPos[i]) + 1).ToString();
                m_myMission.runRowName.Add(rowName);
            }
        }
        else if (!m_myMission.HasMedusaRespin)
        {
            // With no respin, the end event goes out first and then all five columns are cleared.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.MedusaReSpinEnd);
            for (int i = 0; i < 5; i++)
            {
                slotsRewardMgr.DestoryLockBigWild(i);
            }
            
            m_myMission.MedusaRespinLockPos = null;
            m_myMission.runRowName.Clear();
        }
		
    }
    void WaitForLongIcon() {
     
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd);
    }

    void CloseAlljihuo()
    {
        for (int i = 0; i < jihuo.Length; i++)
        {
            jihuo[i].SetActive(false);
        }
    }

	void StartMedusaReSpinTitle(){
        PlayTitleStartEff();

        MedusaReSpinTitle.SetActive (true);
		Invoke ("EndMedusaReSpinTitle", 1.5f);
	}
	
	void EndMedusaReSpinTitle(){
		MedusaReSpinTitle.SetActive (false);
	}

    void HasMiniGame() {
        m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.MedusaRespinGameBonus, 0.2f);
    }
    /// <summary>
    /// A clip stays null when the resource pack lacks it; each lookup runs twice per clip.
    /// </summary>
    void initSoundEff() {
        string curGame = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(curGame,"RespinTitleAudio") != null)
        {
            RespinTitle = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(curGame, "RespinTitleAudio");
        }
        else
        {
            RespinTitle = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(curGame, "RespinjihuoAudio") != null)
        {
            Respinjihuo = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(curGame, "RespinjihuoAudio");
        }
        else
        {
            Respinjihuo = null;
        }
    }
    /// <summary>
    /// Plays only when the effect setting is non-zero, and stops the clip held in m_Source first so
    /// the title and activation sounds never overlap.
    /// </summary>
    void PlayTitleStartEff() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            StopDiamondStartEff();
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(RespinTitle,false);
        }
    }
    void PlayjihuoStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            StopDiamondStartEff();
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(Respinjihuo,false);
        }
    }
    void StopDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
    }
    
    /// <summary>
    /// Unregisters so that events are no longer delivered to a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
