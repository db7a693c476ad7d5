/*
 * Connects game code to the native phone layer held in m_Phone: store setup and purchases,
 * tracking strings, Facebook invites and an MD5 helper. Purchases and invites report back through
 * EventMgr or FriendGiftDB rather than through return values.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 手机原生接口：商店购买(结果以CheckPay事件返回，"False"为未付款，然后PayOver)、统计、Facebook邀请对话框
/// </summary>
public class PhoneHelper
{
    /// <summary>
    /// 手机(原生部分)
    /// </summary>
    public Phone m_Phone = new Phone();

    /// <summary>
    /// 分数是否以万为单位显示(否则以百)
    /// </summary>
    public bool IfBigNum;

    /// <summary>
    /// 让商店准备要卖的商品，多个以","分隔
    /// </summary>
    public void F_InitShopItem(string Pids)
    {
        // Ids are appended without clearing, so repeated calls build up. A string with no comma
        // adds a single id.
        m_Phone.m_ShopItems.AddRange(Pids.Split(','));
    }

    /// <summary>
    /// 向商店要商品的描述
    /// </summary>
    public void SendDesc(int Type)
    {
        m_Phone.m_DescRequest = Type;
    }

    public void CancelCloseShop()
    {
        m_Phone.m_DescRequest = 0;
    }

    public void F_BuyItem(string Pid, int RequestCode, string Payload, int Count)
    {
        // Both events are sent before this method returns, CheckPay first and then PayOver.
        bool paid = m_Phone.Buy(Pid);
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, paid ? "True" : "False");
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver);
    }

    public void GetEventTrack(string Action, string Category, string Label, long Value)
    {
        // The fields are joined with "|". For example, ("spin","slots","bet",5) becomes
        // "spin|slots|bet|5".
        m_Phone.Track(string.Join("|", Action, Category, Label, Value));
    }

    public void CallHolaAnalysislog(string Type, string Info)
    {
        m_Phone.Track(Type + "|" + Info);
    }

    public void GetSocialTrack(string Network, string Action, string Target)
    {
        m_Phone.Track(string.Join("|", Network, Action, Target));
    }

    /// <summary>
    /// 邀请选中的好友：对话框发出请求后告诉服务器，没有发出时InviteSuccessNotOk
    /// </summary>
    public void F_FBInvitFriend(string[] FBIds)
    {
        string[] sent = m_Phone.Invite(FBIds);
        if (sent.Length > 0)
        {
            // Only the ids the dialog reports as sent are passed on, joined with commas. For
            // example, ["12","34"] becomes "12,34".
            ViewBase.m_ControlMgr.m_DBMgr.m_FriendGiftDB.F_FBInviteFriend(string.Join(",", sent));
        }
        else
        {
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessNotOk);
        }
    }

    /// <summary>
    /// 默认的邀请对话框，由玩家自己选好友
    /// </summary>
    public void F_FBInvitFriendDefault()
    {
        F_FBInvitFriend(null);
    }

    public string CalculateMD5Hash(string Input)
    {
        // Returns the MD5 of the UTF-8 bytes as 32 upper-case hex characters.
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Input)));
    }
}
