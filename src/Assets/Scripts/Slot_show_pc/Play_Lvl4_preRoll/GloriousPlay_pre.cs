/*
 * Drives the on-screen counters for four progressive jackpots (mini, minor, major, grand) and the
 * multiplier icons placed over wild positions. InitScr must run first: it registers for game
 * events, caches the current mission, loads the multiplier sound and computes each target as the
 * mission's add value plus its base times the play cost. On slotsResultOk or slotsInfoChange the
 * targets are recomputed, and each tier gets a per-second rate that closes the gap in about speed
 * seconds. Update then moves the shown values toward their targets. SpinEnd places icons from the
 * mission's wild position lists. StartSpin, or SpinEnd in PROGRESSIVE_NO_BONUS style, destroys the
 * icons and resets those mission fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class GloriousPlay_pre : ViewBase, EventHandler 
{
    public UISprite JackPotBg;
    public UISlider CollectSlider;
    public GameObject MultIcon;
    public UILabel CollectLable;
    public UILabel MiniValue;
    public UILabel MinorValue;
    public UILabel MajorValue;
    public UILabel GrandValue;

    SlotsAndRewardMgr slotsAndRewardMgr;
	
	MissionDB.MissionInfo m_myMission;

    /// <summary>
    /// The Go fields hold the value shown for each tier; they start at 0, so the first InitScr
    /// counts up from zero.
    /// </summary>
    float MiniBonusGo;
    float MinorBonusGo;
    float MajorBonusGo;
    float GrandBonusGo;
    float CollectSliderGo;
    /// <summary>
    /// The long fields are the targets each shown value climbs toward.
    /// </summary>
    long MiniBonus;
    long MinorBonus;
    long MajorBonus;
    long GrandBonus;
    /// <summary>
    /// Per-second increments, zero when the target is not above the shown value.
    /// </summary>
    float MiniSpeed;
    float MinorSpeed;
    float MajorSpeed;
    float GrandSpeed;
    /// <summary>
    /// Seconds a count-up takes. Example: target 3000 from a shown 0 gives a rate of 1000 per
    /// second, so it arrives in 3 s.
    /// </summary>
    float speed = 3;

    /// <summary>
    /// Keyed by position string so a position already showing an icon is not duplicated across
    /// spins; entries live until CleanEff.
    /// </summary>
    Dictionary<string, GameObject> WildMultDic = new Dictionary<string, GameObject>(); 
    Dictionary<string, GameObject> WildMultOtherDic = new Dictionary<string, GameObject>();

    AudioClip m_AudioMultIcon;//出WILD加倍值音频
    AudioSource m_Source;

    public void InitScr(GameObject father)
    {

        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.RevealEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);

        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();
        initSoundEff();

        // Example: an add value of 500 and a base of 20 at play cost 10 give a target of 700.
        MiniBonus = m_myMission.JackPotFourAdd[0] + m_myMission.JackPotFourBase[0] * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MinorBonus = m_myMission.JackPotFourAdd[1] + m_myMission.JackPotFourBase[1] * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MajorBonus = m_myMission.JackPotFourAdd[2] + m_myMission.JackPotFourBase[2] * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        GrandBonus = m_myMission.JackPotFourAdd[3] + m_myMission.JackPotFourBase[3] * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

        MiniSpeed = (MiniBonus - MiniBonusGo) / speed;
        MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
        MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
        GrandSpeed = (GrandBonus - GrandBonusGo) / speed;

        // When the target is not above the shown value (for example after lowering the bet), the
        // display snaps to it at once instead of counting down.
        if (MiniSpeed <= 0)
        {
            MiniSpeed = 0;
            MiniBonusGo = MiniBonus;
        }

        if (MinorSpeed <= 0)
        {
            MinorSpeed = 0;
            MinorBonusGo = MinorBonus;
        }

        if (MajorSpeed <= 0)
        {
            MajorSpeed = 0;
            MajorBonusGo = MajorBonus;
        }

        if (GrandSpeed <= 0)
        {
            GrandSpeed = 0;
            GrandBonusGo = GrandBonus;
        }

    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {  

        if(EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.slotsInfoChange)
        {
            MiniBonus = m_myMission.JackPotFourAdd[0] + m_myMission.JackPotFourBase[0] * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            MinorBonus = m_myMission.JackPotFourAdd[1] + m_myMission.JackPotFourBase[1] * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            MajorBonus = m_myMission.JackPotFourAdd[2] + m_myMission.JackPotFourBase[2] * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            GrandBonus = m_myMission.JackPotFourAdd[3] + m_myMission.JackPotFourBase[3] * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

            // The rate is taken from the current shown value, so a change in the middle of a count
            // restarts a fresh three-second climb from where it stands.
            MiniSpeed = (MiniBonus - MiniBonusGo) / speed;
            MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
            MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
            GrandSpeed = (GrandBonus - GrandBonusGo) / speed;

            if(MiniSpeed<=0)
            {
                MiniSpeed = 0;
                MiniBonusGo = MiniBonus;
            }
            
            if(MinorSpeed<=0)
            {
                MinorSpeed = 0;
                MinorBonusGo = MinorBonus;
            }

            if(MajorSpeed<=0)
            {
                MajorSpeed = 0;
                MajorBonusGo = MajorBonus;
            }
            
            if(GrandSpeed<=0)
            {
                GrandSpeed = 0;
                GrandBonusGo = GrandBonus;
            }
            

        }

        if (EventId == EM_GAMEEVENT.RevealEnd)
        {
            
        }

        if(EventId == EM_GAMEEVENT.SpinEnd)
        {
            // In PROGRESSIVE_NO_BONUS style, icons are cleared instead of placed.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.PROGRESSIVE_NO_BONUS)
            {
                // The lists are null after CleanEff, so icons appear only when positions have been
                // set since the last clear.
                if (m_myMission.AddMultWildPos != null)
                {
                    CreatWildMult();
                }

                if (m_myMission.AddMultWildOtherPos != null)
                {
                    CreatWildMultOther();
                }
            }
            else
            {
                CleanEff();
            }


        }
        if(EventId == EM_GAMEEVENT.StartSpin)
        {
            CleanEff();
        }

    }

    void Update()
    {
        // The value snaps when the remaining gap is under a thousandth of the rate; otherwise it
        // advances by rate times frame time. Example: at 1000 per second, a gap under 1 snaps. A
        // frame that overshoots leaves a negative gap, which snaps back to the target on the next
        // frame.
        if (MiniBonus - MiniBonusGo < MiniSpeed / 1000)
        {
            MiniBonusGo = MiniBonus;
        }
        else
        {
            MiniBonusGo += MiniSpeed * Time.deltaTime;
        }

        if (MinorBonus - MinorBonusGo < MinorSpeed / 1000)
        {
            MinorBonusGo = MinorBonus;
        }
        else
        {
            MinorBonusGo += MinorSpeed * Time.deltaTime;
        }

        if (MajorBonus - MajorBonusGo < MajorSpeed / 1000)
        {
            MajorBonusGo = MajorBonus;
        }
        else
        {
            MajorBonusGo += MajorSpeed * Time.deltaTime;
        }

        if (GrandBonus - GrandBonusGo < GrandSpeed / 1000)
        {
            GrandBonusGo = GrandBonus;
        }
        else
        {
            GrandBonusGo += GrandSpeed * Time.deltaTime;
        }

        // "n0" rounds to whole numbers with group separators.
        MiniValue.text = MiniBonusGo.ToString("n0");
        MinorValue.text = MinorBonusGo.ToString("n0");
        MajorValue.text = MajorBonusGo.ToString("n0");
        GrandValue.text = GrandBonusGo.ToString("n0");

    }



    void CreatWildMult() 
    { 
        // Each position string is parsed as an icon index, and int.Parse throws on non-numeric
        // text. The prefab needs a child named "X" plus the multiplier, or FindChild returns null
        // and the SetActive call fails.
        List<string> WildMultList = new List<string>(m_myMission.AddMultWildPos); 
        for (int i=0; i<WildMultList.Count; i++) 
        { 

            if (!WildMultDic.ContainsKey(WildMultList[i])) 
            { 
                GameObject MultWild = Instantiate(MultIcon) as GameObject; 
                MultWild.transform.SetParent(transform); 
                MultWild.transform.localPosition = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(WildMultList[i])); 
                // The scale is forced to one after reparenting, because SetParent keeps world
                // scale by default.
                MultWild.transform.localScale = Vector3.one; 
                MultWild.transform.FindChild("X"+m_myMission.AddMultWildMult).gameObject.SetActive(true);
                WildMultDic.Add(WildMultList[i],MultWild); 
            } 
        }
        // The sound plays on every call, even when every position already had an icon.
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMultIcon, false); 
    } 

    void CreatWildMultOther() 
    { 
        // Same as CreatWildMult, but with the second position list, its own multiplier and a
        // separate dictionary, so both sets can share positions.
        List<string> WildMultList = new List<string>(m_myMission.AddMultWildOtherPos); 
        for (int i=0; i<WildMultList.Count; i++) 
        { 
            if (!WildMultOtherDic.ContainsKey(WildMultList[i])) 
            { 
                GameObject MultWild = Instantiate(MultIcon) as GameObject; 
                MultWild.transform.SetParent(transform); 
                MultWild.transform.localPosition = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(WildMultList[i])); 
                MultWild.transform.localScale = Vector3.one; 
                MultWild.transform.FindChild("X"+m_myMission.AddMultWildOtherMult).gameObject.SetActive(true);
                WildMultOtherDic.Add(WildMultList[i],MultWild); 
            } 
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMultIcon, false); 
    } 

    /// <summary>
    /// Besides destroying the icons, this resets the mission's position lists to null and the
    /// multipliers to "1". Because of that, the next SpinEnd places nothing until new positions are
    /// set.
    /// </summary>
    void CleanEff() 
    { 
        if (WildMultDic.Count > 0) 
        { 
            foreach (GameObject TempWild in WildMultDic.Values) 
            { 
                Destroy(TempWild); 
            } 
        } 
        WildMultDic.Clear(); 
        m_myMission.AddMultWildPos = null; 
        m_myMission.AddMultWildMult = "1";

        if (WildMultOtherDic.Count > 0) 
        { 
            foreach (GameObject TempWild in WildMultOtherDic.Values) 
            { 
                Destroy(TempWild); 
            } 
        } 
        WildMultOtherDic.Clear(); 
        m_myMission.AddMultWildOtherPos = null; 
        m_myMission.AddMultWildOtherMult = "1"; 
    } 


    void initSoundEff()
    { 
        // If the pack has no such clip, m_AudioMultIcon stays null and that null is what the
        // create methods pass to the sound manager.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMultIcon") != null)
        {
            m_AudioMultIcon = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMultIcon");
        }
    }
    
    void OnDestroy()
    {
        // Removes the registrations made in InitScr, so events stop reaching a destroyed object.
        UnregisterObjEvent(this);
    }

}
