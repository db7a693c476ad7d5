/*
 * Background layer for the play-table view. F_InitPlayTable loads a texture from the current
 * mission's resource pack into BGImg and scales it to 1072 by 596. OnClickPlayTable plays the
 * alpha tween forward and OnClickBackToGame plays it in reverse, while Update pins the sprite
 * alpha at 0.7 every frame.
 */
using UnityEngine;

public class PlayTableSonBG_pre : ViewBase
{
    public UISprite BGImg;
    public TweenAlpha BGAlpha;

    private bool m_PlayTableStart;
    private GameObject m_PlayTable;
    void Update()
    {
        BGImg.alpha = 0.7f;
    }

    public void F_InitPlayTable(string BG,
                                 string IconId)
    {
        safeUseDB();

        string resPackage = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(resPackage, BG);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGImg,
               BG,
               tempTexture,
                "AllPngWH",
                IconId);
        BGImg.transform.localScale = new Vector3(1072, 596, 1);
    }
    public void F_InitPlayTableFather(GameObject Obj)
    {
        m_PlayTable = Obj;

    }
    public void OnClickPlayTable()
    {
        BGAlpha.Play(true);
    }
    //第一次开始玩法界面做什么
    //第二次开始复圆节点动画
    void OnEndPlayTable()
    {
        // Alternates on each call: the first tells the panel in m_PlayTable to start, the next to
        // tear down; m_PlayTable must first be set through F_InitPlayTableFather.
        if (!m_PlayTableStart)
        {
            m_PlayTableStart = true;
            m_PlayTable.GetComponent<PlayTablePanel_pre>().OnEndPlayTableStart();
        }
        else
        {
            m_PlayTableStart = false;
            m_PlayTable.GetComponent<PlayTablePanel_pre>().OnEndPlayTableEnd();
        }
    }
    public void OnClickBackToGame()
    {
        BGAlpha.Play(false);
    }
}
