/*
 * Shows three jackpot tiers (mini, major, grand) from the slots DB and animates their values
 * between results. InitJackPot fills every label straight from the DB. On slotsResultOk, StartMove
 * fetches fresh data and starts one TweenPosition per tier from the shown value to the new value.
 * While m_IfStartMove is set, Update copies each tween's x position into its value label, so the
 * tween acts as an animated number. OnEndMove writes the exact final values and stops that
 * copying. JackPotEnd refreshes the Go/All counts from the cached data, and slotsInfoChange turns
 * the grand min-bet marker on or off along with the shared V_IfJackPotMinBetStart flag.
 */
using System;
using UnityEngine;


public class JackPotBar_pre : ViewBase, EventHandler
{
    public UILabel MiniValue;
    public UILabel MiniGo;
    public UILabel MiniAll;
    public TweenPosition MiniMove;
    public UILabel MajorValue;
    public UILabel MajorGo;
    public UILabel MajorAll;
    public TweenPosition MajorMove;
    public UILabel GrandValue;
    public UILabel GrandGo;
    public UILabel GrandAll;
    public TweenPosition GrandMove;

    public UILabel GrandMinBetLab;
    public GameObject GrandMinBet;

    private MissionDB.MissionInfo m_myMission;
    /// <summary>
    /// The three data fields stay null until InitJackPot (under its conditions) or StartMove fills
    /// them; ChangeStatus and OnEndMove read them without fetching again.
    /// </summary>
    private SlotsMachineDB.JackPotData m_JackPotDataMini;
    private SlotsMachineDB.JackPotData m_JackPotDataMajor;
    private SlotsMachineDB.JackPotData m_JackPotDataGrand;
    /// <summary>
    /// True from StartMove until OnEndMove; while true, Update overwrites the value labels every
    /// frame.
    /// </summary>
    private bool m_IfStartMove;

    private void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.JackPotEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
    }


    private void Update()
    {
        // Example: a tween moving x from 100 to 150 shows "125.00" at its midpoint; "n2" keeps two
        // decimals to match the final text written by OnEndMove.
        if(m_IfStartMove)
        {
            MiniValue.text  = MiniMove.transform.localPosition.x.ToString("n2");
            MajorValue.text = MajorMove.transform.localPosition.x.ToString("n2");
            GrandValue.text = GrandMove.transform.localPosition.x.ToString("n2");
        } 
    }


    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            StartMove();
   
        }
        else if (EventId == EM_GAMEEVENT.JackPotEnd)
        {
            ChangeStatus();
        }
        else if (EventId == EM_GAMEEVENT.slotsInfoChange)
        {
            ChangeBetStatus();
        }
    }

    private void ChangeBetStatus()
    {
       
        // The comparison is strict, so a play cost equal to the minimum bet hides the marker. The
        // DB flag is kept in step with the marker's visibility.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost < m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotMinBet)
        {
            GrandMinBet.SetActive(true);
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfJackPotMinBetStart = true;
        }
        else
        {
            GrandMinBet.SetActive(false);
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfJackPotMinBetStart = false;
        }

    }

    private void ChangeStatus()
    {
        // Uses the data cached by the last StartMove or InitJackPot, so the counts match that
        // fetch rather than any later DB state.
        MiniGo.text = m_JackPotDataMini.JackPotGo.ToString();
        MiniAll.text = m_JackPotDataMini.JackPotAll.ToString();
        MajorGo.text = m_JackPotDataMajor.JackPotGo.ToString();
        MajorAll.text = m_JackPotDataMajor.JackPotAll.ToString();
        GrandGo.text = m_JackPotDataGrand.JackPotGo.ToString();
        GrandAll.text = m_JackPotDataGrand.JackPotAll.ToString();

    }

    private void OnEndMove()
    {
        m_IfStartMove = false;
        // The tween's float position can differ slightly from JackPotValue, so the exact target is
        // written once the movement ends.
        MiniValue.text = m_JackPotDataMini.JackPotValue.ToString("n2");
        MajorValue.text = m_JackPotDataMajor.JackPotValue.ToString("n2");
        GrandValue.text = m_JackPotDataGrand.JackPotValue.ToString("n2");
    }

    private void StartMove()
    {
        m_IfStartMove = true;
        // Tier indexes 1, 2 and 4 must match the ones used in InitJackPot, or the animation and
        // the initial display would show different jackpots.
        m_JackPotDataMini = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotDataByIndex(1);
        m_JackPotDataMajor = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotDataByIndex(2);
        m_JackPotDataGrand = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotDataByIndex(4);

        // Each tween is reset before its endpoints change, then enabled so that it plays toward
        // the new value.
        MiniMove.Reset();
        MajorMove.Reset();
        GrandMove.Reset();

        // The start point is parsed back from the label's "n2" text, so the animation continues
        // from the value currently on screen. float.Parse accepts group separators in the current
        // culture, so "1,234.50" reads as 1234.5.
        MiniMove.from.x = float.Parse(MiniValue.text);
        MiniMove.to.x = m_JackPotDataMini.JackPotValue;
        MajorMove.from.x = float.Parse(MajorValue.text);
        MajorMove.to.x = m_JackPotDataMajor.JackPotValue;
        GrandMove.from.x = float.Parse(GrandValue.text);
        GrandMove.to.x = m_JackPotDataGrand.JackPotValue;

        MiniMove.enabled = true;
        MajorMove.enabled = true;
        GrandMove.enabled = true;

    }

    /// <summary>
    /// Does nothing when there is no current mission. Labels are filled only for the "JackPotBar"
    /// bar name with exactly three jackpots.
    /// </summary>
    public void InitJackPot()
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        if (m_myMission != null)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.F_SetJackPotMission(m_myMission.JackPot);


            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotBarName == "JackPotBar")
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotCount() == 3)
                {

                    m_JackPotDataMini = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotDataByIndex(1);
                    MiniValue.text = m_JackPotDataMini.JackPotValue.ToString("n2");
                    MiniGo.text = m_JackPotDataMini.JackPotGo.ToString();
                    MiniAll.text = m_JackPotDataMini.JackPotAll.ToString();
                    m_JackPotDataMajor = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotDataByIndex(2);
                    MajorValue.text = m_JackPotDataMajor.JackPotValue.ToString("n2");
                    MajorGo.text = m_JackPotDataMajor.JackPotGo.ToString();
                    MajorAll.text = m_JackPotDataMajor.JackPotAll.ToString();
                    m_JackPotDataGrand = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetJackPotDataByIndex(4);
                    GrandValue.text = m_JackPotDataGrand.JackPotValue.ToString("n2");
                    GrandGo.text = m_JackPotDataGrand.JackPotGo.ToString();
                    GrandAll.text = m_JackPotDataGrand.JackPotAll.ToString();
                }
                // This path only turns the marker and flag on and sets the min-bet text; the
                // hiding case is handled only by ChangeBetStatus.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost < m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotMinBet)
                {
                    GrandMinBet.SetActive(true);
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_IfJackPotMinBetStart = true;
                    GrandMinBetLab.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotMinBet.ToString("n2");
                }
            }
        }
    }

}
