/*
 * Fills one leaderboard row from RaceDB's full rank list at a given index: medal icon or rank
 * number, VIP styling, scaled score, nickname, self marker and avatar. RaceRank_pre creates these
 * rows and calls F_InitRankBox for each visible index, and a null entry leaves the row unchanged.
 * The avatar is taken from a bundled Icon resource, from the atlas manager's cache by Facebook id,
 * or from an asynchronous Facebook picture request. The row uses a 72-unit scale and the
 * RankNotPic placeholder.
 */
using UnityEngine;

public class RaceRankBox_pre : ViewBase
{
    public UISprite TopNumIcon;
    //-------
    public UISprite HeadIcon;
    public UISprite HeadClip;
    public UISprite VipFlag;
    public UISprite RankBack;

    public UnityEngine.GameObject SelfFlag;

    public UILabel NickName;
    public UILabel ScoreNum;
    public UILabel RankNum;

    public UIAtlas NorImgAtlas;

    private RaceDB.RankInfo m_Rank;

    private string m_Top1Str = "Top1";
    private string m_Top2Str = "Top2";
    private string m_Top3Str = "Top3";
    private string m_TopOtherStr = "OtherLeveBg";

    private string m_RankTop = "TopRankOther";
    private string m_RankNotTop = "RankOther";
    private string m_RankVip = "RankVip";

    public void F_InitRankBox(int index)
    {
        this.safeUseDB();

        m_Rank = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(index);

        if (m_Rank != null)
        {
            SetRankInfo();
        }

    }

    void SetRankInfo()
    {
        //---名次---
        int NowRank = int.Parse(m_Rank.rank);
        // int.Parse throws on a non-numeric rank. Ranks 1 to 3 hide the number and show a medal
        // sprite. A value of 0 or below also enters this branch but matches no case, so TopNumIcon
        // keeps its previous sprite.
        if (NowRank <= 3)
        {
            RankNum.enabled = false;
            RankBack.spriteName = m_RankTop;
            switch (NowRank)
            {
                case 1:
                    {
                        TopNumIcon.spriteName = m_Top1Str;
                        break;
                    }
                case 2:
                    {
                        TopNumIcon.spriteName = m_Top2Str;
                        break;
                    }
                case 3:
                    {
                        TopNumIcon.spriteName = m_Top3Str;
                        break;
                    }
            }
        }
        else
        {
            RankNum.enabled = true;
            RankNum.text = m_Rank.rank;
            TopNumIcon.spriteName = m_TopOtherStr;
            RankBack.spriteName = m_RankNotTop;
        }

        // Enabled in both branches; only the sprite changes.
        TopNumIcon.enabled = true;

        //--Vip----
        if (m_Rank.VipLv > 0)
        {
            // The VIP background replaces the one chosen above, including for the top three.
            RankBack.spriteName = m_RankVip;
            VipFlag.enabled = true;
        }
        else
        {
            VipFlag.enabled = false;
        }

        //分数
        long thisLabScore = long.Parse(m_Rank.pts);


        // The divide happens before any sign check. 0 stays 0, and a positive score below one unit
        // becomes 1. Example: with IfBigNum, 12,345,678 gives 1234, shown as 1,234 under an
        // English culture.
        if (m_ControlMgr.m_PhoneHelper.IfBigNum)
        {
            thisLabScore = thisLabScore / 10000;
            if (thisLabScore == 0 && long.Parse(m_Rank.pts) > 0)
            {
                thisLabScore = 1;
            }
        }
        else
        {
            thisLabScore = thisLabScore / 100;
            if (thisLabScore == 0 && long.Parse(m_Rank.pts) > 0)
            {
                thisLabScore = 1;
            }
        }

        // Formatted with string 10023, as in RacePlayer_pre, so both views show scores in the same
        // form.
        ScoreNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10023), thisLabScore.ToString("n0"));
        //-------
        NickName.text = m_Rank.Nick;

        //-是不是自己---
        if (m_Rank.UserId == m_ControlMgr.m_DBMgr.m_LvDB.V_UserId)
        {
            // A match with LvDB's V_UserId marks the current user's row.
            SelfFlag.SetActive(true);
        }
        else
        {
            SelfFlag.SetActive(false);
        }
        //---头像
        //---设置头像----       
        if (m_Rank.avatar != "0" && Resources.Load("Icon/" + m_Rank.avatar) != null)
        {

            // A bundled icon beats Facebook. The texture is applied under "FBICON" plus the avatar
            // name, after the placeholder is set.
            HeadIcon.atlas = NorImgAtlas;
            HeadIcon.spriteName = "NotFBHead";

            Texture2D temp = Resources.Load("Icon/" + m_Rank.avatar) as Texture2D;
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadIcon, temp, "FBICON" + m_Rank.avatar);

            HeadIcon.transform.localScale = new Vector3(72, 72, 1);
        }
        else
            if (m_Rank.FBID != "0")
            {
                if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_Rank.FBID))
                {
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(HeadIcon, m_Rank.FBID);
                    HeadIcon.transform.localScale = new Vector3(72, 72, 1);
                }
                else
                {
                    HeadIcon.atlas = NorImgAtlas;
                    // The placeholder here is RankNotPic, while the bundled-icon branch briefly
                    // shows NotFBHead.
                    HeadIcon.spriteName = "RankNotPic";

                    // fbid is captured so that a response for a player this row no longer shows is
                    // dropped.
                    string fbid = m_Rank.FBID;
                    FB.API(FaceBookHelper.GetPictureURL(fbid, 128, 128), Facebook.HttpMethod.GET, result => { if (m_Rank.FBID == fbid) Picture_Callback(result); });
                }
            }
            else
            {
                HeadIcon.atlas = NorImgAtlas;
                HeadIcon.spriteName = "RankNotPic";
            }
    }
    /// <summary>
    /// On error the placeholder stays. A destroyed HeadIcon counts as null in Unity, so a row
    /// removed before the response arrives is skipped.
    /// </summary>
    void Picture_Callback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
            return;
        }

        if (HeadIcon == null)
        {
            return;
        }

        m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadIcon, result.Texture, m_Rank.FBID);
        HeadIcon.transform.localScale = new Vector3(72, 72, 1);

        Debug.Log("头像加载完成");

    }


}
