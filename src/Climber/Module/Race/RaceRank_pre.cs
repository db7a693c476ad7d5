/*
 * Keeps a pool of RaceRankBox_pre rows under ListRoot, sized to RaceDB's V_GetReawardNum.
 * F_InitAllRank grows the pool by instantiating RankBoxPre, hides surplus rows without destroying
 * them, refreshes every visible row by index, and allows dragging only when more than
 * m_CanDragMaxNum rows show. CleanBox destroys the whole pool and clears RaceDB's
 * m_AllGetRewardInfo, so the next F_InitAllRank builds rows from zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaceRank_pre : ViewBase
{
    public UnityEngine.GameObject RankBoxPre;
    //---
    public UnityEngine.GameObject ListRoot;
    public UIDraggablePanel ListDrag;

    //-------
    private int m_NeedShowNum = 0;
    //---
    private int m_BoxHeght = -75;
    /// <summary>
    /// Row i is placed at y = 240 + i * -75, so row 0 sits at 240 and row 4 at -60.
    /// </summary>
    private int m_StartY = 240;

    private List<RaceRankBox_pre> m_RankList = new List<RaceRankBox_pre>();

    //---最多显示几个可以拖动
    private int m_CanDragMaxNum = 6;

    public void F_InitAllRank()
    {
        this.safeUseDB();

        m_NeedShowNum = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetReawardNum;

        CheckEnoughBox();
    }

    void CheckEnoughBox()
    {
        if (m_NeedShowNum > m_RankList.Count)
        {
            // Creation starts at the current count, so each new row's index and position follow
            // the existing rows.
            for (int i = m_RankList.Count; i < m_NeedShowNum; i++)
            {
                CreateBox(i);
            }
        }
        else
            if (m_NeedShowNum < m_RankList.Count)
            {
                for (int i = m_NeedShowNum; i < m_RankList.Count; i++)
                {
                    m_RankList[i].gameObject.SetActive(false);
                }
            }

        // Every visible row is refilled on each call, not just the new ones, so changed rank data
        // reaches rows created earlier.
        for (int i = 0; i < m_NeedShowNum; i++)
        {
            m_RankList[i].gameObject.SetActive(true);
            m_RankList[i].F_InitRankBox(i);
        }

        CheckCanDragItem();
    }

    void CreateBox(int index)
    {
        GameObject RankBoxNode = (GameObject)Instantiate(RankBoxPre);
        RankBoxNode.name = "RankBox_" + index;

        RankBoxNode.transform.parent = this.ListRoot.transform;//让子类继承父类
        // z of -1 keeps each row slightly in front of the list root.
        RankBoxNode.transform.localPosition = new Vector3(0, m_StartY + (index * m_BoxHeght), -1);
        RankBoxNode.transform.localScale = new Vector3(1, 1, 1);

        RaceRankBox_pre tempScript = RankBoxNode.GetComponentInChildren<RaceRankBox_pre>();

        if (tempScript != null)
        {
            m_RankList.Add(tempScript);
        }
        else
        {
            // A prefab without RaceRankBox_pre is discarded and nothing is added to the list.
            Destroy(RankBoxNode);
        }
    }

    void CheckCanDragItem()
    {
        // With 6 or fewer rows the list stays fixed; from 7 rows on it can be dragged.
        if (m_NeedShowNum > m_CanDragMaxNum)
        {
            ListDrag.enabled = true;
        }
        else
        {
            ListDrag.enabled = false;
        }
    }

    //-----
    public void CleanBox()
    {
        for (int i = 0; i < m_RankList.Count; i++)
        {
            // Each row is destroyed one second later, not within this frame.
            Destroy(m_RankList[i].gameObject,1);
        }
        // The list is emptied at once, while the row objects remain until their delayed
        // destruction.
        m_ControlMgr.m_DBMgr.m_RaceDB.m_AllGetRewardInfo.Clear();

        m_RankList.Clear();
    }

}
