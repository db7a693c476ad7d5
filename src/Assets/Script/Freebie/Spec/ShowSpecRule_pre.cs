/*
 * Shows the current mission's rule image as an alert. Start loads the image named in the slots DB
 * into SpecImg under the "Rule" atlas tag and clears the jackpot flags. Update starts the HideAnim
 * fade once three seconds have passed. Closing the alert unregisters the event handler, reports OK
 * to the alert manager and frees the "Rule" resources.
 */
using UnityEngine;
using System;

public class ShowSpecRule_pre : ViewBase,AlertHandler,EventHandler
{
    public UISprite SpecImg;
    public TweenAlpha HideAnim;
    public UISprite TransparentBG;
  
    private float m_TimeCount = 0.0f;
    private float m_MaxShowTime = 3.0f;
    private bool m_IsHideInfo = true;

    private void Start()
    {
        TransparentBG.alpha = m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowTransparent;
        m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag = false;
        m_ControlMgr.m_DBMgr.m_slotsDB.allJackPotPlaying = false;
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        string UIName = m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowImg;
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, UIName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(SpecImg, UIName, tex, "AllPngWH", "Rule");
        // The image name is consumed here, so the shared DB field is empty once the texture has
        // been loaded.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowImg = String.Empty;
    }

    void Update()
    {
        if (m_IsHideInfo)
        {
            m_TimeCount += Time.deltaTime;
            // With m_MaxShowTime at 3, this fires on the first frame where the summed deltaTime
            // reaches 3 seconds. Clearing m_IsHideInfo stops the timer, so the tween and the
            // notice event fire only once.
            if (m_TimeCount >= m_MaxShowTime)
            {
                m_IsHideInfo = false;
                HideAnim.enabled = true;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != String.Empty)
                {
                    // The notice event is sent only when a diamond bar name is set.
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndDiaMondNOtice, "0", null);
                }
            }
        }
      
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            //返回键隐藏弹窗
            case EM_GAMEEVENT.EscCloseAlert:
                break;
            default:
                break;
        }
    }



    void AllHide()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, String.Empty, String.Empty);
        // Deleting by the "Rule" tag frees the atlas resource that Start created under the same
        // tag.
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("Rule");
    }




    #region AlertInterface
    public void F_ShowAlert(string Parameter)
    {

    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        AllHide();
    }
    #endregion

}
