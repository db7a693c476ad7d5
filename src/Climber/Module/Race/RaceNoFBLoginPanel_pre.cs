/*
 * Shows a running race's reward pool and countdown bar next to a Facebook login button.
 * InitRaceBegin takes the race info from RaceDB and starts the count. Once a second, Update then
 * lowers m_endLenth, redraws the bar and RankInfo, and every m_IntervalRank seconds asks RaceDB to
 * fetch race info again. When fewer than one unit remain, it flags the race as just ended in
 * RaceDB, plays the end tween, clears the rank boxes, marks the race closed and sends
 * RaceOpenValue.
 */
using UnityEngine;
using System;

public class RaceNoFBLoginPanel_pre : ViewBase
{
    //------------
    public TweenPosition MoveEndRace;

    //-----
    public UISlider GameEndProg;
    public UISprite ProgBackImg;
    public UILabel GameEndTime;
    public UILabel GameRewardPool;
    //---
    //-----------  
    public AudioClip RaceStopAudio;
    //--------
    RaceDB.RaceInfo m_raceInfo;
    bool m_IsRaceBegin = false;
    //----
    float m_Refresh = 0.0f;
    int m_RefreshRank = 0;
    /// <summary>
    /// Counted in one-second ticks, so 20 means a RaceDB refresh about every 20 seconds.
    /// </summary>
    int m_IntervalRank = 20;
    //---
    private string m_GreenBack = "RaceTimeFont";
    private string m_YellowBack = "RaceTimeYello";
    private string m_RedBack = "RaceTimeRed";
    //-------------
    public RaceRank_pre RankInfo;

    //----
    void Update()
    {
        //RaceStart=======
        if (m_IsRaceBegin)
        {
            //---
            m_Refresh += Time.deltaTime;

            if (m_Refresh >= 1)
            {
                // Subtracting 1 instead of zeroing keeps the leftover fraction: a 1.3 s frame
                // leaves 0.3 toward the next tick. At most one tick runs per frame.
                m_Refresh--;
                m_RefreshRank++;

                // Decrements the object InitRaceBegin got from V_GetRaceInfo, one unit per tick.
                m_raceInfo.m_endLenth--;

                ShowRaceInfo();

                RankInfo.F_InitAllRank();

                if (m_RefreshRank >= m_IntervalRank)
                {
                    m_RefreshRank = 0;
                    m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRaceInfo();
                }

                // The end sequence runs once, because m_IsRaceBegin is cleared first and the next
                // frames take the other branch.
                if (m_raceInfo.m_endLenth < 1)
                {
                    m_IsRaceBegin = false;
                    m_ControlMgr.m_DBMgr.m_RaceDB.V_JustEndRace = true;

                    RaceEndMove();

                    RankInfo.CleanBox();

                    m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace = false;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue);

                }


            }
        }
        else
        {
            //定时刷新---没气球
            m_Refresh += Time.deltaTime;

            if (m_Refresh >= 1)
            {
                m_Refresh--;
                m_RefreshRank++;

                // Outside a race the counter only wraps; no refresh is requested from this branch.
                if (m_RefreshRank >= m_IntervalRank)
                {
                    m_RefreshRank = 0;
                }
            }

        }
    }

    //----------
    void RaceEndMove()
    {
        // Reset comes first so the end tween replays from its start even after an earlier run.
        MoveEndRace.Reset();
        MoveEndRace.Play(true);
    }

    void JackPotMoveEnd()
    {
        // Plays the end tween backward, returning it to where it started.
        MoveEndRace.Play(false);
    }

    //----------------------------------------------------
    public void InitRaceBegin()
    {
        this.safeUseDB();

        m_raceInfo = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceInfo;

        // A null race info leaves the panel idle: no countdown and no end sequence.
        if (m_raceInfo != null)
        {
            ShowRaceInfo();
            m_IsRaceBegin = true;
        }
        else
        {
            m_IsRaceBegin = false;
        }
    }

    void OnClickFBLogin()
    {
        m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
    }

    //-------------------
    void ShowRaceInfo()
    {
        GameRewardPool.text = m_raceInfo.m_poolNum;

        ShowRaceProg();
    }

    void ShowRaceProg()
    {

        // Example: m_raceLenth 600 and m_endLenth 120 give 1 - 0.2 = 0.8, which selects the yellow
        // background. Up to 0.7 is green, and above 0.9 is red.
        float progress = 1.0f - (float)m_raceInfo.m_endLenth / (float)m_raceInfo.m_raceLenth;


        GameEndProg.sliderValue = progress;

        if (progress <= 0.7f)
        {
            ProgBackImg.spriteName = m_GreenBack;
        }
        else if (progress > 0.7 && progress <= 0.9f)
        {
            ProgBackImg.spriteName = m_YellowBack;
        }
        else
        {
            ProgBackImg.spriteName = m_RedBack;
        }

        //防止负数出现
        if (m_raceInfo.m_endLenth > 10)
        {
            // Above 10 the remaining units are shown as h:mm:ss, e.g. 125 becomes 00:02:05.
            TimeSpan t = new TimeSpan(0, 0, m_raceInfo.m_endLenth);
            GameEndTime.text = t.ToString();
        }
        else
        {
            // At 10 or below the bare number is shown, and RaceStopAudio is played again on every
            // tick.
            GameEndTime.text = m_raceInfo.m_endLenth.ToString();
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(RaceStopAudio);
        }
    }

}
