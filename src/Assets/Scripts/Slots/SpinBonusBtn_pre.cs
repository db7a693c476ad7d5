/*
 * A pick box that sends its index to the bonus game on click until it is revealed. F_InitBox must
 * run before any click, since OnClick sends through the stored bonus transform; F_SetPicksNum
 * switches the style to PicksNum, hides the cover and shows the label, after which clicks do
 * nothing.
 */
using UnityEngine;

/// <summary>
/// 小游戏的选择框：F_InitBox放好，点击时把序号交给小游戏的ClickSpinBonusBtn，F_SetPicksNum翻开显示数值
/// </summary>
public class SpinBonusBtn_pre : MonoBehaviour
{
    public enum PicksGameStartType
    {
        PicksBox,
        PicksNum,
    }

    public PicksGameStartType m_BtnStyle = PicksGameStartType.PicksBox;

    /// <summary>
    /// 盖着的框和翻开后的数值
    /// </summary>
    public GameObject BoxObj;
    public UILabel NumLab;

    private int m_Index;
    private Transform m_Bonus;

    public void F_InitBox(int Index, Transform Bonus)
    {
        m_Index = Index;
        m_Bonus = Bonus;
    }

    /// <summary>
    /// 翻开显示数值
    /// </summary>
    public void F_SetPicksNum(string Num)
    {
        m_BtnStyle = PicksGameStartType.PicksNum;
        F_Disappare();
        NumLab.text = Num;
        NumLab.gameObject.SetActive(true);
    }

    /// <summary>
    /// 收起盖着的框
    /// </summary>
    public void F_Disappare()
    {
        BoxObj.SetActive(false);
    }

    void OnClick()
    {
        if (m_BtnStyle != PicksGameStartType.PicksNum)
        {
            m_Bonus.SendMessage("ClickSpinBonusBtn", m_Index);
        }
    }
}
