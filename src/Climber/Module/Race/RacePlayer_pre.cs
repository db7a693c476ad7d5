/*
 * Fills one row of the nearby-rank strip from RaceDB's near-rank entry at a given index: rank,
 * scaled score, reward, background and avatar. For the current user it also stores the new rank in
 * RaceDB and plays feedback: RewardEff when the rank number dropped below the stored one, a fresh
 * RaceEff instance when the shown rank text changes, and Eff when a multiplier is active and the
 * score text changes. m_IfNotEff decides whether the self marker appears. The avatar comes from a
 * bundled Icon resource, from the atlas manager's cache by Facebook id, or from an asynchronous
 * Facebook picture request.
 */
using UnityEngine;


public class RacePlayer_pre : ViewBase
{
    public UnityEngine.GameObject RewardObj;   
    public UILabel ReawrdLab;
    public UnityEngine.GameObject RewardEff;
    //-------------
    public UISprite HeadIcon;
    public UISprite BackImg;
    
    public UnityEngine.GameObject SelfImg;
    public UISprite VipFlag;
    public UISprite RankBack;

    public UILabel WinToRank;
    public UILabel RankNum;
    public UILabel ScoreNum;

    public UIAtlas NorImgAtlas;

    private int m_index;

    private string m_BKIsMe = "MyBg";
    private string m_BKNotVip = "OtherBg";
    private string m_BKIsMeReward = "MyBg";
    private string m_BKNotVipReward = "OtherBg";

    //------
    RaceDB.RankInfo m_PlayerRankInfo;
    //--------
    public UnityEngine.GameObject Eff;
    /// <summary>
    /// While true, SelfImg stays hidden even on the current user's row. RaceStartRacePanel_pre sets
    /// it to false, and F_HideEff sets it back to true.
    /// </summary>
    public bool m_IfNotEff = true;

    //------------
    public UnityEngine.GameObject RaceEff;
    /// <summary>
    /// The single live RaceEff instance under this row. CreateEff and the hide paths destroy the
    /// old instance before it is replaced.
    /// </summary>
    UnityEngine.GameObject m_RaceEff;
    //----
    public void F_InitRacePlayer(int index)
    {
        this.safeUseDB();

        m_index = index;

        m_PlayerRankInfo = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_index);

