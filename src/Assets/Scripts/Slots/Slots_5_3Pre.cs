/*
 * Sets every direct child active; deeper objects keep their own active flags.
 */
using UnityEngine;

/// <summary>
/// 5列3行的转轴：每列是一个子物体
/// </summary>
public class Slots_5_3Pre : MonoBehaviour
{
    /// <summary>
    /// 显示所有列的图标
    /// </summary>
    public void ShowAllRowIcon()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }
}
