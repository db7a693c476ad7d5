/*
 * Shows a title-and-message alert and returns Cancel to the alert manager when closed, either
 * directly or by the EscCloseAlert event.
 */
using UnityEngine;

public class MessageBox_pre : ViewBase,AlertHandler, EventHandler
{
    //标题文本
    public UILabel TitleLab;
    //信息文本
    public UILabel InfoLab;

    private string m_titleStr = string.Empty;
    //参数标题
    private string m_InfoStr = string.Empty;
    //参数消息内容

    // Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        TitleLab.text = m_titleStr;
        InfoLab.text = m_InfoStr;

    }
	
	// Update is called once per frame
	void Update () {
	
	}



    public void F_ShowAlert(string Parameter)
    {
        string[] ParameterArray;
        // Parameter is "title^info"; with no '^' the second index does not exist and this throws.
        // Start copies both strings into the labels, so this must run before Start.
        ParameterArray = Parameter.Split('^');
        m_titleStr = ParameterArray[0];
        m_InfoStr = ParameterArray[1];

    }
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }
    private void SplitPar(string title,string info)
    {
    }

    //关闭界面
    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel,string.Empty, string.Empty);
    }
}
