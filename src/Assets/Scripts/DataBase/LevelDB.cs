using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 玩家等级数据
/// </summary>
public class LevelDB : DataBase, EventHandler
{
    /// <summary>
    /// 各功能解锁的等级，按功能id
    /// </summary>
    public Dictionary<int, int> m_CtrlsLevel = new Dictionary<int, int>();

    /// <summary>
    /// Set by FaceBookHelper after a successful login.
    /// </summary>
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
        // A feature with no entry unlocks at level 0.
        return m_CtrlsLevel.TryGetValue(CtrlId, out level) ? level : 0;
    }

    private List<FBFriendSort> m_FBFriendSort = new List<FBFriendSort>();
    private XmlDocument m_xmlDoc = new XmlDocument();

    public int V_Level { get; set; }
    private string m_UserId = string.Empty;
    public string V_UserId
    {
        get { return m_UserId; }
        set { m_UserId = value; }
    }
    public bool V_IsFbLogin { get; set; }

    /// <summary>
    /// Stored as text. InviteSystem_pre parses it with int.Parse, so it must hold an integer.
    /// </summary>
    private string m_fbShowBonus = "0";
    /// <summary>
    /// 登录Facebook奖励的筹码
    /// </summary>
    public string V_fbShowBonus
    {
        get { return m_fbShowBonus; }
        set { m_fbShowBonus = value; }
    }

    /// <summary>
    /// Filled by FaceBookHelper from the Graph API friend list.
    /// </summary>
    private Dictionary<string, string[]> m_Friend = new Dictionary<string, string[]>();
    /// <summary>
    /// FB好友：FBID → 名字, 头像地址
    /// </summary>
    public Dictionary<string, string[]> V_Friend
    {
        get { return m_Friend; }
    }

    /// <summary>
    /// 玩游戏的FB好友个数
    /// </summary>
    public int V_FBFriendSortNum
    {
        get { return m_FBFriendSort.Count; }
    }

    public FBFriendSort F_GetFriendSortByIndex(int Index)
    {
        return m_FBFriendSort[Index];
    }

    /// <summary>
    /// 向服务器取得玩游戏的FB好友(按等级排好)：FriendListSortOk，回答不对时FriendListSortNotOk
    /// </summary>
    public void F_GetFBFriendSort()
    {
        // The request is sent with no parameters. FBFriendSort_CallBack handles the reply.
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getFriendSort", null, FBFriendSort_CallBack);
    }

    private void FBFriendSort_CallBack(string xml)
    {
        try
        {
            // Malformed XML reports NotOk instead of throwing, and the previous list is kept.
            m_xmlDoc.LoadXml(xml);
        }
        catch (XmlException)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FriendListSortNotOk);
            return;
        }
        // A reply without root also reports NotOk and keeps the previous list.
        if (m_xmlDoc.SelectSingleNode("root") == null)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FriendListSortNotOk);
            return;
        }
        // Cleared only after the reply is valid. Each root/friend node needs fid, lv and nick, and
        // lv must be an integer, or parsing throws here.
        m_FBFriendSort.Clear();
        foreach (XmlNode node in m_xmlDoc.SelectNodes("root/friend"))
        {
            FBFriendSort friend = new FBFriendSort();
            friend.FBID = node.Attributes["fid"].Value;
            friend.LV = int.Parse(node.Attributes["lv"].Value);
            friend.nick = node.Attributes["nick"].Value;
            m_FBFriendSort.Add(friend);
        }
        // A reply with no friend nodes still sends Ok, leaving V_FBFriendSortNum at 0.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FriendListSortOk);
    }

    /// <summary>
    /// AddCoin、OnlyAddCoinAdmin：给玩家加筹码
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // Every event that reaches this handler adds chips, whatever its id. Parameter1 must be a
        // whole number.
        m_PlayerPoint += long.Parse(Parameter1);
    }

    /// <summary>
    /// 收集任务
    /// </summary>
    public class CollectMission
    {
        public long m_ExtraBonus;   //集齐的额外奖励
        public bool m_IfCollect;    //已领取
        public int m_LV;
    }

    /// <summary>
    /// 收集到的一件物品，每个任务五件
    /// </summary>
    public class CollectBonus
    {
        public long m_SpriteBonus;
        public string m_SpriteName = string.Empty;
    }

    private List<CollectMission> m_CollectMission = new List<CollectMission>();
    public List<CollectMission> V_CollectMission
    {
        get { return m_CollectMission; }
    }
    private List<CollectBonus> m_CollectMissionBonus = new List<CollectBonus>();
    public List<CollectBonus> V_CollectMissionBonus
    {
        get { return m_CollectMissionBonus; }
    }
}

/// <summary>
/// 玩游戏的FB好友
/// </summary>
public class FBFriendSort
{
    public int LV;
    public string FBID;
    public string nick;
}
