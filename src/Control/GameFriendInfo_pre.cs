/*
 * Displays a friend's name, level and Facebook picture. F_initGiftsInfo stores the Facebook id
 * that F_StartGetIcon later uses. F_StartGetIcon reuses a picture already in AllPngWH, or requests
 * it once per instance, and the callback applies the picture at scale 76.
 */
using UnityEngine;

public class GameFriendInfo_pre : ViewBase
{
    public UISprite GiftsIcon;
    public UILabel GiftsName;
    public UILabel GiftsLv;
    bool m_IsDownLoadIcon;

    string m_FBID = string.Empty;

    public void F_initGiftsInfo(int level,string FBID, string name, GameObject parent)
    {
        safeUseDB();
        m_FBID = FBID;
        GiftsName.text = name;
        GiftsLv.text = level.ToString();
    }

    public void F_StartGetIcon()
    {
        // "0" means no Facebook id. The initial empty value passes this test too, so the id must
        // be set by F_initGiftsInfo first.
        if (m_FBID != "0")
        {
            if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_FBID, "AllPngWH"))
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(GiftsIcon, m_FBID, "AllPngWH", string.Empty);
            }
            else
            {
                if (!m_IsDownLoadIcon)
                {
                    m_IsDownLoadIcon = true;
                    FB.API(FaceBookHelper.GetPictureURL(m_FBID, 64, 64), Facebook.HttpMethod.GET, Picture_Callback);
                }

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
        Debug.Log("排行头像加载完成");
        if (GiftsIcon != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(GiftsIcon, result.Texture, m_FBID, "AllPngWH", "FBHead");
            GiftsIcon.transform.localScale = new Vector3(76, 76, 1);
        }
    }

	// Use this for initialization
	void Start () 
    {
	}
}
