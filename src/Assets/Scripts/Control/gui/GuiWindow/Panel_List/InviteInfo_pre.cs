using UnityEngine;

/// <summary>
/// 邀请列表的一格：好友的名字和头像，选中(Yes)或未选(Add)，选择告诉邀请界面
/// </summary>
public class InviteInfo_pre : ViewBase
{
    public UISprite InviteIcon;
    public UILabel InviteName;
    public GameObject YesObj;
    public GameObject AddObj;

    private string m_FBID = string.Empty;
    private string m_Url = string.Empty;
    private InviteSystem_pre m_Parent;
    private bool m_IsDownLoadIcon;

    public void F_initInviteInfo(string FBID, string Name, string Url, GameObject Parent)
    {
        safeUseDB();
        m_FBID = FBID;
        m_Url = Url;
        m_Parent = Parent.GetComponent<InviteSystem_pre>();
        InviteName.text = Name;
        // New rows start selected, matching ShowFriendList, which puts every friend in the real
        // invite list.
        YesObj.SetActive(true);
        AddObj.SetActive(false);
    }

    /// <summary>
    /// 取消选中
    /// </summary>
    public void OnClickYes()
    {
        YesObj.SetActive(false);
        AddObj.SetActive(true);
        m_Parent.OnRemoveInvite(m_FBID);
    }

    /// <summary>
    /// 选中
    /// </summary>
    public void OnClickAdd()
    {
        YesObj.SetActive(true);
        AddObj.SetActive(false);
        m_Parent.OnAddInvite(m_FBID);
    }

    /// <summary>
    /// Atlases are keyed by FBID, so a head downloaded once is reused by later rows until the
    /// "FBHead" atlases are released.
    /// </summary>
    public void F_StartGetIcon()
    {
        if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_FBID, "AllPngWH"))
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(InviteIcon, m_FBID, "AllPngWH", string.Empty);
        }
        else if (!m_IsDownLoadIcon)
        {
            // Set before the request, so repeated scroll checks send only one download per row.
            m_IsDownLoadIcon = true;
            FB.API(m_Url, Facebook.HttpMethod.GET, Picture_Callback);
        }
    }

    void Picture_Callback(FBResult Result)
    {
        // InviteIcon is checked because the row may be destroyed before the download returns.
        if (Result.Error == null && InviteIcon != null)
        {
            // The "FBHead" tag lets OnClickClose release all downloaded heads together.
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(InviteIcon, Result.Texture, m_FBID, "AllPngWH", "FBHead");
        }
    }
}
