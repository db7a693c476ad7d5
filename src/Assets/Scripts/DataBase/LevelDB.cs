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

    /// <summary>
    /// 功能解锁的等级
    /// </summary>
    public int F_CtrlsLevelInfo(int CtrlId)
    {
        int level;
        return m_CtrlsLevel.TryGetValue(CtrlId, out level) ? level : 0;
    }
}
