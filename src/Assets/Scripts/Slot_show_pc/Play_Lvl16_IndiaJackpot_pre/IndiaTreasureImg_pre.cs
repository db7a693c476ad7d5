/*
 * Loads the "jackpot" texture from the current mission's resource pack and, only when it exists,
 * applies it to UpImgSprite through the atlas manager and resizes the sprite to pixel size.
 */
using UnityEngine;

public class IndiaTreasureImg_pre : ViewBase
{
    
    public UISprite UpImgSprite;
    // Use this for initialization
	void Start ()
    {
        safeUseDB();
        Init();
	}

    void Init()
    {
        string name = "jackpot";
        string ParentName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D temp = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(ParentName, name);
        if (temp!=null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(UpImgSprite, name, temp, "AllPngWH", "line");
            UpImgSprite.MakePixelPerfect();
        }
    }
}
