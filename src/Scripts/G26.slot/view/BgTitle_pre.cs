/*
 * Sets the mission's background title sprite, then builds one sprite object per comma-separated
 * name in V_BgTitleList. After that it shows those objects one at a time, switching every 20
 * seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class BgTitle_pre : ViewBase {
	public UISprite BGTitle;
	public GameObject BGTitleListPre;

	private string m_BgTitle;
	private string[] m_BgTitleList;
	private List<GameObject>m_TitleObjList = new List<GameObject>();
	private bool m_StartMove;
	private int index;

    private float m_StartMoveAll = 20f;
	/// <summary>
	/// Starts equal to m_StartMoveAll, so the first Update after InitBgTitle switches at once, to
	/// title 0.
	/// </summary>
	private float m_StartMoveGo = 20f;
	private void Start(){
		base.safeUseDB ();
		InitBgTitle ();
	}

	//监视是否可以移动
	private void Update(){
		if (m_StartMove) {
			m_StartMoveGo += Time.deltaTime;
			if(m_StartMoveGo >= m_StartMoveAll){
				m_StartMoveGo = 0;
				ChangeTitleList();
				index++;
				index %= (m_BgTitleList.Length);
                
            }
		}
	}
   
    //改变标题
    private void ChangeTitleList() {
        // With only one title nothing is toggled; an empty list still splits into one entry.
        // Otherwise every title is hidden and only entry index is shown, so three titles show 0,
        // 1, 2, 0 at 20-second steps.
        if (m_TitleObjList.Count >= (index + 1) && m_TitleObjList.Count > 1) {
			for(int i = 0; i< m_TitleObjList.Count; ++i){
				m_TitleObjList[i].SetActive(false);
			}
			m_TitleObjList[index].SetActive(true);
		}
	}

	//初始标题
	public void InitBgTitle(){
		//设置BG标题
		m_BgTitle = m_ControlMgr.m_DBMgr.m_slotsDB.V_BgTitle;
		m_BgTitleList = m_ControlMgr.m_DBMgr.m_slotsDB.V_BgTitleList.Split (',');
		string DBimgName = m_BgTitle;
		string PackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		Texture2D texture =m_ControlMgr.m_ResHelper.F_GetTextureInResPack( PackName, DBimgName);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack (BGTitle, DBimgName,texture, "AllPngWH", string.Empty);
		BGTitle.MakePixelPerfect ();

        for (int i = 0; i < m_BgTitleList.Length; i++)
        {
            // Every copy is parented to this object and placed at the same local position, so the
            // titles stack on one spot.
            GameObject obj = (GameObject)GameObject.Instantiate(BGTitleListPre);
            obj.name = "BgTitle";
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.parent = this.transform;
            obj.transform.localPosition = new Vector3(0f, 380f, -1f);
            UISprite sprite = obj.GetComponent<UISprite>();
            DBimgName = m_BgTitleList[i];
            texture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(PackName, DBimgName);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(sprite, DBimgName, texture, "AllPngWH", string.Empty);
            sprite.MakePixelPerfect();
            this.m_TitleObjList.Add(obj);
        }
       
		m_StartMove = true;
	}
}
