/*
 * Renders one row of the race end ranking from RaceDB's reward record for an index: rank badge,
 * scaled score, reward, nickname, own-entry marker and head image. The head image is chosen in
 * order from a bundled icon named by avatar id, a Facebook picture already in the AllPngWH store,
 * or a placeholder. With the placeholder, a Facebook picture request is sent, and Picture_Callback
 * swaps the result in.
 */
using UnityEngine;

public class EndRankInfo_pre : ViewBase
{
    public UISprite TopNumIconOther;
    public UISprite TopNumIcon;
    public UISprite HeadIcon;
    public GameObject SelfFlag;
    public UILabel Bonusnum;
    public UILabel NickName;
    public UILabel ScoreNum;
    public UILabel RankNum;
    public UIAtlas NorImgAtlas;

    RaceDB.RankInfo m_Rank;
    string m_Top1Str = "Top11";
    string m_Top2Str = "Top22";
    string m_Top3Str = "Top33";

    public void F_InitRankBox(int index)
    {
        safeUseDB();
        m_Rank = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRankRewardInfo(index);
        // A null record means there is no ranking entry at this index, and the row keeps its
        // current content.
        if (m_Rank != null)
        {
            SetRankInfo();
        }
    }

    void SetRankInfo()
    {
        // rank and pts arrive as strings, so int.Parse and long.Parse throw on non-numeric text.
        int _rank = int.Parse(m_Rank.rank);
        // Ranks 1 to 3 get a dedicated badge sprite, and higher ranks get the generic icon. The
        // rank number label is shown in both branches.
        if (_rank > 3)
        {
            TopNumIcon.enabled = false;
            TopNumIconOther.enabled = true;
            RankNum.enabled = true;
            RankNum.text = m_Rank.rank;
        }
        else
        {
            TopNumIconOther.enabled = false;
            TopNumIcon.enabled = true;
            RankNum.enabled = true;
            RankNum.text = m_Rank.rank;
            switch(_rank)
            {
                case 1:
                    TopNumIcon.spriteName = m_Top1Str;
                    break;
                case 2:
                    TopNumIcon.spriteName = m_Top2Str;
                    break;
                case 3:
                    TopNumIcon.spriteName = m_Top3Str;
                    break;
            }
            TopNumIcon.MakePixelPerfect();
        }

        // Integer division truncates. For example, pts "1234567" gives 123 when IfBigNum is set
        // and 12345 otherwise.
        long _score = long.Parse(m_Rank.pts);
        if (m_ControlMgr.m_PhoneHelper.IfBigNum)
        {
            _score = _score / 10000;
        }
        else
        {
            _score = _score / 100;
        }
        // The scaled score, with thousands separators, is inserted into the localized template
        // fetched by id.
        ScoreNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10065), _score.ToString("n0"));
        Bonusnum.text = m_Rank.reward;
        NickName.text = m_Rank.Nick;

        // SelfFlag marks the row whose UserId equals the logged-in user's id from the level DB.
        if (m_Rank.UserId == m_ControlMgr.m_DBMgr.m_LvDB.V_UserId)
        {
            SelfFlag.SetActive(true);
        }
        else
        {
            SelfFlag.SetActive(false);
        }

        // Avatar "0" means no bundled icon. When the icon exists, Resources.Load runs twice: once
        // to test and once to load.
        if (m_Rank.avatar != "0" && Resources.Load("Icon/" + m_Rank.avatar) != null)
        {
            Texture2D _headTexture = Resources.Load("Icon/" + m_Rank.avatar) as Texture2D;
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadIcon, _headTexture, "FBICON" + m_Rank.avatar, "AllPngWH", "FBHead");
            HeadIcon.transform.localScale = new Vector3(72, 72, 1);
        }
        else
        {
            if (m_Rank.FBID != "0")
            {
                if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_Rank.FBID, "AllPngWH"))
                {
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(HeadIcon, m_Rank.FBID, "AllPngWH",string.Empty);
                    HeadIcon.transform.localScale = new Vector3(72, 72, 1);
                }
                else
                {
                    // The placeholder is set before the asynchronous request so the row is not
                    // blank while it waits.
                    HeadIcon.atlas = NorImgAtlas;
                    HeadIcon.spriteName = "RankNotPic";
                    FB.API(FaceBookHelper.GetPictureURL(m_Rank.FBID, 128, 128), Facebook.HttpMethod.GET, Picture_Callback);
                }
            }else
            {
                HeadIcon.atlas = NorImgAtlas;
                HeadIcon.spriteName = "RankNotPic";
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
        // Unity compares a destroyed component to null, so this skips rows removed before the
        // response arrives.
        if (HeadIcon != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadIcon, result.Texture, m_Rank.FBID, "AllPngWH", "FBHead");
            HeadIcon.transform.localScale = new Vector3(72, 72, 1);
            Debug.Log("头像加载完成");
        }
    }
}
