/*
 * Checks the shared alert frame: alerts opened through the alert manager with text and an optional
 * close callback, closed by button or by EscCloseAlert, and the placement and text of the loading
 * and lock pop-ups. AlertReceiver records the value passed back on close.
 */
using UnityEngine;
using Xunit;

public class AlertReceiver : MonoBehaviour
{
    /// <summary>
    /// Stays null until a close is reported.
    /// </summary>
    public EM_AlertRetVal? m_Ret;

    void OnAlertClosed(EM_AlertRetVal ret)
    {
        m_Ret = ret;
    }
}

public class FrameTests : GameTest
{
    [Fact]
    public void MessageBoxShowsTitleAndMessageAndCloseReturnsCancelToTheCallback()
    {
        PutAlert<MessageBox_pre>(EM_AlertStyle.MessageBox);
        AlertReceiver receiver = new GameObject("Receiver").AddComponent<AlertReceiver>();

        // The text splits at "^" into title and message, and the receiver with the method name
        // forms the close callback.
        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MessageBox, "Title^Message", receiver.gameObject, "OnAlertClosed");
        EngineHost.Step();
        MessageBox_pre box = OpenAlert<MessageBox_pre>();
        Assert.Equal("Title", box.TitleLab.text);
        Assert.Equal("Message", box.InfoLab.text);

        // Close reports Cancel and removes the alert after a frame.
        box.SendMessage("OnClickClose");
        EngineHost.Step();
        Assert.Equal(0, m_Ctrl.m_AlertMgr.V_AlertNum);
        Assert.Equal(EM_AlertRetVal.Cancel, receiver.m_Ret);
        Assert.Null(OpenAlert<MessageBox_pre>());
    }

    [Fact]
    public void EscCloseAlertClosesTheMessageBoxAndAClosedBoxHearsNoMore()
    {
        PutAlert<MessageBox_pre>(EM_AlertStyle.MessageBox);
        PutAlert<LockProp_pre>(EM_AlertStyle.LockProp);
        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MessageBox, "Title^Message");
        EngineHost.Step();

        // EscCloseAlert closes the message box, while the lock pop-up ignores it and stays open.
        m_Ctrl.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert);
        Assert.Equal(0, m_Ctrl.m_AlertMgr.V_AlertNum);

        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.LockProp, string.Empty);
        EngineHost.Step();
        m_Ctrl.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert);
        Assert.Equal(1, m_Ctrl.m_AlertMgr.V_AlertNum);
    }

    [Fact]
    public void LoadingAnimTurnsOnZByItsSpeedEachSecond()
    {
        PutAlert<LoadingAnim_pre>(EM_AlertStyle.LoadingAnim);
        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.LoadingAnim, string.Empty);
        EngineHost.Run(1f);
        LoadingAnim_pre anim = OpenAlert<LoadingAnim_pre>();
        // After one second the z rotation matches m_PlaySpeed to two decimals, which makes the
        // speed degrees per second.
        Assert.Equal(anim.m_PlaySpeed, anim.transform.localEulerAngles.z, 2);
    }

    [Fact]
    public void LoadingResBagSitsInFrontAtZMinus301()
    {
        PutAlert<LoadingResBag_pre>(EM_AlertStyle.LoadingResBag);
        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.LoadingResBag, string.Empty);
        EngineHost.Step();
        Assert.Equal(-301f, OpenAlert<LoadingResBag_pre>().transform.localPosition.z);
    }

    [Fact]
    public void LockPropNamesTheLevelAtWhichControl8Unlocks()
    {
        PutAlert<LockProp_pre>(EM_AlertStyle.LockProp);
        // Level 12 set for control index 8 is expected in the lock message.
        m_Ctrl.m_DBMgr.m_LvDB.m_CtrlsLevel[8] = 12;
        m_Ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.LockProp, string.Empty);
        EngineHost.Step();
        Assert.Equal("This feature unlocks at level 12.", OpenAlert<LockProp_pre>().MyLab.text);
    }
}
