using System.Collections;
using System.Collections.Generic;
using System.Xml;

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

    /// <summary>
    /// 进行中的比赛
    /// </summary>
    public class RaceInfo
    {
        public int m_endLenth;                  //剩余秒数
        public int m_raceLenth;                 //比赛总秒数
        public string m_poolNum = string.Empty; //奖池
        public int m_PopNum;                    //参赛人数
    }

    /// <summary>
    /// 一个名次
    /// </summary>
    public class RankInfo
    {
        public string rank;
        public string pts;
        public string reward;
        public string Nick;
        public string UserId;
        public string avatar;
        public string FBID;
        public int VipLv;
        public int Multiply;
    }

    /// <summary>
    /// Null while no race is open.
    /// </summary>
    private RaceInfo m_RaceInfo;
    private List<RankInfo> m_NearRankInfo = new List<RankInfo>();
    private List<RankInfo> m_RankRewardInfo = new List<RankInfo>();
    private XmlDocument m_xmlDoc = new XmlDocument();

    /// <summary>
    /// 得奖的名次(排行榜)
    /// </summary>
    public List<RankInfo> m_AllGetRewardInfo = new List<RankInfo>();

    /// <summary>
    /// 进行中的比赛，没有时为null；刷新时更新同一个对象
    /// </summary>
    public RaceInfo V_GetRaceInfo
    {
        get { return m_RaceInfo; }
    }

    public int V_GetReawardNum
    {
        get { return m_AllGetRewardInfo.Count; }
    }

    /// <summary>
    /// 上一场比赛结果的名次数
    /// </summary>
    public int V_RankRewardNum
    {
        get { return m_RankRewardInfo.Count; }
    }

    /// <summary>
    /// 上次显示的自己的名次
    /// </summary>
    public int V_RaceRankNum { get; set; }
    public bool V_JustEndRace { get; set; }

    public RankInfo F_GetAllRankInfoByIndex(int Index)
    {
        return GetRank(m_AllGetRewardInfo, Index);
    }

    /// <summary>
    /// 自己附近的名次
    /// </summary>
    public RankInfo F_GetNearRankInfoByIndex(int Index)
    {
        return GetRank(m_NearRankInfo, Index);
    }

    /// <summary>
    /// 上一场比赛的结果
    /// </summary>
    public RankInfo F_GetRankRewardInfo(int Index)
    {
        return GetRank(m_RankRewardInfo, Index);
    }

    /// <summary>
    /// 自己在附近名次中的序号，不在时为-1
    /// </summary>
    public int F_GetSelfRankIndex()
    {
        // Matches on the player's user id. The result is -1 when the player is absent or the list
        // is empty.
        return m_NearRankInfo.FindIndex(r => r.UserId == m_ControlMgr.m_DBMgr.m_LvDB.V_UserId);
    }

    private static RankInfo GetRank(List<RankInfo> Ranks, int Index)
    {
        // An index out of range gives null instead of throwing, so callers must check for null.
        return Index >= 0 && Index < Ranks.Count ? Ranks[Index] : null;
    }

    /// <summary>
    /// 向服务器取得比赛信息，收到后发RaceInfoChange
    /// </summary>
    public void F_GetRaceInfo()
    {
        Hashtable ht = new Hashtable();
        ht.Add("uid", m_ControlMgr.m_DBMgr.m_LvDB.V_UserId);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getRaceInfo", ht, RaceInfo_CallBack);
    }

    private void RaceInfo_CallBack(string xml)
    {
        // Malformed XML throws here, and no event is sent.
        m_xmlDoc.LoadXml(xml);
        XmlNode race = m_xmlDoc.SelectSingleNode("root/race");
        // The open state follows the presence of root/race.
        m_IsOpenRace = race != null;
        if (race != null)
        {
            // The object is reused, so anything holding V_GetRaceInfo sees the new values.
            m_RaceInfo = m_RaceInfo ?? new RaceInfo();
            m_RaceInfo.m_endLenth = int.Parse(race.Attributes["end"].Value);
            m_RaceInfo.m_raceLenth = int.Parse(race.Attributes["length"].Value);
            m_RaceInfo.m_poolNum = race.Attributes["pool"].Value;
            m_RaceInfo.m_PopNum = int.Parse(race.Attributes["pop"].Value);
        }
        else
        {
            m_RaceInfo = null;
        }
        // Ranks are read whether or not a race is open. Each list takes the child nodes of its own
        // name, for example root/near.
        ReadRanks(m_AllGetRewardInfo, "all");
        ReadRanks(m_NearRankInfo, "near");
        ReadRanks(m_RankRewardInfo, "history");
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceInfoChange);
    }

    private void ReadRanks(List<RankInfo> Ranks, string Name)
    {
        // Cleared first, so a reply without these nodes leaves the list empty.
        Ranks.Clear();
        foreach (XmlNode node in m_xmlDoc.SelectNodes("root/" + Name))
        {
            RankInfo info = new RankInfo();
            // Every rank node needs all nine attributes, and vip and mul must be integers, or
            // parsing throws.
            info.rank = node.Attributes["rank"].Value;
            info.pts = node.Attributes["pts"].Value;
            info.reward = node.Attributes["reward"].Value;
            info.Nick = node.Attributes["nick"].Value;
            info.UserId = node.Attributes["uid"].Value;
            info.avatar = node.Attributes["avatar"].Value;
            info.FBID = node.Attributes["fbid"].Value;
            info.VipLv = int.Parse(node.Attributes["vip"].Value);
            info.Multiply = int.Parse(node.Attributes["mul"].Value);
            Ranks.Add(info);
        }
    }
}
