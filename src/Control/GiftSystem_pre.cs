using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 礼物包界面：每个礼物一行(FriendInfo_pre)，领取、同意或拒绝时向服务器要奖励
/// </summary>
public class GiftSystem_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject ItemPre;
    public Transform ListRoot;

    private List<FriendInfo_pre> m_List = new List<FriendInfo_pre>();

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.BagInfoOk, this);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        m_ControlMgr.m_DBMgr.m_BagDB.F_GetBagInfo();
    }

    public void F_ShowAlert(string Parameter)
    {
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.BagInfoOk)
        {
            ShowBagList();
        }
        else
        {
            OnClickClose();
        }
    }

    private void ShowBagList()
    {
        foreach (FriendInfo_pre item in m_List)
        {
            Destroy(item.gameObject);
        }
        m_List.Clear();
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_BagDB.V_BagNum; i++)
        {
            m_List.Add(CreateListItem<FriendInfo_pre>(ItemPre, ListRoot, "Bag_" + i, 150 - 100 * i));
            m_List[i].F_initBagInfo(i, gameObject);
            m_List[i].F_StartGetIcon();
        }
    }

    /// <summary>
    /// 一行的按钮：Choice 0领取或同意，1拒绝；等待服务器时各行不能再按
    /// </summary>
    public void GetBouns(int Id, int Choice)
    {
        foreach (FriendInfo_pre item in m_List)
        {
            item.F_SetOffBagInfo();
        }
        m_ControlMgr.m_DBMgr.m_BagDB.F_GetBagBonus(Id, Choice);
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FriendInfo", true);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }
}
