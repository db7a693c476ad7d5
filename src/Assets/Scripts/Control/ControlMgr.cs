/*
 * Builds every manager on Awake and publishes itself through the static ViewBase.m_ControlMgr. It
 * also subscribes the level data to coin events.
 */
using UnityEngine;

/// <summary>
/// 控制中心：场景中"ControlMgr"物体上的脚本，启动时创建各个管理器
/// </summary>
public class ControlMgr : MonoBehaviour
{
    public DBMgr m_DBMgr;
    public EventMgr m_EventMgr;
    public AlertMgr m_AlertMgr;
    public ResHelper m_ResHelper;
    public WebHelper m_WebHelper;
    public AtlasMgr m_AtlasMgr;
    public SoundMgr m_SoundMgr;
    public PhoneHelper m_PhoneHelper;
    public FaceBookHelper m_FbHelper;

    void Awake()
    {
        // This is set before anything else so that data and view code can reach the managers
        // through the static field.
        ViewBase.m_ControlMgr = this;
        m_EventMgr = new EventMgr();
        m_DBMgr = new DBMgr();
        m_AlertMgr = gameObject.AddComponent<AlertMgr>();
        m_ResHelper = new ResHelper();
        m_WebHelper = new WebHelper();
        m_AtlasMgr = new AtlasMgr();
        m_SoundMgr = new SoundMgr();
        m_PhoneHelper = new PhoneHelper();
        m_FbHelper = new FaceBookHelper();
        // The level data receives both coin events, so a SendEvent on either id reaches it.
        m_EventMgr.F_RegisterEvent(EM_GAMEEVENT.AddCoin, m_DBMgr.m_LvDB);
        m_EventMgr.F_RegisterEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_DBMgr.m_LvDB);
    }
}
