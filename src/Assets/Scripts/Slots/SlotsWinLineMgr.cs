/*
 * Hides every win-line object when a spin starts and shows the lines listed in the machine data
 * once the jumping wilds land.
 */
using UnityEngine;

/// <summary>
/// 中奖线：场景中"LinePanel"物体上，每条线一个物体(Lines[线号-1])
/// </summary>
public class SlotsWinLineMgr : MonoBehaviour
{
    public GameObject[] Lines = new GameObject[0];

    /// <summary>
    /// 开始摇奖：收起所有的线
    /// </summary>
    public void StartSpin()
    {
        foreach (GameObject line in Lines)
        {
            line.SetActive(false);
        }
    }

    /// <summary>
    /// 跳跃的Wild都落下后：显示这次结果的中奖线
    /// </summary>
    public void JumpWildOK()
    {
        SlotsMachineDB slotsDB = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB;
        // Line ids are read by index until -1 marks the end; ids start at 1, so id 3 shows
        // Lines[2].
        for (int i = 0; slotsDB.F_GetLineIdByIndex(i) != -1; i++)
        {
            Lines[slotsDB.F_GetLineIdByIndex(i) - 1].SetActive(true);
        }
    }
}
