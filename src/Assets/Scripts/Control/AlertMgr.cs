using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 弹窗管理：从Resources的"Alert/类型名"加载弹窗，保存打开的弹窗，关闭时把返回值按名字回调
/// </summary>
public class AlertMgr : MonoBehaviour
{
    /// <summary>
    /// One open alert: its instance, where its return value goes, and the mask alpha used while it
    /// is the topmost.
    /// </summary>
    private class AlertInfo
    {
        public GameObject m_Alert;
        public GameObject m_CallbackObj;
        public string m_CallbackName;
        public float m_BackAlpha;
    }

    /// <summary>
    /// Stack of open alerts. The last entry is the topmost one, and it is the one F_SetAlertRetVal
    /// closes.
    /// </summary>
    private List<AlertInfo> m_AlertList = new List<AlertInfo>();

    /// <summary>
    /// 弹窗背后的遮罩，透明度为最上层弹窗的
    /// </summary>
    public UISprite m_AlertBack;

    void Awake()
    {
        // The mask is created once and reused. ShowBack hides it while no alert is open.
        m_AlertBack = new GameObject("AlertBack").AddComponent<UISprite>();
        m_AlertBack.transform.parent = transform;
        ShowBack();
    }

    private void ShowBack()
    {
        // The mask is visible only while at least one alert is open, and it takes the alpha of the
        // topmost alert.
        m_AlertBack.gameObject.SetActive(m_AlertList.Count > 0);
        if (m_AlertList.Count > 0)
        {
            m_AlertBack.alpha = m_AlertList[m_AlertList.Count - 1].m_BackAlpha;
        }
    }

    /// <summary>
    /// 打开的弹窗数量
    /// </summary>
    public int V_AlertNum
    {
        get { return m_AlertList.Count; }
    }

    public void F_ShowAlert(EM_AlertStyle Style, string Parameter, GameObject CallbackObj = null, string CallbackName = "", bool IfShowBack = true)
    {
        // The prefab is loaded from "Alert/" plus the enum name, and it must carry an AlertHandler
        // component.
        GameObject alert = Instantiate(Resources.Load("Alert/" + Style)) as GameObject;
        alert.transform.parent = transform;
        AlertInfo info = new AlertInfo();
        info.m_Alert = alert;
        info.m_CallbackObj = CallbackObj;
        info.m_CallbackName = CallbackName;
        // With IfShowBack false, the mask stays active but is fully transparent (alpha 0).
        info.m_BackAlpha = IfShowBack ? 0.5f : 0f;
        // The alert is pushed and the mask refreshed before the handler's F_ShowAlert runs, so
        // V_AlertNum already counts it.
        m_AlertList.Add(info);
        ShowBack();
        alert.GetComponent<AlertHandler>().F_ShowAlert(Parameter);
    }

    public void F_WaitForShowAlert(EM_AlertStyle Style, float WaitTime, string Parameter = "", GameObject CallbackObj = null, string CallbackName = "")
    {
        StartCoroutine(WaitForShowAlert(Style, WaitTime, Parameter, CallbackObj, CallbackName));
    }

    private IEnumerator WaitForShowAlert(EM_AlertStyle Style, float WaitTime, string Parameter, GameObject CallbackObj, string CallbackName)
    {
        // Delayed alerts always use the default mask alpha of 0.5.
        yield return new WaitForSeconds(WaitTime);
        F_ShowAlert(Style, Parameter, CallbackObj, CallbackName);
    }

    /// <summary>
    /// 关闭最上层的弹窗，把返回值发给打开时指定的回调
    /// </summary>
    public void F_SetAlertRetVal(EM_AlertRetVal RetVal, string Parameter1 = "", string Parameter2 = "")
    {
        if (m_AlertList.Count == 0)
        {
            return;
        }
        AlertInfo info = m_AlertList[m_AlertList.Count - 1];
        // The alert is popped and the mask updated before the callback runs, so a callback that
        // opens a new alert pushes onto the right stack top.
        m_AlertList.RemoveAt(m_AlertList.Count - 1);
        Destroy(info.m_Alert);
        ShowBack();
        if (info.m_CallbackObj != null && !string.IsNullOrEmpty(info.m_CallbackName))
        {
            // RetVal is passed as the single argument, so the receiving method's name must match
            // m_CallbackName.
            info.m_CallbackObj.SendMessage(info.m_CallbackName, RetVal);
        }
    }

    /// <summary>
    /// 设置最上层弹窗背后遮罩的透明度
    /// </summary>
    public void F_SetAlertBackAlpha(float Alpha)
    {
        if (m_AlertList.Count > 0)
        {
            m_AlertList[m_AlertList.Count - 1].m_BackAlpha = Alpha;
            ShowBack();
        }
    }
}
