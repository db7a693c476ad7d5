using System.Collections.Generic;

/// <summary>
/// 玩家等级数据
/// </summary>
public class LevelDB : DataBase
{
    /// <summary>
    /// 各功能解锁的等级，按功能id
    /// </summary>
    public Dictionary<int, int> m_CtrlsLevel = new Dictionary<int, int>();

    private string m_FBAccount = string.Empty;
    private long m_PlayerPoint;

    /// <summary>
    /// 玩家的FB账号
    /// </summary>
    public string V_FBAccount
    {
        get { return m_FBAccount; }
        set { m_FBAccount = value; }
    }

    /// <summary>
    /// 玩家当前的筹码
    /// </summary>
    public long V_GetNowPoint
    {
        get { return m_PlayerPoint; }
    }

    /// <summary>
    /// 服务器给出的筹码总数
    /// </summary>
    public void F_SetPlayerPoint(long Point)
    {
        m_PlayerPoint = Point;
    }

    /// <summary>
    /// 功能解锁的等级
    /// </summary>
    public int F_CtrlsLevelInfo(int CtrlId)
    {
        int level;
        return m_CtrlsLevel.TryGetValue(CtrlId, out level) ? level : 0;
    }
}
