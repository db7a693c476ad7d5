/*
 * Builds the inbox list window. On Start it creates one mail row for each new message counted in
 * the settings DB and stacks the rows downward from a start height. It then turns on dragging only
 * when the rows' total height is larger than the area that can show them. Closing, by the Esc
 * event or by the alert system, unregisters the event handler and reports forgo to the alert
 * manager.
 */
using System.Collections.Generic;
using UnityEngine;

//*********************************************
//作用:    邮箱列表界面
//时间:    2012.5.24
//*********************************************
public class InBoxInfo_pre : ViewBase, AlertHandler, EventHandler
{
    #region 界面控件
    public GameObject InfoPre;//预制件
    public Transform ListRoot;//ListRoot节点
    public UIDraggablePanel RootDraggable;//可拖动的UI
    #endregion
    #region 定义变量
    /// <summary>
    /// Y position of the next row. ShowInfoList lowers it by each row's height, so it always points
    /// just below the last row created.
    /// </summary>
    private float m_StartY = 150;//起始位置
    /// <summary>
    /// Visible list height. If the rows add up to more than this, CheckNeedDrag enables
    /// RootDraggable.
    /// </summary>
    private float m_CanDragY = 450;//能随便拖动的高度
    private List<InBoxListBox_pre> m_infoList = new List<InBoxListBox_pre>();//一个存储所有信件信息的脚本
    #endregion

    #region Unity方法
    private void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        ShowInfoList();
        CheckNeedDrag();
    }

    #endregion 
    #region Event事件
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }
    #endregion
    #region 窗体方法
    public void F_ShowAlert(string Parameter)
    {
    }
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }
    #endregion 
    #region 生成信件信息的方法
    private void ShowInfoList()
    {
        //通过dbmgr里存储游戏当前离线信息的个数来判断要创建多少的信息项
        int nMaxNum = m_ControlMgr.m_DBMgr.m_SettingDB.V_NewInfoNum;
        for (int i = 0; i < nMaxNum; i++)
        {
            CreateInfo(i);
            // Example: three rows of height 100 are placed at y 150, 50 and -50.
            m_StartY -= m_infoList[i].V_BoxH;//下一个的y值
        }
    }
    
    #endregion 
    #region 根据index生成界面
    private void CreateInfo(int index)
    {
        GameObject sort = (GameObject)GameObject.Instantiate(InfoPre);
        sort.name = "new_" + index;
        sort.transform.parent = ListRoot;
        sort.transform.localPosition = new Vector3(0, m_StartY, -1);
        sort.transform.localScale = new Vector3(1, 1, 1);
        InBoxListBox_pre sortScr = sort.GetComponent<InBoxListBox_pre>();
        if (sortScr != null)
        {
            sortScr.F_InitInfo(index);
            m_infoList.Add(sortScr);
        }
    }
    #endregion
   
    #region 检查，是否需要添加对UI的拖动
    /// <summary>
    /// Sums each row's BoxSize height. Example: three rows of 100 give 300, which is not above 450,
    /// so the panel stays fixed.
    /// </summary>
    private void CheckNeedDrag()
    {
        float nNowHight = 0;
        for (int i = 0; i < m_infoList.Count; i++)
        {
            nNowHight += m_infoList[i].BoxSize.size.y;
        }
        if (nNowHight > m_CanDragY)
        {
            RootDraggable.enabled = true;
        }
        else
        {
            RootDraggable.enabled = false;
        }

    }
    #endregion
    /// <summary>
    /// Unregisters before reporting forgo, so no later Esc event calls close a second time.
    /// </summary>
    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
    private void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
