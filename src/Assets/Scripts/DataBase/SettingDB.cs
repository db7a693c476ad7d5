/*
 * Holds player settings and offers fed by the server: the sound switch, timed activities by id,
 * the first-purchase offer, mailbox entries, novice-tip flags, the Facebook bonus and the player's
 * own rank rows. The Facebook bonus takes two steps. F_StartFacebookBonus asks whether a bonus
 * exists, and F_GetFacebookBonus collects it. Each callback parses the result node and answers
 * through FacebookBonusEvent.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 设置数据
/// </summary>
public class SettingDB : DataBase
{
    /// <summary>
    /// It starts at 1, so sound effects are on until set otherwise.
    /// </summary>
    private int m_Effect = 1;

    /// <summary>
    /// 音效开关：0关闭
    /// </summary>
    public int V_Effect
    {
        get { return m_Effect; }
        set { m_Effect = value; }
    }

    /// <summary>
    /// 限时活动(如筹码翻倍)
    /// </summary>
    public class ActivityInfo
    {
        public string Index = string.Empty;     //活动序号，打开活动说明时用
        public int CountTime;                   //剩余秒数
        public string ActiveImgAdd = string.Empty;  //活动图片的地址
        public int Eff;                         //倍数
    }

    /// <summary>
    /// 首充礼包：两个商品
    /// </summary>
    public class FirstPurchInfo
    {
        public string ID = string.Empty;
        public string BG = string.Empty;        //背景图片的地址
        public List<string> Pid = new List<string>();
        public List<string> Coins = new List<string>();
        public List<string> Price = new List<string>();
    }

    /// <summary>
    /// 限时活动，按活动id
    /// </summary>
    public Dictionary<int, ActivityInfo> m_ActivityDic = new Dictionary<int, ActivityInfo>();

    //首次购买的礼包：商品id(空为已买)、筹码、价格、VIP点数、剩余秒数
    public string FiristBuy_pid = string.Empty;
    public long FirstBuy_value;
    public string FirstBuy_price = string.Empty;
    public int FirstBuy_vippo;
    public int FirstBuy_remainder;

    /// <summary>
    /// 新信息(邮箱)
    /// </summary>
    public List<string> m_NewInfoList = new List<string>();

    /// <summary>
    /// Both Facebook callbacks share this document, and each reload discards the previous reply.
    /// </summary>
    private XmlDocument m_xmlDoc = new XmlDocument();

    public FirstPurchInfo V_PurchInfo { get; set; }

    /// <summary>
    /// 新手引导：0未完成
    /// </summary>
    public int V_NoviceTips { get; set; }
    public int V_IfNoviceTipsThird { get; set; }
    public int V_IfNoviceTipsFourth { get; set; }

    public int V_NewInfoNum
    {
        get { return m_NewInfoList.Count; }
    }

    public string V_FacebookBonusDesc { get; private set; }
    public string V_FacebookBonusCoins { get; private set; }
    /// <summary>
    /// Only a successful collect sets this, so it stays 0 before one.
    /// </summary>
    public long V_FacebookBonusAddCoins { get; private set; }

    public ActivityInfo F_GetDouble(int Id)
    {
        ActivityInfo info;
        // Returns null for an id with no activity. F_GetActiveEff turns that into 0 and
        // F_GetDoubleIndex into an empty string.
        return m_ActivityDic.TryGetValue(Id, out info) ? info : null;
    }

    /// <summary>
    /// 活动的倍数，没有活动时为0
    /// </summary>
    public int F_GetActiveEff(int Id)
    {
        ActivityInfo info = F_GetDouble(Id);
        return info == null ? 0 : info.Eff;
    }

    public string F_GetDoubleIndex(int Id)
    {
        ActivityInfo info = F_GetDouble(Id);
        return info == null ? string.Empty : info.Index;
    }

    /// <summary>
    /// 向服务器查询Facebook奖励：FacebookBonusEvent "0"有奖励，"1"已过期
    /// </summary>
    public void F_StartFacebookBonus()
    {
        // The request blocks, so FacebookBonusEvent has already been sent when this returns.
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getFacebookBonus", null, FacebookBonus_CallBack);
    }

    private void FacebookBonus_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNode node = m_xmlDoc.SelectSingleNode("result");
        // Only suc "0" counts as a bonus; any other value is answered with "1".
        bool has = node.Attributes["suc"].Value == "0";
        if (has)
        {
            // The description and coins change only on success, so an expired reply leaves the
            // earlier values in place.
            V_FacebookBonusDesc = node.Attributes["desc"].Value;
            V_FacebookBonusCoins = node.Attributes["coins"].Value;
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent, has ? "0" : "1");
    }

    /// <summary>
    /// 领取Facebook奖励：FacebookBonusEvent "2"已领取(V_FacebookBonusAddCoins)，"1"已过期
    /// </summary>
    public void F_GetFacebookBonus()
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("collectFacebookBonus", null, GetFacebookBonus_CallBack);
    }

    private void GetFacebookBonus_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNode node = m_xmlDoc.SelectSingleNode("result");
        bool got = node.Attributes["suc"].Value == "0";
        if (got)
        {
            // The coins must parse as a long. On failure the previous amount is kept.
            V_FacebookBonusAddCoins = long.Parse(node.Attributes["coins"].Value);
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent, got ? "2" : "1");
    }

    /// <summary>
    /// 排行榜中自己的一项
    /// </summary>
    public class RankInfo
    {
        public string Index = string.Empty;
        public string Nick = string.Empty;
        public string info = string.Empty;     //等级等信息
        public string avatar = "0";
        public string FBId = "0";
        public string bonus = string.Empty;    //奖励，空为没有
        public string desc = string.Empty;     //没有奖励时的说明
    }

    //周、月、总排行中自己的一项
    public RankInfo m_WeekRankSelf;
    public RankInfo m_MonthRankSelf;
    public RankInfo m_RankSelf;

    /// <summary>
    /// 排行榜中自己的一项
    /// </summary>
    public RankInfo V_SelfRankInfo { get; set; }

    /// <summary>
    /// 周、月排行发奖前的秒数
    /// </summary>
    public int V_WeekRankTime { get; set; }
    public int V_MonthRankTime { get; set; }

    /// <summary>
    /// These return the stored rows as they are, which are null until something assigns them.
    /// </summary>
    public RankInfo F_GetWeekRankByIndexSelf()
    {
        return m_WeekRankSelf;
    }

    public RankInfo F_GetMonthRankByIndexSelf()
    {
        return m_MonthRankSelf;
    }

    public RankInfo F_GetRankByIndexSelf()
    {
        return m_RankSelf;
    }
}
