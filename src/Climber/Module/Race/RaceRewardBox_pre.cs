/*
 * Shows one reward-table row, the reward and rank text of RaceDB's full rank entry at the given
 * index. The row is left unchanged when that entry is null.
 */
using UnityEngine;

public class RaceRewardBox_pre : ViewBase
{   
    public UILabel rewardNum;
    //-
    public UILabel RankNum;
    
    private RaceDB.RankInfo m_Rank;

    
    public void F_InitRankBox(int index)
    {
        this.safeUseDB();

        m_Rank = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(index);

        if (m_Rank != null)
        {
            SetRankInfo();
        }

    }

    void SetRankInfo()
    {
        //---名次---
        rewardNum.text = m_Rank.reward;

        RankNum.text = m_Rank.rank;
    }

}
