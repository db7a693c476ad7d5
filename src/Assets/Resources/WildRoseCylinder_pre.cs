/*
 * On Start, sets the cylinder sprite's atlas to one for the current mission's "Cylinder" texture,
 * reusing an atlas the manager already holds under that name or else building one with WildAtlas
 * as model, then resizes the sprite to pixel size. When neither exists the returned atlas is null.
 */
using UnityEngine;


public class WildRoseCylinder_pre : ViewBase {
    public UISprite CylinderBg;
    public UIAtlas WildAtlas;

    private void Start() {
        safeUseDB();
        string bgName = "Cylinder";
        CylinderBg.atlas = InitWildAnimRes(bgName,WildAtlas);
        CylinderBg.MakePixelPerfect();
    }

    UIAtlas InitWildAnimRes(string resName,UIAtlas modelAtlas) {
        UIAtlas tAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (tAtlas == null) {
            string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);
            if (tTexture != null) {
                tAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tTexture, resName, modelAtlas, string.Empty);
            }
        }

        return tAtlas;
    }

}
