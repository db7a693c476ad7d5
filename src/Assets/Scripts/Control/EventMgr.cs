/*
 * Keeps a list of handlers for each event id. SendEvent calls that list in registration order and
 * passes up to two string parameters.
 */
using System.Collections.Generic;

/// <summary>
/// 事件管理：按事件id保存注册的处理者，发送事件时逐个通知
/// </summary>
public class EventMgr
{
    private Dictionary<EM_GAMEEVENT, List<EventHandler>> m_HandlerDic = new Dictionary<EM_GAMEEVENT, List<EventHandler>>();

    public void F_RegisterEvent(EM_GAMEEVENT EventId, EventHandler Handler)
    {
        if (!m_HandlerDic.ContainsKey(EventId))
        {
            m_HandlerDic.Add(EventId, new List<EventHandler>());
        }
        // A handler registered twice for one id is called twice on each send.
        m_HandlerDic[EventId].Add(Handler);
    }

    public void F_UnregisterObjEvent(EventHandler Handler)
    {
        foreach (List<EventHandler> handlers in m_HandlerDic.Values)
        {
            // List.Remove drops only the first match, so a handler registered twice stays in the
            // list once after one call.
            handlers.Remove(Handler);
        }
    }

    public void SendEvent(EM_GAMEEVENT EventId, string Parameter1 = null, string Parameter2 = null)
    {
        if (!m_HandlerDic.ContainsKey(EventId))
        {
            return;
        }
        // The loop runs over a copy, so handlers may register or unregister during dispatch
        // without breaking it.
        foreach (EventHandler handler in m_HandlerDic[EventId].ToArray())
        {
            handler.HandleEventMsg(EventId, Parameter1, Parameter2);
        }
    }
}
