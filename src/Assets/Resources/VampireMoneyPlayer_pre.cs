/*
 * Shows three jackpot values, minor, major and grand, counting toward targets and lights reel
 * lines on events. Each target is Once* plus Once*Base times V_PlayCost, recomputed in InitScr and
 * on slotsResultOk or slotsInfoChange; its speed is chosen so the shown value reaches the target
 * in about 3 seconds, while a lower or equal target is shown at once. VampireMoneyJackPot lights
 * the SuperJackpot lines and 3 seconds later shows an alert named by matching OnceRewardNum.
 */
using UnityEngine;
using System;

public class VampireMoneyPlayer_pre : ViewBase, EventHandler {
    public UISprite JackPotBg;
    public UILabel MiniValue;
    public UILabel MajorValue;
    public UILabel GrandValue;
    public GameObject[] ShowLine;

    SlotsAndRewardMgr slotsAndRewardMgr;
    MissionDB.MissionInfo m_myMission;

    /// <summary>
    /// Values on screen, kept as floats; they start at 0, so the first InitScr counts up from zero.
    /// </summary>
    float MinorBonusGo;
    float MajorBonusGo;
    float GrandBonusGo;
    long MinorBonus;
    long MajorBonus;
    long GrandBonus;
    /// <summary>
    /// Seconds over which a count runs: a target of 30,000 from 0 gives 10,000 per second.
    /// </summary>
    private float speed = 3f;
    float MinorSpeed;
    float MajorSpeed;
    float GrandSpeed;
    string BonusName;

    public void InitScr(GameObject father) {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();

        RegisterEventHandle(EM_GAMEEVENT.VampireMoneyJackPot, this);
        RegisterEventHandle(EM_GAMEEVENT.VampireMoneyShowLine, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        
        InitBG();
        MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
        MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
        GrandSpeed = (GrandBonus - GrandBonusGo) / speed;
        // When the target did not rise, counting stops and the shown value jumps to the target.
        if (MinorSpeed <= 0) {
            MinorSpeed = 0;
            MinorBonusGo = MinorBonus;
        }
        if (MajorSpeed <= 0) {
            MajorSpeed = 0;
            MajorBonusGo = MajorBonus;
        }
        if (GrandSpeed <= 0) {
            GrandSpeed = 0;
            GrandBonusGo = GrandBonus;
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        if (EventId == EM_GAMEEVENT.VampireMoneyJackPot) {
            CreatCollect();
        }
        else if (EventId == EM_GAMEEVENT.VampireMoneyShowLine) {
            CreatShowLine(int.Parse(Parameter1),Parameter2);
        }
        else if (EventId == EM_GAMEEVENT.StartSpin) {
            CloseAllLine();
        }
        else if (EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.slotsInfoChange) {
            // Same computation as in InitScr, with the shown values kept so counting continues
            // from them.
            MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
            MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
            GrandSpeed = (GrandBonus - GrandBonusGo) / speed;
            if (MinorSpeed <= 0) {
                MinorSpeed = 0;
                MinorBonusGo = MinorBonus;
            }
            if (MajorSpeed <= 0) {
                MajorSpeed = 0;
                MajorBonusGo = MajorBonus;
            }
            if (GrandSpeed <= 0) {
                GrandSpeed = 0;
                GrandBonusGo = GrandBonus;
            }
        }
    }

    private void Update() {
        // Snaps to the target when the remaining gap is below speed/1000 (within 10 at 10,000 per
        // second); an overshoot makes the gap negative, so the next frame snaps. "n0" shows group
        // separators and no decimals.
        if (MinorBonus - MinorBonusGo < MinorSpeed / 1000) {
            MinorBonusGo = MinorBonus;
        }
        else {
            MinorBonusGo += MinorSpeed * Time.deltaTime;
        }
        if (MajorBonus - MajorBonusGo < MajorSpeed / 1000) {
            MajorBonusGo = MajorBonus;
        }
        else {
            MajorBonusGo += MajorSpeed * Time.deltaTime;
        }
        if (GrandBonus - GrandBonusGo < GrandSpeed / 1000) {
            GrandBonusGo = GrandBonus;
        }
        else {
            GrandBonusGo += GrandSpeed * Time.deltaTime;
        }

        MiniValue.text = MinorBonusGo.ToString("n0");
        MajorValue.text = MajorBonusGo.ToString("n0");
        GrandValue.text = GrandBonusGo.ToString("n0");
    }

    /// <summary>
    /// A parameter of "false" clears lit lines first; the index is 1-based, and 0 or any index
    /// above the array length is ignored.
    /// </summary>
    public void CreatShowLine(int index,string isShowAll) {
        if (isShowAll == "false") {
            CloseAllLine();
        }
        if (index > ShowLine.Length || index == 0) {
            return;
        }
        ShowLine[index-1].SetActive(true);
    }

    void CloseAllLine() {
        for (int i = 0; i < ShowLine.Length; i++) {
            ShowLine[i].SetActive(false);            
        }
    }

    void CreatCollect() {
        foreach (string a in m_myMission.SuperJackpot) {
            // The text before the first '-' of each entry is read as a 1-based line number.
            ShowLine[int.Parse(a.Split('-')[0]) - 1].SetActive(true);
        }
        Invoke("CreatCollectReward", 3f);
    }

    /// <summary>
    /// More than one SuperJackpot entry gives "Super"; otherwise the reward is compared with the
    /// current targets, and a zero reward or no match shows no alert.
    /// </summary>
    void CreatCollectReward() {
        CloseAllLine();
        Debuger.LogError("奖金"+m_myMission.OnceRewardNum);
        if (m_myMission.OnceRewardNum > 0) {
            if (m_myMission.SuperJackpot.Length > 1) {
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.WildRoseJackPotBonus, 0.2f, "Super", null, string.Empty);
            }
            else if (m_myMission.OnceRewardNum == MinorBonus) {
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.WildRoseJackPotBonus, 0.2f, "Minor", null, string.Empty);
            }
            else if (m_myMission.OnceRewardNum == MajorBonus) {
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.WildRoseJackPotBonus, 0.2f, "Major", null, string.Empty);
            }
            else if (m_myMission.OnceRewardNum == GrandBonus) {
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.WildRoseJackPotBonus, 0.2f, "Grand", null, string.Empty);
            }
        }
    }

    /// <summary>
    /// Loads the mission's "JackPotBg" texture and applies it to the jackpot background sprite
    /// through the atlas manager.
    /// </summary>
    void InitBG() {
        string bgname = "JackPotBg";
        string resName = m_myMission.name;
        Texture2D t2d = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(resName, bgname);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(JackPotBg, bgname, t2d, "AllPngWH", string.Empty);
    }

    void OnDestroy() {
        UnregisterObjEvent(this);
    }
}
