/*
 * Drives a slot-machine turntable bonus and the free-spin icon overlays that follow it, reacting
 * to spin events. InitScr must run first: it registers for four spin events, caches the current
 * mission record, loads audio clips and atlas textures from the mission's resource pack, and
 * builds the turntable when no free spins remain. On StopCanSpin an effect plays, and 5.2 seconds
 * later the wheel animation starts; Update then slows the Animator until its clip reaches the
 * PlayTime entry for UnicornMagicType, after which a bonus alert appears. On SpinEnd, icons are
 * placed on reel positions from UnicornMagicFreeSpin, and CleanEff and ResetAllIcon remove them on
 * later spins.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class UnicornMagicTurntable_pre : ViewBase, EventHandler {

    /// <summary>
    /// Owner's manager, whose minify field is set to "min" while the turntable is shown and to
    /// "max" when the turntable is removed during free spins.
    /// </summary>
    SlotsAndRewardMgr slotsAndRewardMgr;
    /// <summary>
    /// Mission record read for UnicornMagicType, UnicornMagicFreeSpin and UnicornMagicFreeSpinNow;
    /// ResetAllIcon also writes null to UnicornMagicFreeSpin.
    /// </summary>
    MissionDB.MissionInfo m_myMission;
    private GameConsole_pre MyGameConsole;

    public UIAtlas UnicornMagicAtlas;
    public UIAtlas UnicornMagicGirlAtlas;
    public UIAtlas UnicornMagicWildAtlas;
    public TweenAlpha hei;

    public GameObject WildIcon;
    public GameObject GirlIcon;
    public GameObject ManIcon;
    public GameObject TurntableObj;
    public Transform TurntableFather;
    private Animator TurntableAnimator;
    public GameObject[] TurntableEff;
    public GameObject TurntableKuang;
    public GameObject FingeEff;
    /// <summary>
    /// Normalized animation times indexed by UnicornMagicType (0 to 3); Update stops the wheel once
    /// the current state's normalizedTime reaches the entry minus 0.01.
    /// </summary>
    public float[] PlayTime;
    /// <summary>
    /// Set by PlayTurntable and cleared by Update when the wheel stops; timeGo counts seconds since
    /// then, and deceleration starts only after 2 seconds.
    /// </summary>
    bool BeginStop;
    float timeGo;

    GameObject WildIconObj;
    /// <summary>
    /// Keyed by the icon index string, so an index that already has an overlay is not instantiated
    /// again.
    /// </summary>
    Dictionary<string, GameObject> GirlDic = new Dictionary<string, GameObject>();
    Dictionary<string, GameObject> ManDic = new Dictionary<string, GameObject>();

    AudioClip m_AudioGrilEff;
    AudioClip m_AudioManEff;
    AudioClip m_AudioUnicornBigEff;
    AudioClip m_AudioUnicornTurntable;
    AudioClip m_AudioUnicornTurntableStop;

    AudioClip m_AudioWildBg;
    AudioClip m_AudioGrilBg;
    AudioClip m_AudioManBg;

    /// <summary>
    /// Source returned for the spinning sound, kept so StopDiamondStartEff can stop it when the
    /// wheel stops.
    /// </summary>
    AudioSource m_Source;

    /// <summary>
    /// Called by the owner after creation; safeUseDB runs before any m_ControlMgr field is read
    /// below.
    /// </summary>
    public void InitScr(GameObject father) {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.StopCanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);

        MyGameConsole = GameObject.Find("GameConsole").GetComponent<GameConsole_pre>();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();
        initSoundEff();

        FingeEff.SetActive(false);
        // The wheel is built only outside free spins; during free spins the reels keep their full
        // size.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0) {
            CrearTurntable();
        }
        // When a free-spin mode is already set, the matching background music is applied after 0.5
        // seconds.
        if (m_myMission.UnicornMagicFreeSpinNow != null) {
            Invoke("SetFreeSpinAudio",0.5f);
        }

        // Swaps the main texture of each atlas material for the texture of that name in the
        // current mission's pack.
        UnicornMagicAtlas.spriteMaterial.mainTexture = InitWildAnimRes("UnicornMagicMiniGamePic");
        UnicornMagicGirlAtlas.spriteMaterial.mainTexture = InitWildAnimRes("icon_8_Anim");
        UnicornMagicWildAtlas.spriteMaterial.mainTexture = InitWildAnimRes("WildAnim");
    }

    Texture2D InitWildAnimRes(string resName) {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        return m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);

    }

    /// <summary>
    /// Maps mode code "f0", "f1" or "f2" to the wild, girl or man background music; any other code
    /// leaves the music unchanged.
    /// </summary>
    void SetFreeSpinAudio() {
        string type = m_myMission.UnicornMagicFreeSpinNow;

        if(type != null) {
            switch(type) {
                    case "f0": 
                    MyGameConsole.ChangeFreeSpinAudio(m_AudioWildBg); 
                    break; 
                    case "f1": 
                    MyGameConsole.ChangeFreeSpinAudio(m_AudioGrilBg);
                    break; 
                    case "f2": 
                    MyGameConsole.ChangeFreeSpinAudio(m_AudioManBg);
                    break;
            }
        }
    }

    /// <summary>
    /// StartSpin clears overlays, CanSpin resets icons and may rebuild the wheel, StopCanSpin
    /// starts the bonus sequence, SpinEnd places new overlays.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        if (EventId == EM_GAMEEVENT.StartSpin) {
            FingeEff.SetActive(false);
            CleanEff();
        }

        if (EventId == EM_GAMEEVENT.CanSpin) {
            FingeEff.SetActive(false);
            ResetAllIcon();
        }

        if (EventId == EM_GAMEEVENT.StopCanSpin) {
            GameObject tEff;
            // This mission uses the second effect prefab and all others the first, so TurntableEff
            // needs two entries for it.
            if(m_myMission.name == "WonderlandMagic") {
                tEff = Instantiate(TurntableEff[1]) as GameObject;
            }
            else {
                tEff = Instantiate(TurntableEff[0]) as GameObject;
            }
            
            tEff.transform.SetParent(transform);
            tEff.transform.localPosition = new Vector3(0f,-27f,-20f);
            tEff.transform.localScale = new Vector3(1.1f,1.1f,1f);
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioUnicornBigEff, false);
            // The delay lets the big effect play before the wheel starts; HasUnicornMagicTurntable
            // does nothing when UnicornMagicType is -1.
            Invoke("HasUnicornMagicTurntable", 5.2f);
        }

        if (EventId == EM_GAMEEVENT.SpinEnd) {
            if (m_myMission.UnicornMagicFreeSpin != null) {
                // Element 0 holds the mode code; element 1 holds the icon index or comma-separated
                // indices; CreatMan also reads element 2 as a child-name suffix.
                string type = m_myMission.UnicornMagicFreeSpin[0];

                if(type != null) {
                    switch(type) {
                        case "f0": 
                        CreatWild(); 
                        break; 
                        case "f1": 
                        CreatGirl();
                        break; 
                        case "f2": 
                        CreatMan();
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Man overlays are removed on every call; wild and girl overlays are removed only when a mode
    /// is set and no free spins remain, so they stay on screen across free spins. "f2" has no case
    /// because man overlays were cleared above.
    /// </summary>
    void CleanEff() {
        if (ManDic.Count > 0) {
            foreach (GameObject value in ManDic.Values) {
                Destroy(value);
            }
            ManDic.Clear();
        }
        if (m_myMission.UnicornMagicFreeSpin != null && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0) {
            string type = m_myMission.UnicornMagicFreeSpin[0];
            if(type != null) {
                switch(type) {
                    case "f0": 
                        if (WildIconObj != null) {
                            Destroy(WildIconObj);
                            WildIconObj = null;
                        }
                        break; 
                    case "f1": 
                        if (GirlDic.Count > 0) {
                            foreach (GameObject value in GirlDic.Values) {
                                Destroy(value);
                            }
                            GirlDic.Clear();
                        }
                        break; 
                }
            }
        }
    }

    /// <summary>
    /// During free spins, destroys the wheel and restores the reels to "max"; once free spins are
    /// over and a mode was recorded, rebuilds the wheel. The mode is cleared last, so CleanEff on
    /// the next StartSpin removes only man overlays.
    /// </summary>
    void ResetAllIcon() {
        CleanEff();
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && TurntableAnimator != null) {
            Destroy(TurntableAnimator.gameObject);
            TurntableAnimator = null;
            TurntableKuang.SetActive(false);
            slotsAndRewardMgr.minify = "max";
        }
        if (m_myMission.UnicornMagicFreeSpin != null && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0) {
            CrearTurntable();
        }
        m_myMission.UnicornMagicFreeSpin = null;
    }

    private void Update() {
        // Example: after 2 seconds the speed falls by 0.2 per second, so going from 1.0 to 0.1
        // takes about 4.5 seconds; the wheel then turns slowly until normalizedTime reaches
        // PlayTime[type] minus 0.01.
        if (BeginStop) {
            timeGo += Time.deltaTime;
            if(timeGo > 2) {
                if(TurntableAnimator.speed > 0.1f) {
                    TurntableAnimator.speed -= Time.deltaTime*0.2f;
                }
                else {
                    // On stopping, all four bools are cleared and speed set to 0 so the wheel
                    // freezes on its result, and the result alert follows 2 seconds later.
                    if (TurntableAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= PlayTime[m_myMission.UnicornMagicType] - 0.01f) {
                        FingeEff.SetActive(true);
                        BeginStop = false;
                        TurntableAnimator.SetBool("wild", false);
                        TurntableAnimator.SetBool("girl", false);
                        TurntableAnimator.SetBool("man", false);
                        TurntableAnimator.SetBool("xiaoyouxi", false);
                        TurntableAnimator.speed = 0f;
                        timeGo = 0;
                        Invoke("HasUnicornMagicTurntableStop",2f);
                        StopDiamondStartEff();
                        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioUnicornTurntableStop, false);
                        hei.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Types 0 to 2 switch the free-spin music and show the alert with the type as its parameter;
    /// type 3 changes no music and passes this object with "ResetTurntable" to the alert.
    /// </summary>
    void UnicornMagicTurntableStop() {
        switch (m_myMission.UnicornMagicType) {
            case 0: 
            MyGameConsole.ChangeFreeSpinAudio(m_AudioWildBg);
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.UnicornMagicTurntableBonus, "0", null, string.Empty, true);
            break;
            case 1: 
            MyGameConsole.ChangeFreeSpinAudio(m_AudioGrilBg);
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.UnicornMagicTurntableBonus, "1", null, string.Empty, true);
            break;
            case 2: 
            MyGameConsole.ChangeFreeSpinAudio(m_AudioManBg);
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.UnicornMagicTurntableBonus, "2", null, string.Empty, true);
            break;
            case 3: 
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.UnicornMagicTurntableBonus, "3", gameObject, "ResetTurntable", true);
            break;
        }
    }

    /// <summary>
    /// Called through the alert for type 3; after 2 more seconds the stopped wheel is destroyed and
    /// a new one built, which resets its animation state.
    /// </summary>
    void ResetTurntable() {
        Invoke("ResetTurntableLate",2f);
    }

    void ResetTurntableLate() {
        FingeEff.SetActive(false);
        Destroy(TurntableAnimator.gameObject);
        TurntableKuang.SetActive(false);
        TurntableAnimator = null;
        CrearTurntable();
    }

    /// <summary>
    /// Shrinks the reels to "min" and shows the frame; a wheel is instantiated only if none exists,
    /// so repeated calls do not duplicate it.
    /// </summary>
    void CrearTurntable() {
        slotsAndRewardMgr.minify = "min";
        TurntableKuang.SetActive(true);
        if (TurntableAnimator == null) {
            GameObject turntable = Instantiate(TurntableObj) as GameObject;
            turntable.transform.SetParent(TurntableFather);
            turntable.transform.localPosition = new Vector3(120, 0, 0);
            turntable.transform.localScale = Vector3.one;
            TurntableAnimator = turntable.GetComponent<Animator>();
        }
    }

    /// <summary>
    /// Keeps a single wild overlay positioned from the icon index in element 1; an existing overlay
    /// is left where it is.
    /// </summary>
    void CreatWild() {
        if (WildIconObj == null) {
            WildIconObj = Instantiate(WildIcon) as GameObject;
            WildIconObj.transform.SetParent(transform);
            WildIconObj.transform.localPosition = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(m_myMission.UnicornMagicFreeSpin[1]));
            WildIconObj.transform.localScale = Vector3.one;
        }
    }

    void CreatGirl() {
        // The index list is also copied to the slots database before the empty check, so it is
        // updated even when there are no icons.
        List<string> tList = new List<string>(m_myMission.UnicornMagicFreeSpin[1].Split(','));
        m_ControlMgr.m_DBMgr.m_slotsDB.V_UnicornMagicManList = new List<string>(m_myMission.UnicornMagicFreeSpin[1].Split(','));
        // Splitting an empty string yields one empty element, so an empty index list places
        // nothing and plays no sound.
        if (tList[0] == string.Empty) {
            return;
        }
        for (int i = 0; i < tList.Count; i++) {
            if (GirlDic.ContainsKey(tList[i]) == false) {
                GameObject tobj = Instantiate(GirlIcon) as GameObject;
                tobj.transform.SetParent(transform);
                tobj.transform.localPosition = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(tList[i]));
                // Depth is 15 minus the icon index: index 3 gets depth 12 and index 10 gets depth
                // 5.
                tobj.transform.FindChild("Icon").GetComponent<UISprite>().depth = 15 - int.Parse(tList[i]);
                tobj.transform.localScale = Vector3.one;
                GirlDic.Add(tList[i], tobj);
            }
        }
        // The sound plays even when every index already had an overlay.
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioGrilEff, false);
    }

    void CreatMan() {
        List<string> tList = new List<string>(m_myMission.UnicornMagicFreeSpin[1].Split(','));
        if (tList[0] == string.Empty) {
            return;
        }
        for (int i = 0; i < tList.Count; i++) {
            if (ManDic.ContainsKey(tList[i]) == false) {
                GameObject tobj = Instantiate(ManIcon) as GameObject;
                tobj.transform.SetParent(transform);
                tobj.transform.localPosition = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(tList[i]));
                tobj.transform.localScale = Vector3.one;
                // Shows the multiplier child named "X" plus element 2, for example "X2" when
                // element 2 is "2".
                tobj.transform.FindChild("X"+m_myMission.UnicornMagicFreeSpin[2]).gameObject.SetActive(true);
                ManDic.Add(tList[i], tobj);
            }
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioManEff, false);
    }

    /// <summary>
    /// A type of -1 means no turntable result for this spin.
    /// </summary>
    void HasUnicornMagicTurntable() {
        if (m_myMission.UnicornMagicType != -1) {
            PlayTurntable();
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioUnicornTurntable, false);
        }
    }

    void HasUnicornMagicTurntableStop() {
        if (m_myMission.UnicornMagicType != -1) {
            UnicornMagicTurntableStop();
        }
    }

    /// <summary>
    /// Returns when no wheel exists; types 0 to 3 set the matching Animator bool and BeginStop. Any
    /// other type leaves BeginStop false but still runs the steps below.
    /// </summary>
    void PlayTurntable() {
        if (TurntableAnimator == null) {
            return;
        }
        switch (m_myMission.UnicornMagicType) {
            case 0: TurntableAnimator.enabled = true;
                    TurntableAnimator.SetBool("wild", true);
                    BeginStop = true;
                break;
            case 1: TurntableAnimator.enabled = true;
                    TurntableAnimator.SetBool("girl", true);
                    BeginStop = true;
                break;
            case 2: TurntableAnimator.enabled = true;
                    TurntableAnimator.SetBool("man", true);
                    BeginStop = true;
                break;
            case 3: TurntableAnimator.enabled = true;
                    TurntableAnimator.SetBool("xiaoyouxi", true);
                    BeginStop = true;
                break;
        }
        // The speed is reset to 1 because Update lowered it and set it to 0 on the previous stop.
        TurntableAnimator.speed = 1f;
        hei.gameObject.SetActive(true);
        hei.Play(true);
        // Shows all reel rows and starts the win-line and reward managers' spin state while the
        // wheel turns.
        MyGameConsole.Slots_5_3Pre.ShowAllRowIcon();
        MyGameConsole.SlotsWinLineMgr.StartSpin();
        MyGameConsole.SlotsRewardMgr.StartSpin();
    }

    /// <summary>
    /// Each clip is looked up by name in the mission's pack; a missing clip leaves its field null,
    /// and each found clip is looked up twice.
    /// </summary>
    void initSoundEff() {
        if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioUnicornBigEff") != null) {
            m_AudioUnicornBigEff = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioUnicornBigEff");
        }
        else {
            m_AudioUnicornBigEff = null;
        }
        if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioUnicornTurntable") != null) {
            m_AudioUnicornTurntable = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioUnicornTurntable");
        }
        else {
            m_AudioUnicornTurntable = null;
        }
        if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioUnicornTurntableStop") != null) {
            m_AudioUnicornTurntableStop = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioUnicornTurntableStop");
        }
        else {
            m_AudioUnicornTurntableStop = null;
        }
        if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioWildBg") != null) {
            m_AudioWildBg = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioWildBg");
        }
        else {
            m_AudioWildBg = null;
        }
        if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioGrilBg") != null) {
            m_AudioGrilBg = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioGrilBg");
        }
        else {
            m_AudioGrilBg = null;
        }
        if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioManBg") != null) {
            m_AudioManBg = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioManBg");
        }
        else {
            m_AudioManBg = null;
        }
        if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioGrilEff") != null) {
            m_AudioGrilEff = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioGrilEff");
        }
        else {
            m_AudioGrilEff = null;
        }
        if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioManEff") != null) {
            m_AudioManEff = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioManEff");
        }
        else {
            m_AudioManEff = null;
        }
    }

    /// <summary>
    /// Stops the spinning sound only when the effects setting is nonzero and the source is still
    /// playing.
    /// </summary>
    void StopDiamondStartEff() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Source != null && m_Source.isPlaying) {
            m_Source.Stop();
        }
    }

    /// <summary>
    /// Unregisters from all events registered in InitScr.
    /// </summary>
    void OnDestroy() {
        UnregisterObjEvent(this);
    }
}
