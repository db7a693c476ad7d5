/*
 * Drives the race info panel with three tabs (reward, rank and history), keyed by m_MoreType. A
 * tab click while no tab is selected stores the tab and plays MoreInfoOpen forward, leaving the
 * drawing to MoreInfoPlayEnd, which resets the scroll bars and calls ShowMoreInfo. A click on a
 * different tab while one is selected redraws at once. F_SetMorePanel shows or hides the whole
 * panel, and closing sets m_StartClose so tab clicks are ignored until MoreInfoPlayEnd clears it.
 * A RaceInfoChange event, subscribed in Start, re-runs ShowMoreInfo for the current tab.
 */
using UnityEngine;
using System;

public class RaceMorePanel_pre : ViewBase ,EventHandler
{
    //------------------    
    public UISprite Img_RewardBtnFont;//点击时图片控制
    public UISprite Img_RankBtnFont;//点击时图片控制
    public UISprite Img_HistoryBtnFont;//点击时图片控制
    
    /// <summary>
    /// All three bars are set back to 0 in MoreInfoPlayEnd, so a section shown after the tween
    /// starts from its first position.
    /// </summary>
    public UIScrollBar ScrollBar1;
    public UIScrollBar ScrollBar2;
    public UIScrollBar ScrollBar3;
    /// <summary>
    /// Only this list root also has its local x put back to 0 in MoreInfoPlayEnd; its y is kept.
    /// </summary>
    public UnityEngine.Transform ScrollBar1ListRoot;
    //-----------------
    public TweenPosition OpenCloseAnim;
    /// <summary>
    /// Expands the content area: played forward on the first tab click and backward when the panel
    /// closes.
    /// </summary>
    public TweenPosition MoreInfoOpen;
    //------------
    private bool m_StartClose = false;
    //----- 
    public RaceHistory_pre HistoryInfo;
    public RaceReward_pre RewardInfo;
    public RaceRank_pre RankInfo;
    public UnityEngine.GameObject Img_BackPanel;
    /// <summary>
    /// Hidden whenever a tween starts and shown again by MoreInfoPlayEnd or MoreInfoPlayEnd2.
    /// </summary>
    public GameObject Race2XEff;
    //--------
    EM_ShowRaceInfo m_MoreType = EM_ShowRaceInfo.None;
    //----------   
    void Start()
    {
        this.safeUseDB();
        this.RegisterEventHandle(EM_GAMEEVENT.RaceInfoChange, this);
        // m_MoreType is still None here, so this first draw only enables the three tab sprites.
        ShowMoreInfo();
    }


