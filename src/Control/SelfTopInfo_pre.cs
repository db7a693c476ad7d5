/*
 * Shows the player's own ranking card from SettingDB's V_SelfRankInfo, but only when Facebook
 * reports a login with a user id. Otherwise it shows a prompt whose button calls the Facebook
 * login helper. The card is read and filled once, in Start. Ranks 1 to 3 show medal sprites, and
 * other ranks show the number. The head image comes from a bundled icon, a picture already in
 * AllPngWH, or a Facebook picture request.
 */
using UnityEngine;

public class SelfTopInfo_pre : ViewBase
{
    public GameObject NeedFBObj;
    public GameObject RankInfo;
    public UISprite UserHeadIcon;
    public UISprite UserRank;
    public UILabel RankNum;
    public UILabel UserLevel;
    public UILabel UserName;

    SettingDB.RankInfo m_info;
    string m_top1 = "gold";
    string m_top2 = "silver";
    string m_top3 = "copper";
   

	void Start () 
    {
        safeUseDB();
        m_info = m_ControlMgr.m_DBMgr.m_SettingDB.V_SelfRankInfo;
        // Start runs once, so logging in through OnClickFBLogin does not switch this object to the
        // card view.
        if (FB.IsLoggedIn&&FB.UserId !=string.Empty)
        {
            NeedFBObj.SetActive(false);
            RankInfo.SetActive(true);
            ShowInfo();
        }
        else
        {
            NeedFBObj.SetActive(true);
            RankInfo.SetActive(false);
        }
	}

    void ShowInfo()
    {
        // Index is compared as text, so values such as "01" fall through to the numeric label.
        if (m_info.Index =="1")
        {
            UserRank.spriteName = m_top1;
            UserRank.enabled = true;
            RankNum.enabled = false;
        }
        else if(m_info.Index=="2")
        {
             UserRank.spriteName = m_top2;
              UserRank.enabled = true;
              RankNum.enabled = false;
        }
        else if(m_info.Index=="3")
        {
             UserRank.spriteName = m_top3;
              UserRank.enabled = true;
              RankNum.enabled = false;
        }
        else
        {
            UserRank.enabled = false;
            RankNum.text = m_info.Index;
            RankNum.enabled = true;
        }
        UserName.text = m_info.Nick;
        UserLevel.text = m_info.info;
        
        //加载玩家Icon
        if (m_info.avatar!= "0" && Resources.Load("Icon/" + m_info.avatar) != null)
        {
            Texture2D _headTexture = Resources.Load("Icon/" + m_info.avatar) as Texture2D;
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(UserHeadIcon, _headTexture, "FBICON" + m_info.avatar, "AllPngWH", "FBHead");
            UserHeadIcon.transform.localScale = new Vector3(76, 76, 1);
        }
        else
        {
            // ShowInfo runs only from Start, so at most one picture request is sent per instance.
            if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_info.FBId, "AllPngWH"))
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(UserHeadIcon, m_info.FBId, "AllPngWH", string.Empty);
            }else
            {
                FB.API(FaceBookHelper.GetPictureURL(m_info.FBId, 64, 64), Facebook.HttpMethod.GET, Picture_Callback);
            }
        }
    }

    void Picture_Callback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
            return;
        }
        // The icon may be destroyed before the response arrives; Unity then compares it to null.
        if (UserHeadIcon == null)
        {
            return;
        }
        m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(UserHeadIcon, result.Texture, m_info.FBId, "AllPngWH", "FBHead");
        UserHeadIcon.transform.localScale = new Vector3(76, 76, 1);
        Debug.Log("头像加载完成");
    }

    //登陆FB按钮操作
    void OnClickFBLogin()
    {
        m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
    }
}
