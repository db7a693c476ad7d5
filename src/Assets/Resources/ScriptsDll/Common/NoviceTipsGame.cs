/*
 * Runs a spin tutorial as a chain of timed steps, where each step's Update timer arms the next.
 * F_Init dims the background to 0.3 alpha, shows SpinLab and starts a 5-second timer. When it
 * ends, the overlay is hidden and OnAddOK/OnMinusOK raises SpinBox with its hint animation. The
 * spin UI then calls OnSpin and OnSpinOK. Four seconds after OnSpinOK the result hint appears,
 * HomeLab follows 5 seconds later, and 5 seconds after that EndHome rearranges depths, shows Anim2
 * and marks the tutorial done in the settings DB. Tracking events fire at three steps, but only
 * for a level 1 player whose V_NoviceTips is still 0.
 */
using UnityEngine;

public class NoviceTipsGame_pre : ViewBase
{
    public GameObject NoviceBG;
    public GameObject SpinLab;
    public GameObject SpiningLab;
    public GameObject HomeLab;

    public GameObject DiamondNotice;
    public GameObject TellersNotice;
    public GameObject NewNotice;
    public GameObject EnterSound;

    //节点动画
    public GameObject Anim0A;
    public GameObject Anim0B;
    public GameObject Anim0_Obj;

    public GameObject Anim1;
    public GameObject Anim1_Obj;

    public GameObject Anim2;
    public GameObject Anim2_Obj;

    //节点背景
    public GameObject Background;
    public GameObject PropBackground;
    //节点箱子
    public GameObject SpinBox;
    public GameObject AddBox;
    public GameObject ReduceBox;
    //花币图片
    public GameObject CoinPic;
    //工具栏
    public GameObject BackHome;
    public GameObject BackHomeRace;
    public GameObject BackHome1;
    public GameObject BackHome2;
    //比赛界面
    public RaceingPanel_pre raceScr;

    /// <summary>
    /// Set by F_Init; Start checks it so the bar-specific notices are set up only when this object
    /// was not started as the tutorial.
    /// </summary>
    private bool m_IfNewNotice;
    //有延迟交互节点
    private bool m_delay;
    /// <summary>
    /// Each delay block is a flag, an elapsed-time counter and a period in seconds; Update advances
    /// the counter only while the flag is set, then clears both and runs its step.
    /// </summary>
    private float m_delayTimeGo;
    private float m_delayTime = 5;
    private bool m_delay2;
    private float m_delayTimeGo2;
    private float m_delayTime2 = 5;
    private bool m_delay2A;
    private float m_delayTimeGo2A;
    private float m_delayTime2A = 5;
    private bool m_delay3;
    private float m_delayTimeGo3;
    private float m_delayTime3 = 5;

    //增加拉杆延迟
    private bool m_delayAdd;
    private float m_delayAddTimeGo;
    private float m_delayAddTime = 0.5f;

    //降低拉杆延迟
    private bool m_delayMinus;
    private float m_delayMinusTimeGo;
    private float m_delayMinusTime = 0.5f;

    //延迟显示玩法界面结束提示
    private bool m_IfDelaySpinOk;
    private float m_delaySpinOkGo;
    private float m_delaySpinOk = 4;

    public void F_Init()
    {
        safeUseDB();

        // Unity runs Start before the first Update, so when F_Init is called in the frame the
        // object is created, Start sees this flag and skips the notice setup.
        m_IfNewNotice = true;
        // Only z changes here: the background moves to -80, and EndHome later puts it at -60.
        Background.transform.localPosition = new Vector3(Background.transform.localPosition.x,//
                                                        Background.transform.localPosition.y,//
                                                        -80);
        Color tempColor = Background.GetComponentInChildren<UISprite>().color;
        Background.GetComponentInChildren<UISprite>().color = new Color(//
                                                        tempColor.r,//
                                                        tempColor.g,//
                                                        tempColor.b,//
                                                        0.3f);
        SpinLab.SetActive(true);
        // Starts the first step: 5 seconds later Update hides NoviceBG and SpinLab and calls
        // OnAddOK.
        m_delay2 = true;
    }

