/*
 * Shows a locked-feature message built from DB string 10248 and a level value from
 * F_CtrlsLevelInfo(8).
 */
using UnityEngine;

public class LockProp_pre : ViewBase, AlertHandler
{
    public UILabel MyLab;//描述
    #region Unity方法

    void Start()
    {
        safeUseDB();
        // The level is passed into the string's format placeholder.
        MyLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10248), m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsLevelInfo(8).ToString());   
        
    }

    void Update()
    {
    }
    #endregion 

    #region 窗口方法
    public void F_ShowAlert(string Parameter)
    {
        
    }

    public void F_ClosedAlert()
    {
        // Closing through the alert system reports Cancel, the same result as clicking close.
        OnClickClose();
    }
    #endregion 

    #region 点击事件处理
    private void OnClickClose()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }
    #endregion 
}
