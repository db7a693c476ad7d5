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
}
