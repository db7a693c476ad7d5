/*
 * Keeps friend-gift and invite state by posting named requests through m_ControlMgr.m_WebHelper
 * and parsing the XML replies in callbacks. Each public request method hands a private callback to
 * the post. That callback loads the reply into the one shared XmlDocument, updates fields or the
 * gift dictionary, and then raises an event or shows an alert. The V_ properties hold new values
 * only after the matching callback has run. FBInviteInfo_CallBack is public and no request here
 * uses it, so it is passed to a request from outside.
 */
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriendGiftDB : DataBase
{
    /// <summary>
    /// One parsed gift entry from the getGiftList reply, filled from the attributes of one gift
    /// node.
    /// </summary>
    public class GiftItem
    {
        public int index;
        public string giftId;			//礼物ID，领取礼物时使用；
        public string FBId;			//好友FBID，发送礼物时使用；
        public bool isCanBack;		//是否可回赠；
        public int type;				//礼物类型，0体力、1筹码、2道具
        public string Gval;			//礼物数额
    }

    /// <summary>
    /// Gifts keyed by the server's index attribute. Each getGiftList reply that parses fully clears
    /// and rebuilds it.
    /// </summary>
    private Dictionary<int, GiftItem> m_GiftInfo = new Dictionary<int, GiftItem>();
    /// <summary>
    /// One document is reused by every callback, and each LoadXml replaces the previous reply's
    /// contents.
    /// </summary>
    private XmlDocument m_xmlDoc = new XmlDocument();
    private bool m_IsCanSendGift=false;
    private bool m_inviteSuccess = false;

    private bool m_ifGetFBInviteInfo = false;
    private int m_getFBInviteID;
    private string m_getFBInviteNum;
    private string m_getFBInviteBonus;
    public bool V_InviteSuccess { get { return m_inviteSuccess; } set { m_inviteSuccess = value; } }
    public int V_GiftItemNum { get { return m_GiftInfo.Count; } }
    public bool V_IsCanSendGift { get { return m_IsCanSendGift; } }
    public bool V_IsFBFriendInvited { get { return m_ifGetFBInviteInfo; } }
    public int V_FBFriendInvitedID { get { return m_getFBInviteID; } }
    public string V_FBFriendInvitedNum { get { return m_getFBInviteNum; } }
    public string V_FBFriendInvitedBonus { get { return m_getFBInviteBonus; } }

    public FriendGiftDB()
    {
        // With no resolver, LoadXml does not fetch external resources such as DTDs that a reply
        // refers to.
        m_xmlDoc.XmlResolver = null;
    }
    
    public override void F_InitData()
    {
		
    }
    protected override void CheckAllDataReal()
    {
    }
    public override void F_GetGameDataFromServer()
    {

    }

    public override void F_ReSetData()
    {
    }

    //取得礼物信息
    public void F_GetGiftInfo()
    {
        NetManager.RequestCallbackStringTable cb = GiftInfo_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getGiftList", null, cb);

    }
    private void GiftInfo_CallBack(string xml)
    {
        // A malformed reply makes LoadXml throw before Clear, so the previous gift list stays as
        // it was.
        m_xmlDoc.LoadXml(xml);
		Debug.LogError("GiftInfo_CallBack:" + xml);
		XmlNodeList nodeList = m_xmlDoc.SelectNodes("root/gift");
        // SelectNodes gives an empty list, not null, when nothing matches. An empty reply
        // therefore still clears the list and raises CollectGiftInfoOk.
        if (nodeList != null)
        {
            m_GiftInfo.Clear();

            for (int i = 0; i < nodeList.Count; i++)
            {
                GiftItem gift = new GiftItem();
                // A missing attribute or a non-numeric value throws here. That stops the loop with
                // the dictionary partly filled and no event sent.
                gift.index = int.Parse(nodeList[i].Attributes["index"].Value);
                gift.giftId = nodeList[i].Attributes["glid"].Value;
                gift.FBId = nodeList[i].Attributes["fid"].Value;
                // Only ptype 0 allows a return gift. For example, ptype="1" gives false.
                gift.isCanBack = int.Parse(nodeList[i].Attributes["ptype"].Value) == 0;
                gift.Gval = nodeList[i].Attributes["value"].Value;
                gift.type = int.Parse(nodeList[i].Attributes["gtype"].Value);

                // With a repeated index, the first gift is kept and each later one is only logged.
                if (m_GiftInfo.ContainsKey(gift.index))
                {
                    Debug.LogError("接收礼物有重复序号的信息，序号为：" + gift.index);
                }
                else
                {
                    m_GiftInfo.Add(gift.index, gift);
                }
            }

            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectGiftInfoOk, null);
        }

    }

	//发送礼物
	public void F_SendFriendGift(string Friends)
	{
		NetManager.RequestCallbackStringTable cb = SendGift_CallBack;
		System.Collections.Hashtable ht = new System.Collections.Hashtable();
		ht.Add("fid", Friends);		//好友FBID
		ht.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);		//FBID
		ht.Add("gid", "0");			//保留项，
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSendGift", ht, cb);

	}
	private void SendGift_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		Debug.LogError("getSendGift_CallBack:" + xml);
		XmlNode node = m_xmlDoc.SelectSingleNode("result");

		if (node != null)
		{
			m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);

			// suc 0 picks texts 30005 and 30006, and any other value picks 30007 and 30008. Each
			// pair is joined with "^" into one alert string.
			int ret = int.Parse(node.Attributes["suc"].Value);

			if (ret==0)
            {
                string str = m_ControlMgr.m_DBMgr.F_GetStrById(30005);
                string str2 = m_ControlMgr.m_DBMgr.F_GetStrById(30006);
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MessageBox, str + "^" + str2);
            }
            else
            {
                string str = m_ControlMgr.m_DBMgr.F_GetStrById(30007);
                string str2 = m_ControlMgr.m_DBMgr.F_GetStrById(30008);
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MessageBox, str + "^" + str2);
            }
		}
	}

    //收取礼物
    public void F_CollectGift(string giftId)
    {
        NetManager.RequestCallbackStringTable cb = Collect_CallBack;
        System.Collections.Hashtable ht = new System.Collections.Hashtable();
		ht.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);		//FBID
		ht.Add("gid", giftId);			
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getCollectGift", ht, cb);
    }
    private void Collect_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNode node = m_xmlDoc.SelectSingleNode("result");

        if (node != null)
        {
            m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
            // Points are updated only on suc 0. Other values end the callback silently, apart from
            // the alert value already set.
            int ret = int.Parse(node.Attributes["suc"].Value);
									
            if (ret == 0)
            {
                // ret is reused to hold the plg value. CollectGiftInfoOk is then sent, the same
                // event as a list load, so the same listeners run after a collect.
                ret = int.Parse(node.Attributes["plg"].Value);
                m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(ret);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectGiftInfoOk, null);
            }
        }
        
    }

    //查询可发送礼物请求
    public void F_IsSendGift()
    {
        NetManager.RequestCallbackStringTable cb = IsSend_CallBack;        
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("isSendGift", null, cb);

    }
    private void IsSend_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNodeList nodeList = m_xmlDoc.SelectNodes("root/gif");
        if (nodeList != null)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                // Each node overwrites the flag, so only the last gif node counts. For example,
                // nums 3 then 0 give false. With no nodes the flag keeps its previous value, but
                // CanSendInfoOk is still sent.
                m_IsCanSendGift = (int.Parse(nodeList[i].Attributes["num"].Value) > 0);
            }
                        
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSendInfoOk, null);
        }
    }

	//发送邀请请求 
	public void F_FBInviteFriend(string friendList)
	{
		NetManager.RequestCallbackStringTable cb = Invite_CallBack;
		System.Collections.Hashtable ht = new System.Collections.Hashtable();
		ht.Add("invite", friendList);
		ht.Add("type", "1");

		Debug.LogError("F_FBInviteFriend");
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getInviteFriend", ht, cb);
		// The event fires right after the post, before Invite_CallBack runs and whatever the
		// server replies.
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessOk, null);
		

	}


    void Invite_CallBack(string xml)
    {
        Debug.Log("服务器收到邀请" + xml);
    }

    //判断领取是否有好友邀请
    public void FBInviteInfo_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNodeList nodeList = m_xmlDoc.SelectNodes("root/win");
        // The loop keeps only the last win node's values. When there are no nodes the flag turns
        // false, but the old ID, number and bonus values stay readable.
        if (nodeList != null && nodeList.Count > 0)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                m_getFBInviteID = int.Parse(nodeList[i].Attributes["bid"].Value);
                m_getFBInviteNum = nodeList[i].Attributes["value"].Value;
                m_getFBInviteBonus = nodeList[i].Attributes["bonus"].Value;
            }
            m_ifGetFBInviteInfo = true;
        }
        else
        {
            m_ifGetFBInviteInfo = false;
        }

        // GetFBInvite is sent in both branches, so listeners must check V_IsFBFriendInvited.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBInvite, null);

    }
}
