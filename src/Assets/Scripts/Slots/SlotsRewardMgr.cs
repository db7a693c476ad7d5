/*
 * Keeps at most one big-wild object per reel column, keyed by column number, among the other
 * reward effects under this panel. StartSpin hides every child except the stored wilds,
 * CreateLockBigWild adds one at the x of the column's first icon, and DestoryLockBigWild removes
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 中奖显示：场景中"RewardPanel"物体上，中奖的特效是它的子物体；锁定成大Wild的列按列号保存
/// </summary>
public class SlotsRewardMgr : MonoBehaviour
{
    /// <summary>
    /// 盖住一整列的大Wild
    /// </summary>
    public GameObject BigWildPre;
    public Dictionary<int, GameObject> BigWildObjDic = new Dictionary<int, GameObject>();

    /// <summary>
    /// 开始摇奖：收起上次的中奖显示，锁定的大Wild留着
    /// </summary>
    public void StartSpin()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            // A stored wild that had been hidden is switched back on; ContainsValue searches the
            // stored wilds once per child.
            child.SetActive(BigWildObjDic.ContainsValue(child));
        }
    }

    /// <summary>
    /// 在第Row列上锁定一个大Wild(已锁定的列不变)
    /// </summary>
    public void CreateLockBigWild(int Row)
    {
        // A column that already has a wild keeps it and gets no second object.
        if (BigWildObjDic.ContainsKey(Row))
        {
            return;
        }
        int first = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRowFirstIndex(Row);
        GameObject wild = (GameObject)Instantiate(BigWildPre);
        wild.transform.parent = transform;
        // Only x comes from the column's first icon; y and z are 0 in the panel's local space.
        wild.transform.localPosition = new Vector3(ViewBase.m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(first).x, 0f, 0f);
        BigWildObjDic.Add(Row, wild);
    }

    /// <summary>
    /// 去掉第Row列锁定的大Wild
    /// </summary>
    public void DestoryLockBigWild(int Row)
    {
        if (BigWildObjDic.ContainsKey(Row))
        {
            Destroy(BigWildObjDic[Row]);
            BigWildObjDic.Remove(Row);
        }
    }
}
