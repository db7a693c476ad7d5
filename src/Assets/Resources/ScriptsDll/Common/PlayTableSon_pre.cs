/*
 * Shows one page of the pay table. F_InitPlayTable fills the page, end and two arrow sprites with
 * images from the current machine's resource pack. The other methods show or hide the page and
 * turn its touch collider on or off.
 */
using UnityEngine;

/// <summary>
/// 赔率表的一页：页面、结尾、左右箭头的图片来自机器的资源包(图集标记为赔率表的背景名，结束时一起释放)
/// </summary>
public class PlayTableSon_pre : ViewBase
{
    public UISprite PageImg;
    public UISprite EndImg;
    public UISprite LeftImg;
    public UISprite RightImg;
    public GameObject Main;
    public BoxCollider TouchBox;

    public void F_InitPlayTable(string BG, string End, string Left, string Right, string Tag)
    {
        // This runs first because LoadImg reads m_ControlMgr, which is still null if no manager
        // has been found yet.
        safeUseDB();
        LoadImg(PageImg, BG, Tag);
        LoadImg(EndImg, End, Tag);
        LoadImg(LeftImg, Left, Tag);
        LoadImg(RightImg, Right, Tag);
    }

    private void LoadImg(UISprite Sprite, string ResName, string Tag)
    {
        // The pack name is the current machine's name, so V_NowMission must be set before a page
        // is filled.
        string resPackage = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D texture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(resPackage, ResName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Sprite, ResName, texture, "AllPngWH", Tag);
    }

    public void HideGroupMission()
    {
        Main.SetActive(false);
    }

    public void ShowGroupMission()
    {
        Main.SetActive(true);
    }

    /// <summary>
    /// 这一页开始接收触屏
    /// </summary>
    public void ScenceTouchStart()
    {
        TouchBox.enabled = true;
    }

    /// <summary>
    /// 拖动时各页不接收触屏
    /// </summary>
    public void ScenceTouchStop()
    {
        TouchBox.enabled = false;
    }
}
