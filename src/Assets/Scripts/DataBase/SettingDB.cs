/// <summary>
/// 设置数据
/// </summary>
public class SettingDB : DataBase
{
    private int m_Effect = 1;

    /// <summary>
    /// 音效开关：0关闭
    /// </summary>
    public int V_Effect
    {
        get { return m_Effect; }
        set { m_Effect = value; }
    }
}