        // A null entry leaves the row showing whatever it showed before.
        if (m_PlayerRankInfo != null)
        {
            SetInfo();
        }
    }

    public void F_HideEff()
    {
        // Resets the row to the plain non-self look without touching its rank, score or avatar.
        if (m_RaceEff != null)
        {
            Destroy(m_RaceEff.gameObject);
        }
        SelfImg.SetActive(false);
        RewardObj.SetActive(false);

        BackImg.spriteName = m_BKNotVip;

        m_IfNotEff = true;
    }

    void SetInfo()
    {
        // long.Parse throws if pts is not a whole number.
        long thisLabScore = long.Parse(m_PlayerRankInfo.pts);

        if (m_PlayerRankInfo.UserId == m_ControlMgr.m_DBMgr.m_LvDB.V_UserId)
        {
            if (!m_IfNotEff)
            {
                SelfImg.SetActive(true);
            }

            // rank is one-based and the lookup is zero-based, so rank "3" reads index 2. A
            // non-null entry there is what makes a reward show.
            if (m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(
                    int.Parse(m_PlayerRankInfo.rank) - 1) != null)
            {
                ReawrdLab.text = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(
                    int.Parse(m_PlayerRankInfo.rank) - 1).reward;
                RewardObj.SetActive(true);

                // V_RaceRankNum holds this user's rank from the previous fill, so moving from 7 to
                // 5 replays RewardEff. Turning it off and on restarts the effect.
                if (m_ControlMgr.m_DBMgr.m_RaceDB.V_RaceRankNum > int.Parse(m_PlayerRankInfo.rank))
                {
                    RewardEff.SetActive(false);
                    RewardEff.SetActive(true);
                }

                
                BackImg.spriteName = m_BKIsMeReward;
            }
            else
            {
                RewardObj.SetActive(false);
                BackImg.spriteName = m_BKIsMe;
            }

            // Stored after the comparison above, so the next fill compares against this rank.
            m_ControlMgr.m_DBMgr.m_RaceDB.V_RaceRankNum = int.Parse(m_PlayerRankInfo.rank);

            // A zero score shows the WinToRank label in place of the rank number and background.
            if (thisLabScore == 0)
            {
                if (m_RaceEff != null)
                {
                    Destroy(m_RaceEff.gameObject);
                }

                WinToRank.enabled = true;

                RankNum.enabled = false;
                RankBack.enabled = false;
            }
            else
            {
                // RankNum.text still holds the previous rank, because it is only assigned further
                // down.
                if (RankNum.text != m_PlayerRankInfo.rank)
                {
                    CreateEff();
                }
                WinToRank.enabled = false;

                RankNum.enabled = true;
                RankBack.enabled = true;

                // The right side rebuilds the score string the same way as the code below does for
                // positive scores, so Eff restarts only when a multiplied score's shown text is
                // about to change.
                if (m_PlayerRankInfo.Multiply > 1 && ScoreNum.text
                    != string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10023), System.Math.Max(1, thisLabScore / (m_ControlMgr.m_PhoneHelper.IfBigNum ? 10000 : 100)).ToString("n0")))
                {
                    Eff.SetActive(false);
                    Eff.SetActive(true);
                }
            }
        }
        else
        {
            if (m_RaceEff != null)
            {
                Destroy(m_RaceEff.gameObject);
            }
            SelfImg.SetActive(false);

            if (m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(
                    int.Parse(m_PlayerRankInfo.rank) - 1) != null)
            {
                ReawrdLab.text = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(
                    int.Parse(m_PlayerRankInfo.rank) - 1).reward;
                RewardObj.SetActive(true);

                BackImg.spriteName = m_BKNotVipReward;
            }
            else
            {
                RewardObj.SetActive(false);
                BackImg.spriteName = m_BKNotVip;
            }

            WinToRank.enabled = false;

            RankNum.enabled = true;
            RankBack.enabled = true;
        }

        RankNum.text = m_PlayerRankInfo.rank;
        BackImg.MakePixelPerfect();


        // Scores are shown in whole units of 10000 (IfBigNum) or 100, rounded down. Any positive
        // score below one unit shows 1, and zero or negative shows 0. Example: with the 100 unit,
        // 250 gives 2 and 50 gives 1.
        if (m_ControlMgr.m_PhoneHelper.IfBigNum)
        {
            if (thisLabScore > 0)
            {
                thisLabScore = thisLabScore / 10000;
                if (thisLabScore == 0)
                {
                    thisLabScore = 1;
                }
            }
            else
            {
                thisLabScore = 0;
            }
        }
        else
        {
            if (thisLabScore > 0)
            {
                thisLabScore = thisLabScore / 100;
                if (thisLabScore == 0)
                {
                    thisLabScore = 1;
                }
            }
            else
            {
                thisLabScore = 0;
            }
        }

        // String 10023 is used as the format, with the scaled score inserted as {0} using group
        // separators.
        ScoreNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10023), thisLabScore.ToString("n0"));

        //---设置头像----        

        if (m_PlayerRankInfo.avatar != "0"
            && Resources.Load("Icon/" + m_PlayerRankInfo.avatar) != null)
        {

            // A bundled icon beats Facebook. The placeholder is set first, and the loaded texture
            // is then applied under the key "FBICON" plus the avatar name.
            HeadIcon.atlas = NorImgAtlas;
            HeadIcon.spriteName = "NotFBHead";

            Texture2D temp = Resources.Load("Icon/" + m_PlayerRankInfo.avatar) as Texture2D;
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadIcon, temp, "FBICON" + m_PlayerRankInfo.avatar);

            HeadIcon.transform.localScale = new Vector3(60, 60, 1);
        }
        else
            if (m_PlayerRankInfo.FBID != "0")
            {
                // A picture already held by the atlas manager under this FBID is reused without a
                // request.
                if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_PlayerRankInfo.FBID))
                {
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(HeadIcon, m_PlayerRankInfo.FBID);
                    HeadIcon.transform.localScale = new Vector3(60, 60, 1);
                }
                else
                {
                    HeadIcon.atlas = NorImgAtlas;
                    HeadIcon.spriteName = "NotFBHead";

                    // fbid is captured so that a late response is dropped if the row was refilled
                    // with another player before the request finished.
                    string fbid = m_PlayerRankInfo.FBID;
                    FB.API(FaceBookHelper.GetPictureURL(fbid, 128, 128), Facebook.HttpMethod.GET, result => { if (m_PlayerRankInfo.FBID == fbid) Picture_Callback(result); });
                }
            }
            else
            {
                HeadIcon.atlas = NorImgAtlas;
                HeadIcon.spriteName = "NotFBHead";
            }

    }

    /// <summary>
    /// On error the message is logged and the placeholder stays. HeadIcon == null uses Unity's
    /// destroyed-object check, so a row destroyed before the response is skipped. The texture is
    /// stored under the FBID key, the same key passed to F_IsImgInResDic on later fills.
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

        m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadIcon, result.Texture, m_PlayerRankInfo.FBID);
        HeadIcon.transform.localScale = new Vector3(60, 60, 1);

        Debug.Log("头像加载完成");

    }

    //------
    void CreateEff()
    {
        if (m_RaceEff != null)
        {
            Destroy(m_RaceEff.gameObject);
        }
        // After parenting, scale and position are set again so the effect sits at the row's origin
        // at unit scale.
        m_RaceEff = (GameObject)Instantiate(RaceEff);
        m_RaceEff.name = "RaceEff";

        m_RaceEff.transform.parent = this.transform;//让子类继承父类
        m_RaceEff.transform.localScale  = new Vector3(1,1,1);
        m_RaceEff.transform.localPosition = new Vector3(0, 0, 0); 
    }
}
