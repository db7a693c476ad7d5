/*
 * Rebuilds the reward list: destroys the previous rows, then creates one RaceRewardBox_pre per
 * rewarded rank, passing 240 - 75 * i, and gives each its index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 比赛"更多"的奖励页：每个得奖名次一行(RaceRewardBox_pre)
/// </summary>
public class RaceReward_pre : ViewBase
{
    public GameObject ItemPre;
    public Transform ListRoot;

    private List<RaceRewardBox_pre> m_List = new List<RaceRewardBox_pre>();

    public void F_InitAllReward()
    {
        safeUseDB();
        foreach (RaceRewardBox_pre item in m_List)
        {
            Destroy(item.gameObject);
        }
        m_List.Clear();
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_RaceDB.V_GetReawardNum; i++)
        {
            m_List.Add(CreateListItem<RaceRewardBox_pre>(ItemPre, ListRoot, "Reward_" + i, 240 - 75 * i));
            m_List[i].F_InitRankBox(i);
        }
    }
}
