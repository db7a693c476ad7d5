/*
 * Shows the player's own entry in the weekly, monthly or general leaderboard, picked by the second
 * style given to F_initTopInfo. The entry shows rank badge, number, name, info, and either a
 * reward with a countdown or a description text. ReflushTime formats the remaining seconds from
 * SettingDB, and ReflushTimeEnd hides the reward button. The head picture is guarded by two flags,
 * so at most one Facebook request is sent and its result is applied once.
 */
using UnityEngine;
using System;

public class TopInfoSelf_pre : ViewBase
{
    public UILabel BtnNoneLab;
    public GameObject Btn;
    public UISprite UserHeadIcon;
    public UISprite UserRank;
    public UILabel RankNum;
    public UILabel UserLevel;
    public UILabel UserName;
    public UILabel UserBonus;
    public UILabel UserTime;

    SettingDB.RankInfo m_info;

    /// <summary>
    /// The left style selects both the rank record and the countdown source.
    /// </summary>
    EM_TopStyle m_styleLeft;
    /// <summary>
    /// Becomes true once a cached picture is applied or a callback arrives, even one with an error;
    /// after that F_StartGetIcon does nothing. The bundled-icon branch does not set it, so repeated
    /// calls reload that icon.
    /// </summary>
    bool m_IfIcon;
    bool m_IsDownLoadIcon;


    string m_top1 = "Top11";
    string m_top2 = "Top22";
    string m_top3 = "Top33";
    string m_topEnd = "Top44";

    public void F_initTopInfo(EM_TopStyle style, EM_TopStyle left)
    {
        safeUseDB();
        m_styleLeft = left;
        GetInfoByStyle();
        if (m_info != null)
        {
            ShowInfo();
            F_StartGetIcon();
        }
    }

    public void ReflushTime()
    {
        // Styles other than week or month keep 0, which shows a zero countdown.
        int _leftTime = 0;
        if (m_styleLeft == EM_TopStyle.ThisWeek)
        {
            _leftTime = m_ControlMgr.m_DBMgr.m_SettingDB.V_WeekRankTime;
        }
        else if (m_styleLeft == EM_TopStyle.ThisMonth)
        {
            _leftTime = m_ControlMgr.m_DBMgr.m_SettingDB.V_MonthRankTime;
        }
        // Negative remaining time is clamped to 0, so an expired period reads as zero.
        if (_leftTime < 0)
        {
            _leftTime = 0;
        }
        // Example: 90061 seconds gives 1 day, 1 hour, 1 minute and 1 second. These fill template
        // 10395, whose result is then wrapped by template 10355.
        TimeSpan _ts = new TimeSpan(0, 0, _leftTime);
        string _strTime = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10395), _ts.Days, _ts.Hours, _ts.Minutes, _ts.Seconds);
        UserTime.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10355), _strTime);
    }

    public void ReflushTimeEnd()
    {
        Btn.SetActive(false);
        BtnNoneLab.enabled = false;
    }

	// Use this for initialization
	void Start () 
    {
        safeUseDB();
	}

    void ShowInfo()
    {
        // Ranks beyond 3 use the generic badge, and the number label is shown for every rank.
        if (m_info.Index == "1")
        {
            UserRank.spriteName = m_top1;
        }
        else if(m_info.Index=="2")
        {
            UserRank.spriteName = m_top2;
        }
        else if(m_info.Index=="3")
        {
            UserRank.spriteName = m_top3;
        }
        else
        {
            UserRank.spriteName = m_topEnd;
        }
        RankNum.text = m_info.Index;
        RankNum.enabled = true;
        UserName.text = m_info.Nick;
        UserLevel.text = m_info.info;

        // An empty bonus means no reward: the button is hidden and desc is shown instead. The
        // countdown is only filled when a reward exists.
        if (m_info.bonus == string.Empty)
        {
            Btn.SetActive(false);
            BtnNoneLab.text = m_info.desc;
            BtnNoneLab.enabled = true;
        }
        else
        {
            BtnNoneLab.enabled = false;
            Btn.SetActive(true);
            UserBonus.text = "$" + m_info.bonus;
            ReflushTime();
        }
    }
    //更新头像
    public void F_StartGetIcon()
    {
        if (!m_IfIcon)
        {
            if (m_info.avatar != "0" && Resources.Load("Icon/" + m_info.avatar) != null)
            {
                Texture2D _headTexture = Resources.Load("Icon/" + m_info.avatar) as Texture2D;
                m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(UserHeadIcon, _headTexture, "FBICON" + m_info.avatar, "AllPngWH", "FBHead");
                UserHeadIcon.transform.localScale = new Vector3(76, 76, 1);
            }
            else
            {
                // Both "0" and an empty id count as no Facebook id, so no request is made.
                if (m_info.FBId != "0" && m_info.FBId != string.Empty)
                {
                    if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_info.FBId, "AllPngWH"))
                    {
                        m_IfIcon = true;
                        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(UserHeadIcon, m_info.FBId, "AllPngWH", string.Empty);
                        UserHeadIcon.transform.localScale = new Vector3(76, 76, 1);
                    }
                    else
                    {
                        if (!m_IsDownLoadIcon)
                        {
                            m_IsDownLoadIcon = true;
                            FB.API(FaceBookHelper.GetPictureURL(m_info.FBId, 64, 64), Facebook.HttpMethod.GET, Picture_Callback);
                        }
                    }
                }
            }
        }
    }
    void Picture_Callback(FBResult result)
    {
        // Only the first response is used. The flag is set before the error check, so a failed
        // request is not retried by later F_StartGetIcon calls.
        if (!m_IfIcon)
        {
            m_IfIcon = true;
            if (result.Error != null)
            {
                Debug.LogError("头像获取失败，错误信息为：" + result.Error);
                return;
            }
            Debug.Log("排行头像加载完成");
            if (UserHeadIcon != null)
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(UserHeadIcon, result.Texture, m_info.FBId, "AllPngWH", "TopFBHead");
                UserHeadIcon.transform.localScale = new Vector3(76, 76, 1);
            }
        }
    }

    /// <summary>
    /// Week and month styles read their own self-rank records; any other style reads the general
    /// one.
    /// </summary>
    void GetInfoByStyle()
    {
        if (m_styleLeft == EM_TopStyle.ThisWeek)
        {
            m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetWeekRankByIndexSelf();
        }
        else if (m_styleLeft == EM_TopStyle.ThisMonth)
        {
            m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMonthRankByIndexSelf();
        }
        else
        {
            m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRankByIndexSelf();
        }
    }
}
