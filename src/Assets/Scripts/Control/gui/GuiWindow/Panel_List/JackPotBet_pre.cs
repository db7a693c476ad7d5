/*
 * Shows the current mission's jackpot bet options and its icon. On Start each label shows a bet
 * multiplied by the mission's OpenRule. The icon comes from the first bundled atlas that has a
 * sprite named after the mission, or otherwise from a downloaded PNG. Each of the four click
 * handlers sets the player's bet to one JackpotBet entry, then closes the window, which reports
 * forgo and releases icon-tagged atlas resources.
 */
using UnityEngine;

public class JackPotBet_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel[] JackpotLab;//jackpot的界面
    public UIAtlas[] PrefabIconAtlas;//为了做watch ad 关卡物品icon的图集
    public UISprite MissionIcon;//存储图标的容器
    #region 窗体接口

    public void F_ShowAlert(string Parameter)
    {
    }

    public void F_ClosedAlert()
    {
    }
    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnClickClose()
    {

        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
        // Frees the atlas that ShowMissionIcon may have built under the "icon" tag.
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("icon", false);
    }
    #endregion

    #region Unity方法
    // Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        ShowMissionIcon();
        for (int i = 0; i < JackpotLab.Length; i++)
        {
            // Example: a bet of 500 with OpenRule 3 shows "1,500" under en-US formatting.
            // JackpotLab cannot be longer than JackpotBet.
            JackpotLab[i].text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet[i] * m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule).ToString("n0");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion 

    #region Event事件
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
           
        }
    }
    #endregion 

    #region 展示关卡image的方法
    private void ShowMissionIcon()
    {
        // The mission name is used directly as the sprite name and as the PNG file name.
        string iconName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        bool IsHave = false;
        //在自己特定的大图上检测是否能找到预制图片的名字

        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(iconName))
            {
                IsHave = true;
            }
        }

        if (IsHave)
        {
            // The first atlas that contains the sprite wins, even when several do.
            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(iconName))
                {
                    MissionIcon.atlas = PrefabIconAtlas[i];
                    break;
                }
            }
            MissionIcon.spriteName = iconName;
        }
        else
        {
            //在后台icon的下载文件下查找
            string imgName = "icon/" + iconName + ".png";
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(imgName))
            {

                Texture2D texture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(imgName);
                // Builds an atlas from the loaded texture and assigns it to MissionIcon under the
                // "icon" tag that OnClickClose later removes.
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, imgName, texture, "AllPngWH", "icon");
            }
        }
    }
    #endregion

    #region 点击事件处理
    //点击
    private void OnClick0()
    {
        // Each OnClickN uses bet slot N, so JackpotBet needs at least four entries.
        m_ControlMgr.m_DBMgr.m_slotsDB.F_SetPlayerBet(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet[0]);
        OnClickClose();
    }
    //点击
    private void OnClick1()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.F_SetPlayerBet(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet[1]);
        OnClickClose();
    }
    //点击
    private void OnClick2()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.F_SetPlayerBet(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet[2]);
        OnClickClose();
    }
    //点击
    private void OnClick3()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.F_SetPlayerBet(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet[3]);
        OnClickClose();
    }
    #endregion
}
