/// <summary>
/// 数据类的基类
/// </summary>
public class DataBase
{
    protected ControlMgr m_ControlMgr
    {
        // The static field is read on every access, so a data object built before ControlMgr.Awake
        // still sees the manager once it is set.
        get { return ViewBase.m_ControlMgr; }
    }

    public virtual void F_InitData()
    {
    }

    protected virtual void CheckAllDataReal()
    {
    }

    public virtual void F_GetGameDataFromServer()
    {
    }

    public virtual void F_ReSetData()
    {
    }
}
