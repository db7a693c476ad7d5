/*
 * Drives a slot game's collection progress bar. Its look and flow depend on the bar name
 * V_DiamondBarName: DiamondBar, ArcticBar, TellersBar, WalletBar, GeniesBar or HattersBar. One of
 * the public Init methods fills the labels and slider from the current mission. A DiamondPoint
 * event with "-1" (or "0" for a single point from the slot area) starts a collect sequence: flags
 * checked in Update spawn fly-in objects, wait, play a finish sound and then copy the new counts
 * from slotsDB onto the bar. Some steps wait for outside calls to EndIcon16_Anim, EndWalletPoint
 * or EndDelayAnim. A finished sequence sends DiamondPointEnd, or DiamondPoint "1" on the
 * single-point path.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Implements EventHandler so that the events registered in Start reach HandleEventMsg.
/// </summary>
public class DiamondBar_pre : ViewBase ,EventHandler
{
    public UILabel Bonus;
    public UILabel Diamond;

    /// <summary>
    /// Sprite whose atlas image is swapped at init for the texture named after the bar, taken from
    /// the mission's resource pack.
    /// </summary>
    public UISprite DiamondBar;
    public UILabel NowDiamond;
    public UILabel FullDiamond;
    public UILabel CollectValue;

    /// <summary>
    /// Slider showing IconNowNum / IconFullNum; any nonzero share below 0.08 is raised to 0.08 so
    /// that a small amount stays visible.
    /// </summary>
    public UISlider DiamondSlide;
    /// <summary>
    /// Percent label, written only for some bar names.
    /// </summary>
    public UILabel TellerPre;

    /// <summary>
    /// Prefabs for the fly-in objects. DiamondPre goes to the NowDiamond label, WalletPointPre to
    /// the Diamond label, and Icon_16Pre and TellersAnimPre receive only an origin.
    /// </summary>
    public GameObject DiamondPre;
    public GameObject Icon_16Pre;
    public GameObject WalletPointPre;
    public GameObject TellersAnimPre;
    public GameObject WalletEff;

    /// <summary>
    /// Fallback clips, used when the mission's resource pack has no CollectStart or CollectFinish
    /// clip.
    /// </summary>
    public AudioClip DiamondFinishAudioDef;
    public AudioClip DiamondStartAudioDef;
    /// <summary>
    /// Sources returned by the sound manager are kept so the Stop methods can halt a clip that is
    /// still playing.
    /// </summary>
    private AudioClip m_DiamondFinishAudio = null;
    private AudioSource m_DiamondFinishSource = null;//to stop the effect if necessary
    private AudioClip m_DiamondStartAudio = null;
    private AudioSource m_DiamondStartSource = null;
    private AudioClip m_DiamondWaitAudio = null;

    /// <summary>
    /// While true, Update spawns point waves. It is cleared one frame after the last wave.
    /// </summary>
    private bool m_IfDiamondPoint = false;
    /// <summary>
    /// Set after the last wave, or by EndWalletPoint. Starts the m_DiamondFinishTime countdown in
    /// Update.
    /// </summary>
    private bool m_IfPointFinish = false;
    private float m_DiamondFinishTimeGo = 0.0f;
    /// <summary>
    /// Seconds from the last wave to the finish sound and the collect step.
    /// </summary>
    private float m_DiamondFinishTime = 0.5f;
    private int m_DiamondPointNumsGo = 0;
    /// <summary>
    /// Number of point waves per sequence; with 1 only a single wave is spawned.
    /// </summary>
    private int m_DiamondPointNums = 1;
    private float m_DiamondPointTimeGo = 0.0f;
    /// <summary>
    /// Seconds waited before each wave; with one wave this is the delay after InitDiamondPoint.
    /// </summary>
    private float m_DiamondPointTime = 0.4f;

    /// <summary>
    /// Label values as last shown. ChangeDiamondValue compares m_NowDiamond with
    /// slotsDB.V_IconNowNum.
    /// </summary>
    private int m_FullDiamond = 0;//the diamonds now and if it's full
    private int m_NowDiamond = 0;

    /// <summary>
    /// Guards that stop a second play while set; callers clear them just before each play.
    /// </summary>
    private bool m_IsPlayedDiamondFinishEff = false;//to save the state of playing effect
    private bool m_IsPlayedDiamondStartEff = false;

    /// <summary>
    /// Set from slotsDB.V_NowMission by the Init methods; the Change methods write the new counts
    /// and bonus back into it.
    /// </summary>
    private MissionDB.MissionInfo m_myMission;//the mission info
    private MissionDB.MissionInfo CollectMission = null;

    /// <summary>
    /// Components of the latest spawned batch. Each list is cleared before a new batch; the objects
    /// themselves are not destroyed here.
    /// </summary>
    private List<DiamondPoint_pre> DiaPointScr = new List<DiamondPoint_pre>();
    private List<Icon_16Anim_pre> Icon_16Scr = new List<Icon_16Anim_pre>();
    private List<WalletPoint_pre> WalletPoitnScr = new List<WalletPoint_pre>();

    /// <summary>
    /// Wallet-only delay before ChangeWalletValue. It shares m_DelayCollectTimeGo with
    /// m_IfDelayCollect.
    /// </summary>
    private bool m_IfDelayCollectWallet = false;//wallet ifdelayCollect

    /// <summary>
    /// Delay before ChangeDiamondValue, used by every bar except TellersBar and WalletBar.
    /// </summary>
    private bool m_IfDelayCollect = false;
    private float m_DelayCollectTimeGo = 0.0f;
    private float m_DelayCollectTime = 1.0f;

    /// <summary>
    /// Set by InitDiamondPoint so that EndDelayAnim runs its update only once per sequence; later
    /// calls are ignored.
    /// </summary>
    private bool m_IfOnceMessage = false;
   

    /// <summary>
    /// True on the single-point path started by DiamondPoint "0". It moves the spawn point to the
    /// slot area and makes the collect step send DiamondPoint "1" instead of DiamondPointEnd.
    /// </summary>
    private bool m_DiamondPointTurnTable = false;

	// Use this for initialization
	void Start () 
    {
        // Must come before the slotsDB reads below.
        safeUseDB();

        // slotsInfoChange refreshes the bet label, and DiamondPoint starts the collect flow;
        // slotsResultOk is handled with no action.
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.DiamondPoint, this);

        //初始化声音特效
        initSoundEff();
        // Only the wallet bar plays a wait clip, so m_DiamondWaitAudio stays null for the other
        // bars.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "WalletBar")
        {
            initWaitSoundEff();
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        //wallet begin to change
        if (m_IfDelayCollectWallet == true)
        {
            // Both delay blocks add to the same timer and reset it to zero when they fire.
            m_DelayCollectTimeGo += Time.deltaTime;

            // After 1.0 s the wallet value is refreshed and listeners are told the sequence is
            // over.
            if (m_DelayCollectTimeGo > m_DelayCollectTime)
            {
                m_IfDelayCollectWallet = false;

                m_DelayCollectTimeGo = 0.0f;
                ChangeWalletValue();

                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
                Debuger.Log("1");
            }
        }

        //change the diamond value to new
        if (m_IfDelayCollect == true)
        {
            // Same 1.0 s delay, used for the non-wallet bars.
            m_DelayCollectTimeGo += Time.deltaTime;

            if (m_DelayCollectTimeGo > m_DelayCollectTime)
            {
                // The arctic bar hides the collect amount shown at the finish step before the
                // counts change.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar")
                {
                    EndShowCollectValue();
                }
                m_IfDelayCollect = false;

                m_DelayCollectTimeGo = 0.0f;
                ChangeDiamondValue();
                // On the single-point path the flag is cleared here and DiamondPoint "1" is sent
                // out. HandleEventMsg acts only on "0" and "-1", so this class ignores it.
                if (m_DiamondPointTurnTable == true)
                {
                    m_DiamondPointTurnTable= false;
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPoint, "1" , null);
                }
                else
                {
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
                }
            }
            

        }

        //create DiamondPoint or Icon_16Point
        if (m_IfDiamondPoint == true)
        {
            // With m_DiamondPointNums = 1, one wave is spawned 0.4 s after InitDiamondPoint. Then
            // NumsGo equals Nums, and the else branch resets the state on the next frame.
            if (m_DiamondPointNumsGo < m_DiamondPointNums)
            {
                m_DiamondPointTimeGo += Time.deltaTime;
                if (m_DiamondPointTimeGo > m_DiamondPointTime)
                {
                    m_DiamondPointTimeGo = 0.0f;
                    ++m_DiamondPointNumsGo;

                    // Only the newest wave's scripts are kept.
                    DiaPointScr.Clear();
                    Vector3 TempPos = new Vector3();
                    // The single point starts at the mirrored x of the object tagged
                    // SlotsAndReward, at fixed y 33 and z -230, the same spot InitIcon_16Point2
                    // uses.
                    if (m_DiamondPointTurnTable == true)
                    {
                        GameObject TempSlot = GameObject.FindGameObjectWithTag("SlotsAndReward");
                        TempPos = new Vector3(-TempSlot.transform.localPosition.x, 33.0f, -230.0f); 
                        CreateDiamondPoint(TempPos);
                    }
                    else
                    {
                        // One diamond per icon index in V_DiamondList, placed where the reward
                        // config puts that icon. An empty list spawns nothing, but the sequence
                        // still goes on to the finish step.
                        foreach (int i in m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondList)
                        {
                            TempPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(i);
                            CreateDiamondPoint(TempPos);
                        }
                    }

                    // The last wave starts the finish countdown.
                    if (m_DiamondPointNumsGo == m_DiamondPointNums)
                    {
                        m_IfPointFinish = true;
                    }
                }

            }
            else
            {
                // Leaves the state ready for the next InitDiamondPoint.
                m_DiamondPointNumsGo = 0;
                m_IfDiamondPoint = false;                
            }
        }

        //make sure that all the diamonds have been finished
        //PlayFinishSound
        if (m_IfPointFinish == true)
        {
            // 0.5 s after the last wave the finish clip plays and the collect step for the bar is
            // chosen.
            m_DiamondFinishTimeGo += Time.deltaTime;
            if (m_DiamondFinishTimeGo > m_DiamondFinishTime)
            {
                m_DiamondFinishTimeGo = 0.0f;
                m_IfPointFinish = false;

                // Cleared first so the guard in PlayDiamondFinishEff lets the clip play once for
                // each sequence.
                m_IsPlayedDiamondFinishEff = false;
                PlayDiamondFinishEff();

                // DiamondBar, GeniesBar and HattersBar wait and then update. ArcticBar also shows
                // the collect amount while it waits. TellersBar shows the amount and spawns the
                // delay animation, then waits for EndDelayAnim. WalletBar waits on its own flag.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "DiamondBar")
                {
                    m_IfDelayCollect = true;
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar")
                {
                    m_IfDelayCollect = true;
                    ShowCollectValue();
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "TellersBar")
                {
                    ShowCollectValue();
                    InitDelayAnim();
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "WalletBar")
                {
                    m_IfDelayCollectWallet = true;
                    // Turning the effect off before on makes it be enabled again even if it was
                    // still active.
                    WalletEff.SetActive(false);
                    WalletEff.SetActive(true); 
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "GeniesBar"
                    || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "HattersBar")
                {
                    m_IfDelayCollect = true;
                }
            }
        }
	}


    /// <summary>
    /// Acts on slotsInfoChange and on DiamondPoint with "0" or "-1". Any other DiamondPoint
    /// parameter, such as the "1" this class sends, does nothing.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            
        }
        else if (EventId == EM_GAMEEVENT.slotsInfoChange)
        {
            ChangeDiamondBet();
        }
        else if (EventId == EM_GAMEEVENT.DiamondPoint)
        {
            // "0" spawns one Icon_16 object from the slot area and switches the rest of the
            // sequence to the single-point path.
            if (Parameter1 == "0")
            {                
                //DiamondBarLink effect
                m_DiamondPointTurnTable = true;
                InitIcon_16Point2();
            }
            else if(Parameter1 == "-1")
            {
                // Diamond and arctic bars go straight to spawning diamonds. The other bars first
                // spawn Icon_16 objects, and the sequence goes on only when EndIcon16_Anim is
                // called.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "DiamondBar" 
                    || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar")
                {
                    InitDiamondPoint();
                }
                else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "TellersBar")
                {
                    InitIcon_16Point();
                }
                else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "WalletBar")
                {
                    InitIcon_16Point();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "WalletBar")
                    {
                        PlayDiamondWaitEff();
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "GeniesBar"
                    || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "HattersBar")
                {
                    InitIcon_16Point();
                }
                
            }
            
        }
    }

    /// <summary>
    /// Starts the finish countdown for the wallet sequence; the wallet points are spawned without
    /// the Update wave timer.
    /// </summary>
    public void EndWalletPoint()
    {
        m_IfPointFinish = true;
    }

    /// <summary>
    /// Each clip is looked up twice in the pack: once to test for null and once to keep it.
    /// </summary>
    private void initSoundEff()
    {
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "CollectStart") != null)
        {
            m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "CollectStart");
        }
        else
        {
            m_DiamondStartAudio = DiamondStartAudioDef;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "CollectFinish") != null)
        {
            m_DiamondFinishAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "CollectFinish");
        }
        else
        {
            m_DiamondFinishAudio = DiamondFinishAudioDef;
        }
    }

    /// <summary>
    /// No default clip exists here. If the pack lacks WaitCollect the field stays null.
    /// </summary>
    private void initWaitSoundEff()
    {
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "WaitCollect") != null)
        {
            m_DiamondWaitAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "WaitCollect");
        }
    }

    /// <summary>
    /// Sets up the wallet version: bar image, slider and bonus. Unlike InitDiamond, it leaves the
    /// count labels, m_NowDiamond and the slotsDB counters untouched.
    /// </summary>
    public void InitWallet()
    {
        //init the picture
        safeUseDB(); 
        // Skipped when no bar name is set. Otherwise the texture named after the bar is loaded
        // from the mission's pack and the sprite is stretched to 335 by 20.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != string.Empty)
        {
            string bgName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName;
            string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, bgName);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(DiamondBar, bgName, tempTexture, "AllPngWH");
            float width = 335.0f;
            float height = 20.0f;
            DiamondBar.transform.localScale = new Vector3(width, height, 1.0f);
        }

        //init the mission value
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        // A zero full count leaves the slider as it was and avoids dividing by zero. Example: 4 of
        // 100 gives 0.04, shown as 0.08.
        if (m_myMission.IconFullNum != 0)
        {
            float SlideValue = (float)m_myMission.IconNowNum / (float)m_myMission.IconFullNum;
            if (SlideValue != 0 && SlideValue < 0.08f)
            {
                SlideValue = 0.08f;
            }
            DiamondSlide.sliderValue = SlideValue;
        }

        // A bonus with a fraction shows two decimals, e.g. 12.5 as "12.50"; a whole bonus shows
        // none, e.g. 12 as "12". The "n" format adds group separators.
        if (m_myMission.IconBonus - (int)m_myMission.IconBonus > 0)
        {
            Bonus.text = m_myMission.IconBonus.ToString("n2");
        }
        else
        {
            Bonus.text = m_myMission.IconBonus.ToString("n0");
        }
    }

    /// <summary>
    /// Sets up the diamond version: image, bet, counts, slider and bonus. It also stores the counts
    /// in slotsDB (V_IconNowNum, V_IconFullNumOld), which the later Change methods read back.
    /// </summary>
    public void InitDiamond()//init the diamondBar
    {
        //init the picture
        safeUseDB(); 
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != string.Empty)
        {
            string bgName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName;
            string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, bgName);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(DiamondBar, bgName, tempTexture, "AllPngWH");
            float width = 335.0f;
            float height = 20.0f;
            DiamondBar.transform.localScale = new Vector3(width, height, 1.0f);
        }
        
        //init the mission value
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        // The bet shown is the IconBet entry keyed by the selected multiplier.
        float SelBet = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult;
        Diamond.text = m_myMission.IconBet[SelBet].ToString();//bet value

        m_NowDiamond = m_myMission.IconNowNum;  //now diamond
        NowDiamond.text = m_NowDiamond.ToString();
        m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum = m_myMission.IconNowNum;
        
        m_FullDiamond = m_myMission.IconFullNum; //if full diamond
        m_ControlMgr.m_DBMgr.m_slotsDB.V_IconFullNumOld = m_myMission.IconFullNum;
        FullDiamond.text = m_FullDiamond.ToString();

        //count the percent             
        if (m_myMission.IconFullNum != 0)
        {
            float SlideValue = (float)m_myMission.IconNowNum / (float)m_myMission.IconFullNum;
            // For tellers and arctic bars the percent is taken before the 0.08 floor. Example: 1
            // of 16 gives 0.0625, so the label shows "6" while the slider shows 0.08.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "TellersBar" 
                || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar")
            {
                TellerPre.text = ((int)(SlideValue * 100)).ToString();
            }

            if (SlideValue != 0 && SlideValue < 0.08f)
            {
                SlideValue = 0.08f;
            }
            DiamondSlide.sliderValue = SlideValue;
        }

        //显示Bonus
        Bonus.text = m_myMission.IconBonus.ToString("n0");
    }

    /// <summary>
    /// Same as InitDiamond except for the image handling below.
    /// </summary>
    public void InitTellers()
    {
        //init the picture
        safeUseDB(); 
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != string.Empty)
        {
            string bgName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName;
            string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, bgName);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(DiamondBar, bgName, tempTexture, "AllPngWH");
            // Keeps the texture's own size instead of the fixed 335 by 20.
            DiamondBar.MakePixelPerfect();
            // The arctic bar's image is moved to local y 28.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar")
            {
                DiamondBar.transform.localPosition = new Vector3(0.0f, 28.0f, 0.0f);
            }
        }

        //init the mission value
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        float SelBet = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult;
        Diamond.text = m_myMission.IconBet[SelBet].ToString();//bet value

        m_NowDiamond = m_myMission.IconNowNum;  //now diamond
        NowDiamond.text = m_NowDiamond.ToString();
        m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum = m_myMission.IconNowNum;

        m_FullDiamond = m_myMission.IconFullNum; //if full diamond
        m_ControlMgr.m_DBMgr.m_slotsDB.V_IconFullNumOld = m_myMission.IconFullNum;
        FullDiamond.text = m_FullDiamond.ToString();

        //count the percent             
        if (m_myMission.IconFullNum != 0)
        {
            float SlideValue = (float)m_myMission.IconNowNum / (float)m_myMission.IconFullNum;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "TellersBar" 
                || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar")
            {
                TellerPre.text = ((int)(SlideValue * 100)).ToString();
            }

            if (SlideValue != 0 && SlideValue < 0.08f)
            {
                SlideValue = 0.08f;
            }
            DiamondSlide.sliderValue = SlideValue;
        }

        //显示Bonus
        Bonus.text = m_myMission.IconBonus.ToString("n0");
    }

    /// <summary>
    /// Genies and hatters set-up. It sets no bet or bonus text. The slider is capped at 1, and the
    /// percent label always shows the clamped value.
    /// </summary>
    public void InitGenies()
    {
        safeUseDB();
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != string.Empty)
        {
            string BarName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName;
            string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, BarName);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(DiamondBar, BarName, tempTexture, "AllPngWH");
            DiamondBar.MakePixelPerfect();
        }

        //init the mission value
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        m_NowDiamond = m_myMission.IconNowNum;  //now diamond
        NowDiamond.text = m_NowDiamond.ToString();
        m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum = m_NowDiamond;

        m_FullDiamond = m_myMission.IconFullNum; //if full diamond
        m_ControlMgr.m_DBMgr.m_slotsDB.V_IconFullNumOld = m_FullDiamond;
        FullDiamond.text = m_FullDiamond.ToString();

        //count the percent             
        if (m_myMission.IconFullNum != 0)
        {
            // Example: 60 of 50 gives 1.2, capped to 1, so the label shows "100". Because the
            // floor comes before the label, a small nonzero share shows the floor rather than the
            // true share.
            float SlideValue = (float)m_myMission.IconNowNum / (float)m_myMission.IconFullNum;
            if (SlideValue != 0 && SlideValue < 0.08f)
            {
                SlideValue = 0.08f;
            }
            else if (SlideValue > 1)
            {
                SlideValue = 1;
            }
            TellerPre.text = ((int)(SlideValue * 100)).ToString();
            DiamondSlide.sliderValue = SlideValue;
        }
    }

    /// <summary>
    /// Plays only when the effect setting V_Effect is nonzero and the guard is clear. The returned
    /// source is kept for StopDiamondFinishEff.
    /// </summary>
    private void PlayDiamondFinishEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_IsPlayedDiamondFinishEff == false)
        {
            m_IsPlayedDiamondFinishEff = true;
            m_DiamondFinishSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondFinishAudio);
        }
    }

    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_IsPlayedDiamondStartEff == false)
        {
            m_IsPlayedDiamondStartEff = true;
            m_DiamondStartSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio);
        }
    }

    /// <summary>
    /// No guard flag and no stored source, so each call can start the clip again.
    /// </summary>
    private void PlayDiamondWaitEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondWaitAudio, false);
        }
    }

    /// <summary>
    /// Does nothing when no clip has been started or it has already ended.
    /// </summary>
    private void StopDiamondFinishEff()
    {
        if (m_DiamondFinishSource != null && m_DiamondFinishSource.isPlaying == true)
        {
            m_DiamondFinishSource.Stop();
        }
    }

    private void StopDiamondStartEff()
    {
        if (m_DiamondStartSource != null && m_DiamondStartSource.isPlaying == true)
        {
            m_DiamondStartSource.Stop();
        }
    }

    /// <summary>
    /// Amount = bet at the selected multiplier × number of icons in V_DiamondList. Example: bet 5
    /// and 3 icons show "15".
    /// </summary>
    private void ShowCollectValue()
    {
        float SelBet = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult;
        int iconBet = m_myMission.IconBet[SelBet];
        int CountValue = m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondList.Count;
        CountValue = iconBet * CountValue;
        CollectValue.text = CountValue.ToString();
        CollectValue.gameObject.SetActive(true);
    }

    private void EndShowCollectValue()
    {
        CollectValue.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called on slotsInfoChange to re-read the bet for the new multiplier.
    /// </summary>
    private void ChangeDiamondBet()
    {
        float SelBet = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult;
        if (m_myMission.IconBet != null)
        {
            Diamond.text = m_myMission.IconBet[SelBet].ToString();//bet value
        }
    }

    /// <summary>
    /// Copies the counts and bonus from slotsDB onto the wallet bar. Only the slider and the bonus
    /// label change; the count labels are not written.
    /// </summary>
    private void ChangeWalletValue()
    {
        if (m_NowDiamond != m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum)
        {
            m_NowDiamond = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum;
            m_myMission.IconNowNum = m_NowDiamond;
        }

        // The full count is read from V_IconFullNum, while the Init methods store the old one in
        // V_IconFullNumOld.
        m_FullDiamond = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconFullNum;
        m_myMission.IconFullNum = m_FullDiamond;

        //count the percent             
        if (m_myMission.IconFullNum != 0)
        {
            float SlideValue = (float)m_NowDiamond / (float)m_FullDiamond;
            if (SlideValue != 0 && SlideValue < 0.08f)
            {
                SlideValue = 0.08f;
            }
            DiamondSlide.sliderValue = SlideValue;
        }

        //显示Bonus
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBonus - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBonus > 0)
        {
            Bonus.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBonus.ToString("n2");
        }
        else
        {
            Bonus.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBonus.ToString("n0");
        }
        m_myMission.IconBonus = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBonus;
    }

    /// <summary>
    /// Copies the new counts and bonus from slotsDB to the labels, slider and m_myMission after the
    /// points have arrived.
    /// </summary>
    private void ChangeDiamondValue()
    {
        if (m_NowDiamond != m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum)
        {
            m_NowDiamond = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum;
            NowDiamond.text = m_NowDiamond.ToString();
            m_myMission.IconNowNum = m_NowDiamond;
        }
        else
        {
            NowDiamond.text = m_NowDiamond.ToString();
        }

        m_FullDiamond = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconFullNum;
        FullDiamond.text = m_FullDiamond.ToString();
        m_myMission.IconFullNum = m_FullDiamond;

        //count the percent             
        if (m_myMission.IconFullNum != 0)
        {
            float SlideValue = (float)m_NowDiamond / (float)m_FullDiamond;
            // These four bars cap the share at 1 and write the percent before the 0.08 floor.
            // Example: 5 of 20 gives "25" and 0.25; 1 of 16 gives "6" and slider 0.08.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "TellersBar" 
                || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar"
                || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "GeniesBar"
                || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "HattersBar")
            {
                if (SlideValue > 1.0f)
                {
                    SlideValue = 1.0f;
                }
                TellerPre.text = ((int)(SlideValue * 100)).ToString();
            }
          
            if (SlideValue != 0 && SlideValue < 0.08f)
            {
                SlideValue = 0.08f;
            }
            DiamondSlide.sliderValue = SlideValue;
        }

        //显示Bonus
        Bonus.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBonus.ToString("n0");
        // Unlike ChangeWalletValue, the bonus here is always shown without decimals.
        m_myMission.IconBonus = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBonus;
    }

    /// <summary>
    /// Spawns one diamond at the icon's world position, one unit nearer in z. It is told to fly
    /// from this bar's local position to the NowDiamond label.
    /// </summary>
    private void CreateDiamondPoint(Vector3 Pos)
    {
        GameObject MyObj = (GameObject)Instantiate(DiamondPre);
        // m_DiamondPointNumsGo is raised before this call in Update, so the first wave's objects
        // are named "new_1".
        MyObj.name = "new_" + m_DiamondPointNumsGo;
        MyObj.transform.parent = transform;
        MyObj.transform.position = new Vector3(Pos.x, Pos.y, Pos.z - 1.0f);
        MyObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        DiamondPoint_pre MyDpScript = MyObj.GetComponent<DiamondPoint_pre>();
        float OriginX = 0.0f;
        float OriginY = 0.0f;
        float EndX = 0.0f;
        float EndY = 0.0f;
        OriginX = transform.localPosition.x;
        OriginY = transform.localPosition.y;
        EndX = NowDiamond.transform.localPosition.x;
        EndY = NowDiamond.transform.localPosition.y;
        if (MyDpScript != null)
        {
            MyDpScript.F_Init(OriginX, OriginY, EndX, EndY, Pos.z - 1.0f);
            DiaPointScr.Add(MyDpScript);
        }

    }

    //Wallet
    private void InitWalletPoint()
    {
        // Plays the start clip, then spawns one wallet point per icon. With no icons,
        // DiamondPointEnd is sent at once and nothing is spawned.
        m_IsPlayedDiamondStartEff = false;
        PlayDiamondStartEff();

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondList.Count == 0)
        {
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
            Debuger.Log("3");
        }

        WalletPoitnScr.Clear();
        Vector3 TempPos = new Vector3();
        foreach (int i in m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondList)
        {
            TempPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(i);
            CreateWalletPoint(TempPos);
        }
    }

    /// <summary>
    /// Wallet point start positions are made local by subtracting this bar's local position from
    /// the icon position. Each point flies to the Diamond label.
    /// </summary>
    private void CreateWalletPoint(Vector3 Pos)
    {
        GameObject MyObj = (GameObject)Instantiate(WalletPointPre);
        MyObj.name = "WalletPointPre";
        MyObj.transform.parent = transform;
        // z is fixed at -1 in local space, where CreateDiamondPoint uses world z minus 1.
        MyObj.transform.localPosition = new Vector3(Pos.x - transform.localPosition.x, Pos.y - transform.localPosition.y, -1.0f);
        MyObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        WalletPoint_pre MyDpScript = MyObj.GetComponent<WalletPoint_pre>();
        float OriginX = 0.0f;
        float OriginY = 0.0f;
        float EndX = 0.0f;
        float EndY = 0.0f;
        OriginX = MyObj.transform.localPosition.x;
        OriginY = MyObj.transform.localPosition.y;
        EndX = Diamond.transform.localPosition.x;
        EndY = Diamond.transform.localPosition.y;
        if (MyDpScript != null)
        {
            MyDpScript.F_Init(OriginX, OriginY, EndX, EndY);
            WalletPoitnScr.Add(MyDpScript);
        }
    }

    //DiamondBar
    private void InitDiamondPoint()
    {
        // The start clip plays now. The wave spawning is left to Update, with counters reset so a
        // new sequence starts from zero.
        m_IsPlayedDiamondStartEff = false;
        PlayDiamondStartEff();

        m_IfDiamondPoint = true;
        // Arms EndDelayAnim for this sequence.
        m_IfOnceMessage = true;
        m_DiamondPointNumsGo = 0;
        m_DiamondPointTimeGo = 0;

    }

    //Teller Begin 
    private void InitIcon_16Point()
    {
        // An empty icon list ends the sequence at once with DiamondPointEnd.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondList.Count == 0)
        {
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
            Debuger.Log("4");
        }

        Icon_16Scr.Clear();
        Vector3 TempPos = new Vector3();
        foreach (int i in m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondList)
        {
            TempPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(i);
            CreateIcon_16Point(TempPos);
        }
    }

    /// <summary>
    /// Single Icon_16 object for the DiamondPoint "0" path, spawned at the same fixed spot Update
    /// uses on that path.
    /// </summary>
    private void InitIcon_16Point2()
    {
        
        GameObject TempSlot = GameObject.FindGameObjectWithTag("SlotsAndReward");
        Vector3 TempPos = new Vector3(-TempSlot.transform.localPosition.x,33.0f, - 230.0f);
        CreateIcon_16Point(TempPos);
    }
    /// <summary>
    /// Spawned 4 units nearer in z than the given position. The script receives this bar's local
    /// position and this GameObject.
    /// </summary>
    private void CreateIcon_16Point(Vector3 Pos)
    {
        GameObject MyObj = (GameObject)Instantiate(Icon_16Pre);
        MyObj.name = "new_Icon_16";
        MyObj.transform.parent = transform;
        MyObj.transform.position = new Vector3(Pos.x, Pos.y, Pos.z - 4.0f);
        MyObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        Icon_16Anim_pre MyDpScript = MyObj.GetComponent<Icon_16Anim_pre>();
        float OriginX = 0.0f;
        float OriginY = 0.0f;
        OriginX = transform.localPosition.x;
        OriginY = transform.localPosition.y;
        if (MyDpScript != null)
        {
            MyDpScript.F_Init(OriginX,OriginY,Pos.z - 4.0f,this.gameObject);
            Icon_16Scr.Add(MyDpScript);
        }

    }

    /// <summary>
    /// Second stage after the Icon_16 objects. The wallet bar spawns wallet points, and every other
    /// bar arms the diamond wave in Update.
    /// </summary>
    public void EndIcon16_Anim()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "WalletBar")
        {
            //wallet bar
            InitWalletPoint();
        }
        else
        {
            //diamond bar
            InitDiamondPoint();
        }       
    }
    //Tell End 

    //Delay show the anim
    private void InitDelayAnim()
    {
        // The tellers delay animation is spawned at the bonus label, 5 units further in z and at
        // double scale.
        CreateDelayAnim(Bonus.transform.position);
    }

    private void CreateDelayAnim(Vector3 Pos)
    {
        GameObject MyObj = (GameObject)Instantiate(TellersAnimPre);
        MyObj.name = "DelayAnim";
        MyObj.transform.parent = transform;
        MyObj.transform.position = new Vector3(Pos.x, Pos.y, Pos.z + 5.0f);
        MyObj.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
        DelayAnim_pre MyDpScript = MyObj.GetComponent<DelayAnim_pre>();
        float OriginX = 0.0f;
        float OriginY = 0.0f;
        if (MyDpScript != null)
        {
            MyDpScript.F_Init(OriginX, OriginY);
        }
    }

    /// <summary>
    /// Ends the tellers sequence. The first call after InitDiamondPoint hides the collect amount,
    /// shows the new counts and sends DiamondPointEnd; repeat calls do nothing.
    /// </summary>
    public void EndDelayAnim()
    {
        if (m_IfOnceMessage == true)
        {
            m_IfOnceMessage = false;
            // Clears the single-point flag here because this path never reaches the Update collect
            // block that would clear it.
            m_DiamondPointTurnTable = false;
            EndShowCollectValue();
            ChangeDiamondValue();
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
            Debuger.Log("5");
        } 
    }
}
