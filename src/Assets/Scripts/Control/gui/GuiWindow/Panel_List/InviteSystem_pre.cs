/*
 * Drives the friend-invite window, which has two lists built from the level DB: a ranked friend
 * list with gift rows, and a two-column grid of friends who can be invited. Start either requests
 * the sorted friend list or, without a Facebook login, starts a friend fetch or a login. Result
 * events reach HandleEventMsg, which switches panels and builds the lists. Row avatars load
 * lazily, up to ten around the scroll position, once after a list is built and again after each
 * drag ends. m_FBIDRealInviteList holds the keys to send: the public OnAddInvite and
 * OnRemoveInvite change it, and OnClickInvite sends it. Closing destroys both lists and releases
 * avatar-tagged resources.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;


public class InviteSystem_pre : ViewBase, AlertHandler, EventHandler
{
    #region 界面控件
    public Transform GiftsListRoot;//一个节点
    public GameObject GiftsItemObj;//一个预制件

    public UIDraggablePanel GiftsDragPanel;//礼物列表的scrollbar
    public Transform InviteListRoot;//一个节点
    public GameObject InviteItemObj;//一个预制件
    public UISprite InviteSelectAll;//邀请好友界面的全选按钮
    public UIDraggablePanel InviteDragPanel;//邀请好友列表的scrollbar
    public GameObject LoadingAnim;
    public UILabel FBNum1;
    public UILabel FBNum2;
    public GameObject NoFbPanel;
    public GameObject FbPanel;
    public GameObject FriendPanel;
    public GameObject InvitePanel;//邀请面板
    public GameObject InviteEnd;//邀请完成面板
    #endregion
    #region 定义变量
    /// <summary>
    /// Scratch holder for the entry ShowGiftsList is reading. After the loop it keeps only the last
    /// entry.
    /// </summary>
    private FBFriendSort tempFBFriendSort;
    
    //礼物界面列表的参数
    public bool ifTest = true;
    /// <summary>
    /// Gift rows sit at 150 - 100 * index, so the row at index 3 is at y -150.
    /// </summary>
    private float m_BagListStartY = 150;//初始位置
    private float m_BagItemH = 100;//每个Item的高度
    //如果列表超出范围，需要添加拖动
    private int m_BagMaxnum = 4;//最大可见个数
    private List<GameFriendInfo_pre> m_GiftsInfoScr = new List<GameFriendInfo_pre>();//一个存储所有信息的脚本


    //邀请界面列表参数
    private float m_InviteListStartX = -207;//初始位置x
    /// <summary>
    /// Grid origin. Column 0 starts at x -207 and each further column adds 414.
    /// </summary>
    private float m_InviteListStartY = 150;//初始位置y
    private float m_InviteItemW = 414;//每个Item的宽度
    private float m_InviteItemH = 100;//每个Item的高度
    private int m_InviteRowIndex;//行
    private int m_InviteColIndex;//列
    /// <summary>
    /// With two per row, cell i goes to row i / 2 and column i % 2.
    /// </summary>
    private int m_InviteRowMaxNum = 2;//每行最大个数
    //如果列表超出范围，需要添加拖动
    private int m_InviteMaxNum = 8;//最大可见个数
    /// <summary>
    /// Count of grid cells created so far. CreateInfo uses it for placement, and CleanAllInviteScr
    /// resets it.
    /// </summary>
    private int m_Inviteindex = 0;

    /// <summary>
    /// Every friend key shown in the grid, in the order the cells were built.
    /// </summary>
    private List<string> m_FBIDInviteList = new List<string>();//列表中邀请的列表（所有好友）
    /// <summary>
    /// The keys that will actually be sent. Select-all, OnAddInvite and OnRemoveInvite change it.
    /// </summary>
    private List<string> m_FBIDRealInviteList = new List<string>();//列表中真正邀请的列表
    private List<InviteInfo_pre> m_inviteInfoScr = new List<InviteInfo_pre>();//一个存储所有邀请界面信息的脚本

    #endregion

    public void F_ShowAlert(string Parameter)
    {
      
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }
    #region Unity方法

    private void Start()
    {
        safeUseDB();

        // int.Parse throws if the bonus string is not an integer. The "n0" format adds
        // culture-specific grouping, so 5000 shows as "5,000" under en-US.
        FBNum1.text = int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0");
        FBNum2.text = int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0");
        // The branch is taken when the DB reports a Facebook login or when ifTest is set.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin || ifTest)//判断是否已经登录过
        {
            // These six registrations happen only in this branch. In the else branch the window
            // gets none of the result events handled below.
            RegisterEventHandle(EM_GAMEEVENT.GetFBFriendOK, this);
            RegisterEventHandle(EM_GAMEEVENT.GetFBFriendNotOK, this);

            RegisterEventHandle(EM_GAMEEVENT.InviteSuccessOk, this);
            RegisterEventHandle(EM_GAMEEVENT.InviteSuccessNotOk, this);

            RegisterEventHandle(EM_GAMEEVENT.FriendListSortOk, this);
            RegisterEventHandle(EM_GAMEEVENT.FriendListSortNotOk, this);

            LoadingAnim.SetActive(true);
            // The outcome comes back as FriendListSortOk or FriendListSortNotOk.
            m_ControlMgr.m_DBMgr.m_LvDB.F_GetFBFriendSort();
        }
        else
        {
            // Without a login this either fetches friends or starts Facebook login, and shows the
            // no-login panel.
            OnClickInviteFriend();
            NoFbPanel.SetActive(true);
        }
    }

    #endregion
    #region Event事件
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            // The friend fetch succeeded, so the invite grid is built from the DB friend map.
            case EM_GAMEEVENT.GetFBFriendOK:
                LoadingAnim.SetActive(false);
                InvitePanel.SetActive(true);
                ShowFriendList();
                break;
            // Shows the ranked list if it has entries, otherwise the Facebook panel, and then asks
            // the phone helper for its default invite flow.
            case EM_GAMEEVENT.GetFBFriendNotOK:
                LoadingAnim.SetActive(false);
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum > 0)
                {
                    FriendPanel.SetActive(true);
                    FbPanel.SetActive(false);
                }
                else
                {
                    FriendPanel.SetActive(false);
                    FbPanel.SetActive(true);
                }
                m_ControlMgr.m_PhoneHelper.F_FBInvitFriendDefault();
                break;

            // The completion panel replaces both lists, and a social tracking event is sent.
            case EM_GAMEEVENT.InviteSuccessOk:
                FbPanel.SetActive(false);
                FriendPanel.SetActive(false);
                InviteEnd.SetActive(true);
                m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb", "invite", "socil_invite");
                break;
            case EM_GAMEEVENT.InviteSuccessNotOk:
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum > 0)
                {
                    FriendPanel.SetActive(true);
                    FbPanel.SetActive(false);
                }
                else
                {
                    FriendPanel.SetActive(false);
                    FbPanel.SetActive(true);
                }
                break;



            // The gift list is built only when there is at least one ranked friend.
            case EM_GAMEEVENT.FriendListSortOk:
                LoadingAnim.SetActive(false);
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum > 0)
                {
                    FriendPanel.SetActive(true);
                    FbPanel.SetActive(false);
                    ShowGiftsList();
                }
                else
                {
                    FriendPanel.SetActive(false);
                    FbPanel.SetActive(true);
                }
                break;
            case EM_GAMEEVENT.FriendListSortNotOk:
                // Sends the same sort request again. The loading animation stays on until an Ok
                // result hides it.
                m_ControlMgr.m_DBMgr.m_LvDB.F_GetFBFriendSort();
                break;
        }
    }
    #endregion
    void Update()
    {
    }

    /// <summary>
    /// If logged in, hides both panels and shows loading while friends are fetched; the result
    /// arrives as GetFBFriendOK or GetFBFriendNotOK. Otherwise it starts a login with no callback.
    /// </summary>
    private void OnClickInviteFriend()
    {
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            FbPanel.SetActive(false);
            FriendPanel.SetActive(false);
            LoadingAnim.SetActive(true);
            m_ControlMgr.m_FbHelper.FB_GetUserFriend();
        }
        else
        {
            m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
        }
    }

    /// <summary>
    /// Leaves the completion panel for the friend panel when ranked friends exist, or the Facebook
    /// panel when none do.
    /// </summary>
    private void OnClickInviteOK()
    {
        InviteEnd.SetActive(false);
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum > 0)
        {
            FriendPanel.SetActive(true);
            FbPanel.SetActive(false);
        }
        else
        {
            FriendPanel.SetActive(false);
            FbPanel.SetActive(true);
        }

    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnClickClose()
    {
        // Unregistering first stops further DB events from reaching the window while its lists are
        // destroyed.
        UnregisterObjEvent(this);
        // Releases resources that the atlas manager holds under the FBHead tag.
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FBHead", true);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
        CleanAllGiftsScr();
        CleanAllInviteScr();
    }
    #region 全选
    private void OnClickInviteSelectAll()
    {
        // The select-all sprite being enabled means that everything is selected.
        bool isEnble = InviteSelectAll.enabled;
        if (isEnble)
        {
            InviteSelectAll.enabled = false;

            for (int i = 0; i < m_inviteInfoScr.Count; i++)
            {
                m_inviteInfoScr[i].OnClickYes();
            }

            // Clearing after the per-item calls leaves the send list empty, whatever those calls
            // change.
            m_FBIDRealInviteList.Clear();
        }
        else
        {
            // Clearing first means that only entries added during or after the OnClickAdd calls
            // remain.
            m_FBIDRealInviteList.Clear();
            InviteSelectAll.enabled = true;
            for (int i = 0; i < m_inviteInfoScr.Count; i++)
            {
                m_inviteInfoScr[i].OnClickAdd();
            }
        }
    }
    #endregion
    #region 邀请

    /// <summary>
    /// 发送邀请
    /// </summary>
    private void OnClickInvite()
    {
        // Nothing is sent and nothing changes when no key is selected.
        if (m_FBIDRealInviteList.Count > 0)
        {
            string[] tempKey = m_FBIDRealInviteList.ToArray();

            string str = "发送到facebook的:" + string.Join(",", tempKey);

            Debug.LogError(str);
            // All selected keys are sent in one call. The grid is then hidden and destroyed, which
            // also empties both key lists.
            m_ControlMgr.m_PhoneHelper.F_FBInvitFriend(tempKey);
            InvitePanel.SetActive(false);
            CleanAllInviteScr();
        }

    }
    #endregion
   
   
    #region 礼物潜规则的方法
    private void ShowGiftsList()
    {
        // Each ranked entry is read by index from the DB and gets one row at that index.
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum; i++)
        {
            tempFBFriendSort = m_ControlMgr.m_DBMgr.m_LvDB.F_GetFriendSortByIndex(i);
            CreateGiftsInfo(i, tempFBFriendSort.LV, tempFBFriendSort.FBID, tempFBFriendSort.nick, gameObject);
            Debug.Log("好友等级："+ tempFBFriendSort.LV);
        }
        //如果列表超出范围，需要添加拖动
        if (m_GiftsInfoScr.Count > m_BagMaxnum)
        {
            GiftsDragPanel.enabled = true;
        }
        else
        {
            GiftsDragPanel.enabled = false;
        }
        // Scrolls to the top and sets this method as the only drag-finished handler before the
        // first avatar load.
        GiftsDragPanel.verticalScrollBar.scrollValue = 0;
        GiftsDragPanel.onDragFinished = OnDragStopGifts;
        OnDragStopGifts();
    }

    /// <summary>
    /// 根据index生成界面
    /// </summary>
    /// <param name="index"></param>
    private void CreateGiftsInfo(int index, int level, string key, string name, GameObject parent)
    {
        GameObject sort = (GameObject)GameObject.Instantiate(GiftsItemObj);
        sort.name = "Invite_" + index;
        sort.transform.parent = GiftsListRoot;
        sort.transform.localScale = new Vector3(1, 1, 1);
        // Rows are placed by index alone, so row 2 sits at 150 - 200 = -50.
        sort.transform.localPosition = new Vector3(0, m_BagListStartY - m_BagItemH * index, -1);
        GameFriendInfo_pre sortScr = sort.GetComponent<GameFriendInfo_pre>();
        if (sortScr != null)
        {
            sortScr.F_initGiftsInfo(level, key, name, parent);
            m_GiftsInfoScr.Add(sortScr);
        }
    }

    /// <summary>
    /// 当正在拖动列表的时候，以及拖动停止时。  两种方式都需要开始检测icon
    /// 每帧Load一个头像
    /// </summary>
    private void OnDragStopGifts()
    {
        int minItemNum;
        // Picks a window of ten rows that starts near the scroll fraction. Example: with 25 rows
        // and scrollValue 0.5, ceil(12.5) gives 13, which does not exceed 15, so rows 13 to 22
        // load.
        minItemNum = Mathf.CeilToInt(GiftsDragPanel.verticalScrollBar.scrollValue * m_GiftsInfoScr.Count);
        if (minItemNum < 0) minItemNum = 0;
        else if (minItemNum > m_GiftsInfoScr.Count - 10)
            minItemNum = m_GiftsInfoScr.Count - 10;
        int maxItemNum = minItemNum + 10;

        // Handles short lists. Example: with 4 rows the start becomes -6, then 0, and the end is
        // capped at 4, so rows 0 to 3 load.
        if (minItemNum < 0) minItemNum = 0;
        if (maxItemNum >= m_GiftsInfoScr.Count) maxItemNum = m_GiftsInfoScr.Count;
        for (int i = minItemNum; i < maxItemNum; i++)
        {
            m_GiftsInfoScr[i].F_StartGetIcon();
        }
    }


    /// <summary>
    /// 销毁
    /// </summary>
    private void CleanAllGiftsScr()
    {
        //把添加到的拖动事件去掉
        GiftsDragPanel.onDragFinished -= OnDragStopGifts;
        // Destroys each row's GameObject, then empties the script list so the next build starts
        // from index 0.
        for (int i = 0, imax = m_GiftsInfoScr.Count; i < imax; i++)
        {
            Destroy(m_GiftsInfoScr[i].gameObject);
        }
        m_GiftsInfoScr.Clear();
    }

    #endregion
    #region 邀请潜规则的方法
    private void ShowFriendList()
    {
        // Keys are copied into a list first, so the grid order follows this enumeration of
        // V_Friend.
        foreach (string key in m_ControlMgr.m_DBMgr.m_LvDB.V_Friend.Keys)
        {
            m_FBIDInviteList.Add(key);
        }
        foreach (string key in m_FBIDInviteList)
        {
            // Element 0 of each friend entry is passed as the name and element 1 as the url.
            CreateInfo(key, m_ControlMgr.m_DBMgr.m_LvDB.V_Friend[key][0], m_ControlMgr.m_DBMgr.m_LvDB.V_Friend[key][1], gameObject);
        }
        //如果列表超出范围，需要添加拖动
        if (m_FBIDInviteList.Count > m_InviteMaxNum)
        {
            InviteDragPanel.enabled = true;
        }
        else
        {
            InviteDragPanel.enabled = false;
        }

        // Starts at the top, registers the drag handler and loads the first avatar window at once.
        InviteDragPanel.verticalScrollBar.scrollValue = 0;
        InviteDragPanel.onDragFinished = OnDragStopInvite;
        OnDragStopInvite();
        // Every friend key is copied into the send list, so all friends start out selected.
        for (int i = 0; i < m_FBIDInviteList.Count; i++)
        {
            m_FBIDRealInviteList.Add(m_FBIDInviteList[i]);
        }
    }
    /// <summary>
    /// 根据index生成界面
    /// </summary>
    /// <param name="index"></param>
    private void CreateInfo(string key, string name, string url, GameObject parent)
    {
        // Example: cell 5 is row 2 and column 1, so it is placed at x 414 - 207 = 207 and y 150 -
        // 200 = -50.
        m_InviteRowIndex = m_Inviteindex / m_InviteRowMaxNum;
        m_InviteColIndex = m_Inviteindex % m_InviteRowMaxNum;

        float startClomn = m_InviteColIndex * m_InviteItemW + m_InviteListStartX;
        float startRow = m_InviteListStartY - m_InviteRowIndex * m_InviteItemH;
        GameObject sort = (GameObject)GameObject.Instantiate(InviteItemObj);
        sort.name = "Invite_" + m_Inviteindex;
        sort.transform.parent = InviteListRoot;
        sort.transform.localPosition = new Vector3(startClomn, startRow, -1);
        sort.transform.localScale = new Vector3(1, 1, 1);
        InviteInfo_pre sortScr = sort.GetComponent<InviteInfo_pre>();
        if (sortScr != null)
        {
            sortScr.F_initInviteInfo(key, name, url, parent);
            m_inviteInfoScr.Add(sortScr);
        }
        else
        {
            // A cell without an InviteInfo_pre is still created and counted, but it gets no script
            // entry.
            Debug.LogError("没有找到sort脚本");
        }
        // Incremented even when the script is missing, so the next cell still moves to a new grid
        // slot.
        m_Inviteindex++;
    }
    /// <summary>
    /// 当正在拖动列表的时候，以及拖动停止时。  两种方式都需要开始检测icon
    /// 每帧Load一个头像
    /// </summary>
    private void OnDragStopInvite()
    {

        int minItemNum;
        // Uses the same ten-row window as OnDragStopGifts, applied to the invite grid's scripts.
        minItemNum = Mathf.CeilToInt(InviteDragPanel.verticalScrollBar.scrollValue * m_inviteInfoScr.Count);
        if (minItemNum < 0) minItemNum = 0;
        else if (minItemNum > m_inviteInfoScr.Count - 10) minItemNum = m_inviteInfoScr.Count - 10;
        int maxItemNum = minItemNum + 10;

        if (minItemNum < 0) minItemNum = 0;
        if (maxItemNum >= m_inviteInfoScr.Count) maxItemNum = m_inviteInfoScr.Count;
        for (int i = minItemNum; i < maxItemNum; i++)
        {
            m_inviteInfoScr[i].F_StartGetIcon();
        }
    }
    /// <summary>
    /// 销毁
    /// </summary>
    private void CleanAllInviteScr()
    {
        InviteDragPanel.onDragFinished -= OnDragStopInvite;//把添加到的拖动事件去掉
        // Resetting the cell counter makes the next build start at the top-left slot.
        m_Inviteindex = 0;
        m_FBIDInviteList.Clear();
        m_FBIDRealInviteList.Clear();
        for (int i = 0, imax = m_inviteInfoScr.Count; i < imax; i++)
        {
            Destroy(m_inviteInfoScr[i].gameObject);
        }
        m_inviteInfoScr.Clear();
    }
    /// <summary>
    /// 邀请列表删除
    /// </summary>
    public void OnRemoveInvite(string key)
    {
        // Removes only the first matching key. A key that is not in the list is ignored.
        m_FBIDRealInviteList.Remove(key);
    }

    /// <summary>
    /// 邀请列表添加
    /// </summary>
    public void OnAddInvite(string key)
    {
        m_FBIDRealInviteList.Add(key);
    }
    #endregion
}
