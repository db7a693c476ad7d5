/*
 * Keeps the player's gift bag in step with the server. F_GetBagInfo posts getBagList, and its
 * callback rebuilds m_BagList from the root/bag nodes and then sends BagInfoOk. F_GetBagBonus
 * posts the player's choice, stores the returned gold on the level data and then refreshes the
 * bag. Both callbacks share one XmlDocument, and because requests block, the whole chain has
 * finished when the public method returns.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 礼物包：玩家收到的礼物和请求，领取或拒绝时向服务器要奖励
/// </summary>
public class BagDB : DataBase
{
    public class BagBonus
    {
        public int Id;
        public int Type;            //1-14，7为同意/拒绝
        public int Valuetype;       //图标
        public string FBId;         //发送者的FBID
        public string SendName;
        public string Msg;
        public string Msg2;         //筹码，空为没有
        public string Btn;
        public string Btn2;
        public string Rate;         //倍数，空为没有
        public string Value;
        public string BagBG;        //礼物图片的地址，空为没有
    }

    /// <summary>
    /// The list is replaced as a whole on each refresh, so an index is valid only until the next
    /// BagInfoOk.
    /// </summary>
    private List<BagBonus> m_BagList = new List<BagBonus>();
    private XmlDocument m_xmlDoc = new XmlDocument();

    public int V_BagNum
    {
        get { return m_BagList.Count; }
    }

    public BagBonus F_GetRankByIndex(int Index)
    {
        // An index outside 0 to V_BagNum-1 throws.
        return m_BagList[Index];
    }

    /// <summary>
    /// 向服务器取得礼物包，收到后发BagInfoOk
    /// </summary>
    public void F_GetBagInfo()
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getBagList", null, BagInfo_CallBack);
    }

    private void BagInfo_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        // The list is cleared after LoadXml, so malformed XML throws before the old list is lost.
        m_BagList.Clear();
        foreach (XmlNode node in m_xmlDoc.SelectNodes("root/bag"))
        {
            BagBonus bag = new BagBonus();
            // Every attribute must be present. If one is missing, Attributes returns null and the
            // .Value read throws.
            bag.Id = int.Parse(node.Attributes["id"].Value);
            bag.Type = int.Parse(node.Attributes["type"].Value);
            bag.Valuetype = int.Parse(node.Attributes["vtype"].Value);
            bag.FBId = node.Attributes["fbid"].Value;
            bag.SendName = node.Attributes["name"].Value;
            bag.Msg = node.Attributes["msg"].Value;
            bag.Msg2 = node.Attributes["msg2"].Value;
            bag.Btn = node.Attributes["btn"].Value;
            bag.Btn2 = node.Attributes["btn2"].Value;
            bag.Rate = node.Attributes["rate"].Value;
            bag.Value = node.Attributes["value"].Value;
            bag.BagBG = node.Attributes["bg"].Value;
            m_BagList.Add(bag);
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.BagInfoOk);
    }

    /// <summary>
    /// 领取(Choice 0：领取或同意，1：拒绝)：服务器给的筹码记入玩家，再取礼物包
    /// </summary>
    public void F_GetBagBonus(int Id, int Choice)
    {
        Hashtable ht = new Hashtable();
        ht.Add("id", Id);
        ht.Add("choice", Choice);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getBagBonus", ht, BagBonus_CallBack);
    }

    private void BagBonus_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        // The gold is read before F_GetBagInfo reloads the shared m_xmlDoc. Swapping these two
        // steps would read the bag XML instead.
        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(long.Parse(m_xmlDoc.SelectSingleNode("result").Attributes["gold"].Value));
        F_GetBagInfo();
    }
}
