using UnityEngine;

/// <summary>
/// 邮箱列表的一行：一条新信息，行高为其碰撞框的高
/// </summary>
public class InBoxListBox_pre : ViewBase
{
    public UILabel InfoLab;
    public BoxCollider BoxSize;

    public float V_BoxH
    {
        // The row height comes from the collider's y size, so the collider must be resized along
        // with the row.
        get { return BoxSize.size.y; }
    }

    public void F_InitInfo(int Index)
    {
        safeUseDB();
        // Index must be within m_NewInfoList.
        InfoLab.text = m_ControlMgr.m_DBMgr.m_SettingDB.m_NewInfoList[Index];
    }
}
