/*
 * Base class for view scripts. All views share one static ControlMgr, which is looked up by name
 * if it is not set yet. It also provides helpers for event registration and for spawning list
 * rows, and defines the EventHandler and AlertHandler callback interfaces.
 */
using UnityEngine;

/// <summary>
/// 所有界面脚本的基类：取得控制中心，向事件管理注册
/// </summary>
public class ViewBase : MonoBehaviour
{
    public static ControlMgr m_ControlMgr;

    /// <summary>
    /// 控制中心还没有取到时，从场景中的"ControlMgr"取得
    /// </summary>
    protected void safeUseDB()
    {
        if (m_ControlMgr == null)
        {
            // This needs a scene object named exactly "ControlMgr" that carries that component.
            m_ControlMgr = GameObject.Find("ControlMgr").GetComponent<ControlMgr>();
        }
    }

    protected void RegisterEventHandle(EM_GAMEEVENT EventId, EventHandler Handler)
    {
        safeUseDB();
        m_ControlMgr.m_EventMgr.F_RegisterEvent(EventId, Handler);
    }

    protected void UnregisterObjEvent(EventHandler Handler)
    {
        safeUseDB();
        m_ControlMgr.m_EventMgr.F_UnregisterObjEvent(Handler);
    }

    public virtual void OnClickDoSomeThings()
    {
    }

    /// <summary>
    /// 列表的一行：在Root下生成Prefab，放在纵坐标Y处，返回其上的T
    /// </summary>
    protected T CreateListItem<T>(GameObject Prefab, Transform Root, string Name, float Y) where T : Component
    {
        GameObject item = (GameObject)Instantiate(Prefab);
        item.name = Name;
        // Setting the parent keeps the world transform, so local position and scale are set
        // afterwards to place the row in Root's space.
        item.transform.parent = Root;
        item.transform.localPosition = new Vector3(0, Y, -1);
        item.transform.localScale = Vector3.one;
        return item.GetComponent<T>();
    }
}

public interface EventHandler
{
    void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2);
}

public interface AlertHandler
{
    void F_ShowAlert(string Parameter);
}
