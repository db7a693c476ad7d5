/// <summary>
/// 比赛数据
/// </summary>
public class RaceDB : DataBase
{
    private bool m_IsOpenRace;

    /// <summary>
    /// 比赛是否开启
    /// </summary>
    public bool V_IsOpenRace
    {
        get { return m_IsOpenRace; }
        set { m_IsOpenRace = value; }
    }
}
