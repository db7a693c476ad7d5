/*
 * Drives a three-row strip of RacePlayer_pre views and a participant count from RaceDB. By default
 * the rows show near-rank indices 0, 1 and 2. With V_IsOnlyShowSelf, all rows are first reset and
 * only the first row is filled, with the entry at the player's own rank index.
 * F_InitRacePlayerInfo2 and F_SelfRacePlayerInfo set m_IfNotEff to false on every row after
 * filling, so the self marker shows from the next fill on.
 */
using UnityEngine;

public class RaceStartRacePanel_pre : ViewBase
{
    public RacePlayer_pre PlayerInfo_1;
    public RacePlayer_pre PlayerInfo_2;
    public RacePlayer_pre PlayerInfo_3;

    public UILabel Lab_RaceNum;

    /// <summary>
    /// When true, SetInfo shows only the current player's entry in the first row.
    /// </summary>
    public bool V_IsOnlyShowSelf = false;
    //--------
    public void F_InitRacePlayerInfo()
    {
        this.safeUseDB();

        SetInfo();

    }

    public void F_InitRacePlayerInfo2()
    {
        this.safeUseDB();

        SetInfo();

        // Set after SetInfo, so this fill still hides SelfImg and later fills show it.
        PlayerInfo_1.m_IfNotEff = false;
        PlayerInfo_2.m_IfNotEff = false;
        PlayerInfo_3.m_IfNotEff = false;
    }

    void SetInfo()
    {
        // The count is formatted with group separators, e.g. 12345 becomes 12,345 under an English
        // culture.
        Lab_RaceNum.text = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceInfo.m_PopNum.ToString("n0");
        if (!V_IsOnlyShowSelf)
        {
            PlayerInfo_1.F_InitRacePlayer(0);
            PlayerInfo_2.F_InitRacePlayer(1);
            PlayerInfo_3.F_InitRacePlayer(2);
        }
        else
        {
            // Clears effects and self markers on all three rows before the first row is refilled.
            F_SelfRacePlayerInfoHide();
            PlayerInfo_1.F_InitRacePlayer(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex());
        }

    }

    public void F_SelfRacePlayerInfo()
    {
        PlayerInfo_1.F_InitRacePlayer(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex());
        PlayerInfo_1.m_IfNotEff = false;
        PlayerInfo_2.m_IfNotEff = false;
        PlayerInfo_3.m_IfNotEff = false;
    }

    public void F_SelfRacePlayerInfoHide()
    {
        PlayerInfo_1.F_HideEff();
        PlayerInfo_2.F_HideEff();
        PlayerInfo_3.F_HideEff();
    }
}
