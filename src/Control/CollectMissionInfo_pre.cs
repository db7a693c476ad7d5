/*
 * Fills one collect-mission row with its extra bonus, claim button state and up to five reward
 * slots. It reads two lists from the level DB: the collect mission list, and a flat bonus list
 * that holds five entries per mission. F_InitCollectMisInfo must run first, because it stores the
 * parent object and mission index that OnClickRankClose later uses to send the mission's level to
 * the parent.
 */
using UnityEngine;

public class CollectMissionInfo_pre : ViewBase
{

    public UILabel[] CollectListLab;
    public UISprite[] CollectListSprite;
    public UISprite[] CollectListSpriteBG;
    public UILabel CollectLv;
    public UILabel CollectBonus;

    public UISprite CollectSprite;
    public BoxCollider CollectBox;

    GameObject m_Father;
    int m_index;

    string CollectYes = "collect";
    string CollectNo = "collectHui";
    string Collected = "collected";
    /// <summary>
    /// Number of reward slots per mission and the stride into V_CollectMissionBonus, so the three
    /// slot arrays need at least this many elements.
    /// </summary>
    int m_CollectCount = 5;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //初始化任务数据
    public void F_InitCollectMisInfo(GameObject Father,int index)
    {
        m_Father = Father;
        m_index = index;
        CollectBonus.text = m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMission[index].m_ExtraBonus.ToString("n0");

        // Example: index 2 gives _StartPos 10, so this mission reads bonus entries 10 to 14.
        int _StartPos = index * m_CollectCount;

        // The button is claimable only when the mission is not yet collected and all five of its
        // bonus entries exist. With 13 entries and index 2 (which needs 15), the greyed sprite
        // shows whatever m_IfCollect says.
        if (!m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMission[index].m_IfCollect && m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus.Count >= _StartPos + m_CollectCount)
        {
            CollectSprite.spriteName = CollectYes;
            CollectBox.enabled = true;
        }
        else if (m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus.Count >= _StartPos + m_CollectCount)
        {
            CollectSprite.spriteName = Collected;
            CollectBox.enabled = false;
        }
        else
        {
            CollectSprite.spriteName = CollectNo;
            CollectBox.enabled = false;
        }

        // A partly filled range, e.g. count 13 and start 10, fills slots 0 to 2 and leaves the
        // other slots as they were. A count of exactly 15 also lands here and fills all five.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus.Count > _StartPos && m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus.Count <= _StartPos + m_CollectCount)
        {
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus.Count - _StartPos; i++)
            {
                CollectListLab[i].text = m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus[i + _StartPos].m_SpriteBonus.ToString("n0");
                CollectListSprite[i].spriteName = m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus[i + _StartPos].m_SpriteName;
                CollectListLab[i].enabled = true;
                CollectListSprite[i].enabled = true;
                CollectListSpriteBG[i].enabled = true;
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus.Count > _StartPos + m_CollectCount)
        {
            for (int i = 0; i < m_CollectCount; i++)
            {
                CollectListLab[i].text = m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus[i + _StartPos].m_SpriteBonus.ToString("n0");
                CollectListSprite[i].spriteName = m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMissionBonus[i + _StartPos].m_SpriteName;
                CollectListLab[i].enabled = true;
                CollectListSprite[i].enabled = true;
                CollectListSpriteBG[i].enabled = true;
            }
            
        }
    }

    void OnClickRankClose()
    {
        // DontRequireReceiver keeps the call silent if the parent has no such handler.
        m_Father.SendMessage("OnClickRankClose", m_ControlMgr.m_DBMgr.m_LvDB.V_CollectMission[m_index].m_LV, SendMessageOptions.DontRequireReceiver);
    }


}
