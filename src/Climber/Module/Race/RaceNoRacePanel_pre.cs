/*
 * Picks one of two child panels from LvDB's Facebook login flag and offers a login button.
 * CheckRaceShowInfo runs only in Start, so the choice is not revisited after a later login unless
 * Start runs again. Update keeps a one-second counter that wraps every m_IntervalRank seconds
 * without triggering anything.
 */
using UnityEngine;

public class RaceNoRacePanel_pre : ViewBase
{
    //------------
    public UnityEngine.GameObject IsLoginPanel;//login
    public UnityEngine.GameObject NotLoginPanel;//noLogin
    //---
    float m_Refresh = 0.0f;
    int m_RefreshRank = 0;
    int m_IntervalRank = 15;
    // Use this for initialization
    void Start()
    {
        this.safeUseDB();
        //=检查是否FB登陆了
        CheckRaceShowInfo();
        //--------

    }

    //---
    void Update()
    {
        //定时刷新---没气球
        m_Refresh += Time.deltaTime;

        if (m_Refresh >= 1)
        {
            m_Refresh--;
            m_RefreshRank++;

            if (m_RefreshRank >= m_IntervalRank)
            {
                m_RefreshRank = 0;
            }
        }
    }

    //--------
    void CheckRaceShowInfo()
    {
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            IsLoginPanel.SetActive(true);
            NotLoginPanel.SetActive(false);
        }
        else
        {
            IsLoginPanel.SetActive(false);
            NotLoginPanel.SetActive(true);
        }
    }

    //---------------------
    void OnClickFBLogin()
    {
        // No callback is passed, so nothing on this panel reacts to the login result.
        m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
    }
    //---
}
