/*
 * Loads the current mission's wild animation atlas into JumpWildBg on Start, then sizes the sprite
 * to its pixel dimensions.
 */
using UnityEngine;

public class JumpWildAnim_pre : ViewBase
{
    public UISprite JumpWildBg;
    public UIAtlas WildAtlas;

    // Use this for initialization
    void Start()
    {
        safeUseDB();
        string resName = "WildAnim";
        JumpWildBg.atlas = InitWildAnimRes(resName, WildAtlas, false, false);
        JumpWildBg.MakePixelPerfect();
    }
    /// <summary>
    /// Reuses an atlas already registered under resName, or else builds one from the mission
    /// texture, passing "line" only when ifDel is set. Returns null when neither the atlas nor the
    /// texture exists.
    /// </summary>
    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas, bool ifDel, bool ifBox = false)
    {
        UIAtlas atlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (atlas == null)
        {
            string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D Source = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, resName);
            if (Source != null)
            {
                if (ifDel)
                {
                    atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(Source, resName, modelAtlas, "line");
                }
                else
                {
                    atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(Source, resName, modelAtlas, string.Empty);
                }
            }
        }
        return atlas;
    }
}
