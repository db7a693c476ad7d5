/*
 * Builds a horizontal ring of PlayTableSon_pre panels under ChildRoot, spaced m_infoWidth apart,
 * and moves the panel at one end to the other end as the user swipes, so a short list scrolls
 * without end. F_InitPlayTable creates the panels from the comma-separated BG list, then starts
 * the background's fade. The background's OnEndPlayTable calls OnEndPlayTableStart, which places
 * the last panel left of the first and shows ChildRoot, and on its next call OnEndPlayTableEnd,
 * which destroys everything. MissionGroupMove events hide and show neighbours and move panels,
 * keeping m_MinPosX and m_MaxPosX at the outermost x positions. Touch is enabled on the panel next
 * to Parameter2, and a ScenceTouchStart event follows 0.1 seconds later.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross;
public class PlayTablePanel_pre : ViewBase, EventHandler
{
    public GameObject PlayTablePre;
    public Transform ChildRoot;
    /// <summary>
    /// Spacing in local units between panel x positions; moved panels are placed one width beyond
    /// the current minimum or maximum.
    /// </summary>
    public int m_infoWidth = 920;
    /// <summary>
    /// x of the leftmost and rightmost panel; every move shifts both by one width, so their gap
    /// stays (m_NeedGroupNum - 1) * m_infoWidth.
    /// </summary>
    private float m_MinPosX;
    private float m_MaxPosX;
    /// <summary>
    /// Panel count: the number of BG names, raised to 3 for one name and to 4 for two.
    /// </summary>
    private int m_NeedGroupNum;
    private string m_BackGround;
    private int m_indexTemp;
    private List<PlayTableSon_pre> m_PlayTableLists = new List<PlayTableSon_pre>();

    //禁止滚动延迟
    private float m_ScenceTouchStartDelay = 0.1f;
    private bool m_IfScenceTouchStartDelay;
    private float m_ScenceTouchStartDelayGo;

    private string m_PlayTableEnd = string.Empty;
    private string m_PlayTableLeft = string.Empty;
    private string m_PlayTableRight = string.Empty;
    private string[] m_PlayTableName;

    //遮罩覆盖背景
    private PlayTableSonBG_pre m_scenceBG;
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.MissionGroupMove, this);
        RegisterEventHandle(EM_GAMEEVENT.ScenceTouchStop, this);
    }
    void Update()
    {
        // Armed at the end of every MissionGroupMove, whatever Parameter1 holds; after 0.1 seconds
        // ScenceTouchStart is broadcast once.
        if (m_IfScenceTouchStartDelay)
        {
            m_ScenceTouchStartDelayGo += Time.deltaTime;
            if (m_ScenceTouchStartDelayGo > m_ScenceTouchStartDelay)
            {
                m_ScenceTouchStartDelayGo = 0;
                m_IfScenceTouchStartDelay = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceTouchStart, null, null);
            }
        }
    }
    public void F_InitPlayTable(GameObject BG, string BackGround)
    {
        safeUseDB();

        m_BackGround = BackGround;

        // Paired with the "true" that OnEndPlayTableEnd sends after teardown.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayTableInfo, "false", null);
        //初始化节点玩法
        InitAllPlayTable();

        // BG must carry PlayTableSonBG_pre; it is used by the click and back handlers and
        // destroyed together with the panels.
        m_scenceBG = BG.GetComponent<PlayTableSonBG_pre>();
        m_scenceBG.OnClickPlayTable();
    }
    void OnClickPlayTable()
    {
        m_scenceBG.OnClickPlayTable();
    }
    public void OnClickBackToGame()
    {
        ChildRoot.gameObject.SetActive(false);
        // Only when children exist is the centring reset to group 0 and the background fade played
        // in reverse.
        if (ChildRoot.GetComponent<UICenterOnChild>().transform.childCount > 0)
        {
            ChildRoot.GetComponent<UICenterOnChild>().F_SetShowGroupIndex(0, true);
            m_scenceBG.OnClickBackToGame();
        }

    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.MissionGroupMove://多节点移动
                {
                    int ShowIdex = 0;

                    //判断添加还是移除
                    if (Parameter1 == "1")//左移移除隐藏
                    {
                        // Left move: hide the panel one left of Parameter2, wrapped; e.g. with 4
                        // panels, Parameter2 0 hides panel 3.
                        m_indexTemp = int.Parse(Parameter2) - 1;
                        if (m_indexTemp < 0)
                        {
                            m_indexTemp += m_NeedGroupNum;
                        }
                        if (m_indexTemp < m_PlayTableLists.Count)
                        {
                            m_PlayTableLists[m_indexTemp].HideGroupMission();

                            //显示需要添加元素
                            m_indexTemp = int.Parse(Parameter2) + 2;
                            m_indexTemp %= m_NeedGroupNum;
                            m_PlayTableLists[m_indexTemp].ShowGroupMission();

                            //判断是否移动位置
                            m_indexTemp--;
                            if (m_indexTemp < 0)
                            {
                                m_indexTemp += m_NeedGroupNum;
                            }
                            Vector3 tempV = m_PlayTableLists[m_indexTemp].transform.localPosition;
                            // If the panel one right of Parameter2 sits at the right edge, the
                            // shown panel is moved one width past it and the window shifts right.
                            // Example with 4 panels after ShowLastGroup (0 at 0, 1 at 920, 2 at
                            // 1840, 3 at -920; min -920, max 1840): Parameter2 1 hides 0, shows 3,
                            // finds 2 at 1840 and moves 3 to 2760, giving min 0 and max 2760.
                            if (tempV.x == m_MaxPosX)
                            {
                                m_indexTemp++;
                                m_indexTemp %= m_NeedGroupNum;
                                m_PlayTableLists[m_indexTemp].transform.localPosition = new Vector3(m_MaxPosX + m_infoWidth, 0, -1);
                                m_MinPosX += m_infoWidth;
                                m_MaxPosX += m_infoWidth;
                            }

                            // Touch is enabled on the panel one right of Parameter2.
                            ShowIdex = int.Parse(Parameter2) + 1;
                            ShowIdex %= m_NeedGroupNum;
                            //禁止吃触屏事件
                            ScenceTouchStart(ShowIdex);
                        }
                    }
                    else if (Parameter1 == "-1")//右移移除显示 
                    {
                        // Mirror of the left move. From the same ShowLastGroup layout, Parameter2
                        // 0 hides panel 1 and shows panel 2. Panel 3 is found at -920, the
                        // minimum, so panel 2 moves to -1840, leaving min -1840 and max 920. Touch
                        // then goes to panel 3.
                        m_indexTemp = int.Parse(Parameter2) + 1;
                        m_indexTemp %= m_NeedGroupNum;
                        m_PlayTableLists[m_indexTemp].HideGroupMission();

                        //显示需要添加元素
                        m_indexTemp = int.Parse(Parameter2) - 2;
                        if (m_indexTemp < 0)
                        {
                            m_indexTemp += m_NeedGroupNum;
                        }
                        if (m_indexTemp < m_PlayTableLists.Count)
                        {
                            m_PlayTableLists[m_indexTemp].ShowGroupMission();
                            //判断是否移动位置
                            m_indexTemp++;
                            m_indexTemp %= m_NeedGroupNum;
                            Vector3 tempV = m_PlayTableLists[m_indexTemp].transform.localPosition;
                            if (tempV.x == m_MinPosX)
                            {
                                m_indexTemp--;
                                if (m_indexTemp < 0)
                                {
                                    m_indexTemp += m_NeedGroupNum;
                                }
                                m_PlayTableLists[m_indexTemp].transform.localPosition = new Vector3(m_MinPosX - m_infoWidth, 0, -1);
                                m_MinPosX -= m_infoWidth;
                                m_MaxPosX -= m_infoWidth;
                            }

                            ShowIdex = int.Parse(Parameter2) - 1;
                            if (ShowIdex < 0)
                            {
                                ShowIdex += m_NeedGroupNum;
                            }
                            //禁止吃触屏事件
                            ScenceTouchStart(ShowIdex);
                        }
                    }
                    //延迟吃触屏事件
                    m_IfScenceTouchStartDelay = true;
                }
                break;
            case EM_GAMEEVENT.ScenceTouchStop:
                ScenceTouchStop();
                break;
        }
    }

    private void ScenceTouchStop()
    {
        // Loops to m_NeedGroupNum, so the list must hold one panel per group.
        for (int i = 0; i < m_NeedGroupNum; i++)
        {
            m_PlayTableLists[i].ScenceTouchStop();
        }
    }
    private void ScenceTouchStart(int index)
    {
        m_PlayTableLists[index].ScenceTouchStart();
    }
    public void OnEndPlayTableStart()
    {
        ShowLastGroup();
        ChildRoot.gameObject.SetActive(true);

    }
    public void OnEndPlayTableEnd()
    {
        DestroyAllPlayTable();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayTableInfo, "true", null);
    }
    private void DestroyAllPlayTable()
    {
        // Frees atlas resources selected by the m_BackGround string, then destroys the panels and
        // the background object.
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr(m_BackGround, false);
        for (int i = 0; i < m_PlayTableLists.Count; i++)
        {
            Destroy(m_PlayTableLists[i].gameObject);
        }
        m_PlayTableLists.Clear();

        Destroy(m_scenceBG.gameObject);
    }
    private void InitAllPlayTable()
    {
        m_PlayTableName = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayerTable.BG.Split(',');
        m_PlayTableEnd = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayerTable.End;
        m_PlayTableLeft = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayerTable.Left;
        m_PlayTableRight = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayerTable.Right;

        // Split returns at least one element, so the count is at least 1; padding one or two names
        // to 3 or 4 panels leaves a neighbour on each side of the centred panel.
        m_NeedGroupNum = m_PlayTableName.Length;
        if (m_NeedGroupNum == 1)
        {
            m_NeedGroupNum = 3;
        }
        if (m_NeedGroupNum == 2)
        {
            m_NeedGroupNum = 4;
        }

        m_PlayTableLists.Clear();
        for (int i = 0; i < m_NeedGroupNum; i++)
        {
            InitPlayTable(i);
        }
        m_MinPosX = 0;
        // Example: 4 panels at 920 spacing sit at 0, 920, 1840 and 2760, so max is 2760.
        m_MaxPosX = (m_NeedGroupNum - 1) * m_infoWidth;
    }
    private void InitPlayTable(int index)
    {
        GameObject obj = Instantiate(PlayTablePre) as GameObject;

        PlayTableSon_pre tempInfo = obj.GetComponent<PlayTableSon_pre>();
        if (tempInfo != null)
        {
            // With two names the panels alternate: indices 0 to 3 get names 0, 1, 0, 1.
            if (m_PlayTableName.Length == 1)
            {
                tempInfo.F_InitPlayTable(m_PlayTableName[0],//
                                         m_PlayTableEnd,//
                                         m_PlayTableLeft,//
                                         m_PlayTableRight,
                                         m_BackGround);
            }
            else if (m_PlayTableName.Length == 2)
            {
                tempInfo.F_InitPlayTable(m_PlayTableName[index % 2],//
                                         m_PlayTableEnd,//
                                         m_PlayTableLeft,//
                                         m_PlayTableRight,
                                         m_BackGround);
            }
            else
            {
                tempInfo.F_InitPlayTable(m_PlayTableName[index],//
                                         m_PlayTableEnd,//
                                         m_PlayTableLeft,//
                                         m_PlayTableRight,
                                         m_BackGround);
            }
            // Only instances carrying PlayTableSon_pre are added, so a list index matches its
            // creation index only while every instance carries it; the object is still parented
            // and placed either way.
            m_PlayTableLists.Add(tempInfo);
        }
        else
        {
            Debug.LogError("PlayTable序号为：" + index);
        }
        obj.name = "MissionGroup_" + index;
        obj.transform.parent = ChildRoot;
        obj.transform.localPosition = new Vector3(//
                                                    m_infoWidth * index,//
                                                    0,//
                                                   -1);
        obj.transform.localScale = new Vector3(1, 1, 1);
    }
    //重排置顶元素
    private void ShowLastGroup()
    {
        int indexTemp = 0;
        UICenterOnChild UICenter = ChildRoot.GetComponent<UICenterOnChild>();
        if (UICenter != null)
        {
            // Runs only while panel 0 is at m_MinPosX, as right after InitAllPlayTable. The last
            // panel moves to -m_infoWidth so panel 0 has a left neighbour, the window shifts left
            // by one width, panels last, 0 and 1 are shown, and touch is enabled on 0.
            if (m_PlayTableLists[indexTemp].transform.localPosition.x == m_MinPosX)
            {
                m_PlayTableLists[m_NeedGroupNum - 1].transform.localPosition = new Vector3(-m_infoWidth, 0, -1);
                m_MinPosX -= m_infoWidth;
                m_MaxPosX -= m_infoWidth;

                m_PlayTableLists[m_NeedGroupNum - 1].ShowGroupMission();
                m_PlayTableLists[indexTemp].ShowGroupMission();
                m_PlayTableLists[indexTemp + 1].ShowGroupMission();
                m_PlayTableLists[indexTemp].ScenceTouchStart();
            }
        }
    }
}
