/*
 * Shows the win with group separators ("n0" follows the current culture), and on close sends
 * ResultInfoShowEnd to itself and its parents.
 */
using UnityEngine;

/// <summary>
/// 小游戏的结束面板：显示赢得的总数，关闭时通知小游戏结束(ResultInfoShowEnd)
/// </summary>
public class SpinBonueEnd_pre : MonoBehaviour
{
    public UILabel WinLab;

    public void F_Init(long WinNum)
    {
        WinLab.text = WinNum.ToString("n0");
    }

    void OnClickClose()
    {
        SendMessageUpwards("ResultInfoShowEnd");
    }
}