    void Update()
    {


    }


    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // Only RaceInfoChange is handled, and both string parameters are ignored.
        if (EventId == EM_GAMEEVENT.RaceInfoChange)
        {
            ShowMoreInfo();
        }
    }
    //-------------
    //控制面板打开关闭
    public void F_SetMorePanel(bool isShow)
    {
        // Both opening and closing clear the selected tab, so the next tab click takes the
        // MoreInfoOpen path again.
        m_MoreType = EM_ShowRaceInfo.None;

        if (!isShow)
        {
            // Blocks the three OnClick handlers until MoreInfoPlayEnd runs.
            m_StartClose = true;
            MoreInfoOpen.Play(false);

            HistoryInfo.gameObject.SetActive(isShow);
            RewardInfo.gameObject.SetActive(isShow);
            RankInfo.gameObject.SetActive(isShow);

        }
        else
        {
            // With the type just reset to None, this only re-enables the tab sprites.
            ShowMoreInfo();
            // Opening drops the old history rows and the atlas resources tagged "raceHistory", so
            // F_InitAllHistory rebuilds them on the next History selection.
            HistoryInfo.CleamAllHistoryObj();
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("raceHistory");
        }

        OpenCloseAnim.Play(isShow);
        Race2XEff.SetActive(false);

    }

    private void ShowMoreInfo()
    {
        // For None nothing but these sprites changes. History and Reward rebuild their lists on
        // every call, while Rank is only made visible and keeps what its last F_InitAllRank
        // produced.
        Img_RewardBtnFont.enabled = true;
        Img_RankBtnFont.enabled = true;
        Img_HistoryBtnFont.enabled = true;

        if (m_MoreType == EM_ShowRaceInfo.History)
        {
            Img_HistoryBtnFont.enabled = false;

            RankInfo.gameObject.SetActive(false);
            RewardInfo.gameObject.SetActive(false);
            HistoryInfo.gameObject.SetActive(true);

            HistoryInfo.F_InitAllHistory();

        }
        else
            if (m_MoreType == EM_ShowRaceInfo.Reward)
            {
                Img_RewardBtnFont.enabled = false;

                HistoryInfo.gameObject.SetActive(false);
                RankInfo.gameObject.SetActive(false);
                RewardInfo.gameObject.SetActive(true);
                RewardInfo.F_InitAllReward();

            }
            else
                if (m_MoreType == EM_ShowRaceInfo.Rank)
                {
                    Img_RankBtnFont.enabled = false;

                    HistoryInfo.gameObject.SetActive(false);
                    RewardInfo.gameObject.SetActive(false);
                    RankInfo.gameObject.SetActive(true);
                }
    }

    //-------------------
    void OnClickHistory()
    {
        // The same pattern is used in OnClickRank and OnClickReward. Clicks are ignored while
        // closing. From None the handler only stores the tab and plays the tween, and the content
        // is drawn later by MoreInfoPlayEnd. From another tab it redraws immediately. Clicking the
        // tab that is already selected does nothing.
        if (this.m_StartClose)
        {
            return;
        }


        if (m_MoreType == EM_ShowRaceInfo.None)
        {
            m_MoreType = EM_ShowRaceInfo.History;
            MoreInfoOpen.Play(true);
            Race2XEff.SetActive(false);
        }
        else if (m_MoreType != EM_ShowRaceInfo.History)
        {
            m_MoreType = EM_ShowRaceInfo.History;
            ShowMoreInfo();
        }

    }

    void OnClickRank()
    {
        if (m_StartClose)
        {
            return;
        }

        if (m_MoreType == EM_ShowRaceInfo.None)
        {
            m_MoreType = EM_ShowRaceInfo.Rank;
            MoreInfoOpen.Play(true);
            Race2XEff.SetActive(false);
        }
        else if (m_MoreType != EM_ShowRaceInfo.Rank)
        {
            m_MoreType = EM_ShowRaceInfo.Rank;
            ShowMoreInfo();
        }

    }

    void OnClickReward()
    {
        if (m_StartClose)
        {
            return;
        }


        if (m_MoreType == EM_ShowRaceInfo.None)
        {
            m_MoreType = EM_ShowRaceInfo.Reward;
            MoreInfoOpen.Play(true);
            Race2XEff.SetActive(false);
        }
        else if (m_MoreType != EM_ShowRaceInfo.Reward)
        {
            m_MoreType = EM_ShowRaceInfo.Reward;
            ShowMoreInfo();
        }

    }


    //----------------
    //播放完毕的回调
    void MoreInfoPlayEnd()
    {

        // Clearing the flag here lets tab clicks through again after a close.
        if (m_StartClose)
        {
            m_StartClose = false;

        }

        // Positions are reset before ShowMoreInfo draws, so a newly shown section does not keep
        // the previous section's scroll offset.
        ScrollBar1.scrollValue = 0;
        ScrollBar2.scrollValue = 0;
        ScrollBar3.scrollValue = 0;

        ScrollBar1ListRoot.localPosition = new Vector3(0, ScrollBar1ListRoot.localPosition.y, 0);

        ShowMoreInfo();
        Race2XEff.SetActive(true);
    }

    void MoreInfoPlayEnd2()
    {
        // Unlike MoreInfoPlayEnd, this only restores the effect: no scroll reset and no redraw.
        Race2XEff.SetActive(true);

    }


}
