/*
 * Each overload runs the base version first, then sets the local position, or the label colour:
 * white when selected, mid grey otherwise.
 */
using UnityEngine;

/// <summary>
/// 多选小游戏的选择框：放到指定的位置；没选中的框翻开时数值变暗
/// </summary>
public class SpinBonusBtnNew_pre : SpinBonusBtn_pre
{
    public void F_InitBox(int Index, Transform Bonus, float PosX, float PosY, float PosZ)
    {
        F_InitBox(Index, Bonus);
        transform.localPosition = new Vector3(PosX, PosY, PosZ);
    }

    public void F_SetPicksNum(string Num, bool IfSelect)
    {
        F_SetPicksNum(Num);
        NumLab.color = IfSelect ? new Color(1f, 1f, 1f) : new Color(0.5f, 0.5f, 0.5f);
    }
}
