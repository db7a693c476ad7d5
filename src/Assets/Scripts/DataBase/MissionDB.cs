using System.Collections.Generic;

/// <summary>
/// 机器(关卡)配置
/// </summary>
public class MissionDB
{
    /// <summary>
    /// 一台机器的配置，由服务器下发
    /// </summary>
    public class MissionInfo
    {
        public int Id;
        public string name = string.Empty;
        public EM_MiniGameType GameType;
        public List<string> SlotsType = new List<string>();
        public string JackPot = string.Empty;
    }
}
