/*
 * Rebuilds the previous race's result list: old rows are destroyed, then one row per rank reward
 * slot is created and told its rank index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 比赛"更多"的历史页：上一场比赛的结果，每名次一行(EndRankInfo_pre)
/// </summary>
public class RaceHistory_pre : ViewBase
{
    public GameObject ItemPre;
    public Transform ListRoot;

    private List<EndRankInfo_pre> m_List = new List<EndRankInfo_pre>();

    public void F_InitAllHistory()
    {
        safeUseDB();
        CleamAllHistoryObj();
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_RaceDB.V_RankRewardNum; i++)
        {
            // The last argument is 240 - 75 * i: 240, 165, 90, 15 for the first four rows.
            m_List.Add(CreateListItem<EndRankInfo_pre>(ItemPre, ListRoot, "History_" + i, 240 - 75 * i));
            m_List[i].F_InitRankBox(i);
        }
    }

    public void CleamAllHistoryObj()
    {
        foreach (EndRankInfo_pre item in m_List)
        {
            Destroy(item.gameObject);
        }
        // Must be empty before the loop, since each new row is read back as m_List[i].
        m_List.Clear();
    }
}