    void Start()
    {
        if (!m_IfNewNotice)
        {
            safeUseDB();
            //更换节点
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "DiamondBar")
            {
                // Bar names are matched as exact strings; a name matching none of the three shows
                // no notice.
                DiamondNotice.SetActive(true);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "TellersBar")
            {
                TellersNotice.SetActive(true);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar")
            {
                // ArcticBar reuses the TellersNotice node, shifted 70 units right of its current
                // position.
                TellersNotice.transform.localPosition = new Vector3(TellersNotice.transform.localPosition.x + 70,//
                                                                    TellersNotice.transform.localPosition.y,//
                                                                    TellersNotice.transform.localPosition.z);
                TellersNotice.SetActive(true);
            }
            //增加声音，主题音乐
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_EnterSound != string.Empty)
            {
                // Any non-empty V_EnterSound turns the sound object on.
                EnterSound.SetActive(true);
            }
        }
    }
    public void OnMinusOK()
    {
        Anim0_Obj.SetActive(false);
        // SpinBox goes to z -130 together with its Anim1 hint; OnSpin returns it to z -1.
        SpinBox.transform.localPosition = new Vector3(SpinBox.transform.localPosition.x,//
                                                         SpinBox.transform.localPosition.y,//
                                                                                  -130);
        Anim1.SetActive(true);
        // Tracking fires only on the first tutorial run: level 1 with V_NoviceTips still 0, which
        // EndHome changes to 1.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack(
                           "9_ClickSpin",
                           "TutorialStep",
                           "Tutorial",
                           1);
            m_ControlMgr.m_PhoneHelper.GetEventTrack("9_ClickSpinCoins",
                        "TutorialCoins",
                        "Tutorial",
                        m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
        }
    }
    public void OnAddOK()
    {
        // Adding and reducing lead to the same next step, OnMinusOK.
        OnMinusOK();
    }
    void Update()
    {
        if (m_delay)
        {
            m_delayTimeGo += Time.deltaTime;
            if (m_delayTimeGo > m_delayTime)
            {
                m_delayTimeGo = 0;
                m_delay = false;
                EndHome();
            }
        }
        if (m_delay2)
        {
            m_delayTimeGo2 += Time.deltaTime;
            if (m_delayTimeGo2 > m_delayTime2)
            {
                m_delayTimeGo2 = 0;
                m_delay2 = false;
                NoviceBG.SetActive(false);
                SpinLab.SetActive(false);
                OnAddOK();
            }
        }
        if (m_delay2A)
        {
            m_delayTimeGo2A += Time.deltaTime;
            if (m_delayTimeGo2A > m_delayTime2A)
            {
                m_delayTimeGo2A = 0;
                m_delay2A = false;
                SpiningLab.SetActive(false);
                EndBigWin();
            }
        }
        if (m_delay3)
        {
            m_delayTimeGo3 += Time.deltaTime;
            if (m_delayTimeGo3 > m_delayTime3)
            {
                m_delayTimeGo3 = 0;
                m_delay3 = false;
                OnClickOK();
            }
        }
        // m_delayAdd and m_delayMinus use half-second periods; the first brings ReduceBox to z
        // -130 with Anim0B, the second repeats OnMinusOK's SpinBox step without the tracking
        // events.
        if (m_delayAdd)
        {
            m_delayAddTimeGo += Time.deltaTime;
            if (m_delayAddTimeGo > m_delayAddTime)
            {
                m_delayAddTimeGo = 0;
                m_delayAdd = false;
                ReduceBox.transform.localPosition = new Vector3(ReduceBox.transform.localPosition.x,//
                                                              ReduceBox.transform.localPosition.y,//
                                                                                       -130);
                Anim0B.SetActive(true);
            }
        }
        if (m_delayMinus)
        {
            m_delayMinusTimeGo += Time.deltaTime;
            if (m_delayMinusTimeGo > m_delayMinusTime)
            {
                m_delayMinusTimeGo = 0;
                m_delayMinus = false;
                SpinBox.transform.localPosition = new Vector3(SpinBox.transform.localPosition.x,//
                                                 SpinBox.transform.localPosition.y,//
                                                                          -130);
                Anim1.SetActive(true);
            }
        }

        // Four seconds after OnSpinOK the overlay returns at 0.3 alpha with SpiningLab, and
        // m_delay2A starts the 5-second wait before EndBigWin.
        if (m_IfDelaySpinOk)
        {
            m_delaySpinOkGo += Time.deltaTime;
            if (m_delaySpinOkGo > m_delaySpinOk)
            {
                m_delaySpinOkGo = 0;
                m_IfDelaySpinOk = false;
                Color tempColor = Background.GetComponentInChildren<UISprite>().color;
                Background.GetComponentInChildren<UISprite>().color = new Color(//
                                                                tempColor.r,//
                                                                tempColor.g,//
                                                                tempColor.b,//
                                                                            0.3f);
                m_delay2A = true;
                NoviceBG.SetActive(true);
                SpiningLab.SetActive(true);
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack(
                                   "10_SpinResult",
                                   "TutorialStep",
                                   "Tutorial",
                                   1);
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("10_SpinResultCoins",
                                "TutorialCoins",
                                "Tutorial",
                                m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
                }
            }
        }
    }
    /// <summary>
    /// Leads to the last step: m_delay3 fires 5 seconds later and ends in OnClickOK and EndHome.
    /// </summary>
    private void EndBigWin()
    {
        SpiningLab.SetActive(false);
        HomeLab.SetActive(true);
        m_delay3 = true;
    }
    /// <summary>
    /// Undoes OnMinusOK's raise: SpinBox back to z -1 and Anim1 hidden.
    /// </summary>
    public void OnSpin()
    {
        SpinBox.transform.localPosition = new Vector3(SpinBox.transform.localPosition.x,//
                                        SpinBox.transform.localPosition.y,//
                                                                 -1);
        Anim1.SetActive(false);
    }
    /// <summary>
    /// Only arms the 4-second timer; the result hint itself appears from Update.
    /// </summary>
    public void OnSpinOK()
    {
        m_IfDelaySpinOk = true;
    }
    /// <summary>
    /// Reached from the m_delay3 timer in Update.
    /// </summary>
    void OnClickOK()
    {
        EndHome();
    }
    private void EndHome()
    {
        // Final layout: background at 0.5 alpha and z -60, both home buttons at z -70,
        // PropBackground at z 60.
        Color tempColor = Background.GetComponentInChildren<UISprite>().color;
        Background.GetComponentInChildren<UISprite>().color = new Color(//
                                                        tempColor.r,//
                                                        tempColor.g,//
                                                        tempColor.b,//
                                                                    0.5f);
        BackHome.transform.localPosition = new Vector3(BackHome.transform.localPosition.x,//
                                                        BackHome.transform.localPosition.y,//
                                                                                 -70);
        BackHomeRace.transform.localPosition = new Vector3(BackHomeRace.transform.localPosition.x,//
                                                        BackHomeRace.transform.localPosition.y,//
                                                                                 -70);

        Background.transform.localPosition = new Vector3(Background.transform.localPosition.x,//
                                                Background.transform.localPosition.y,//
                                                                         -60);
        PropBackground.transform.localPosition = new Vector3(PropBackground.transform.localPosition.x,//
                                                PropBackground.transform.localPosition.y,//
                                                                        60);
        HomeLab.SetActive(false);
        NoviceBG.SetActive(false);
        Anim2.SetActive(true);
        // Must be read before V_NoviceTips is set to 1 on the next line; read afterwards it would
        // always be false and the closing tracking events would not fire.
        bool firstTutorial = m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1;
        m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
        // Ending this tutorial also resets the third and fourth tutorial flags to 0.
        m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird = 0;
        m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsFourth = 0;
        if (firstTutorial)
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack(
                        "11_AfterTutorial",
                        "TutorialStep",
                        "Tutorial",
                        1);
            m_ControlMgr.m_PhoneHelper.GetEventTrack("11_AfterTutorialCoins",
                        "TutorialCoins",
                        "Tutorial",
                        m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
        }
    }
}
