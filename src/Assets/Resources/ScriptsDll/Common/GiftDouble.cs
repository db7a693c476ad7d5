/*
 * Shows a limited-time reward badge driven by an activity record that the settings database
 * returns for 11, fetched again whenever ActiveOk fires. Update ticks the record's CountTime down
 * once per second and redraws three countdown labels through SetInfoStr. Every seven seconds it
 * checks whether the activity image exists in resources, under "active/" plus an MD5 hash of its
 * address. If it does, SetInfoOn shows the badge and its multiplier effects, and the Title and
 * countdown labels swap every three seconds. When the record is missing or the count reaches zero,
 * SetInfoOff hides everything on each frame, and a two-minute timer re-arms the one-off X2/X3
 * burst effect.
 */
using UnityEngine;

public class GiftDouble_pre : ViewBase, EventHandler
{
    public GameObject MainEff;
    public GameObject X2MainEff;
    public GameObject X3MainEff;

    public GameObject X2Eff;
    public GameObject X3Eff;

    public UILabel CollDown2;
    public UILabel CollDown3;

    public GameObject Father;
    public UILabel Title;
    public UILabel CoolDown;
    public BoxCollider CollBox;
    public GameObject Eff;

    /// <summary>
    /// Activity record whose CountTime Update decrements in place; null keeps the badge hidden.
    /// </summary>
    private SettingDB.ActivityInfo m_LimitInfo;
    private float m_Refresh;
    private bool m_IfStartChange;
    private float m_ChangeTimeGo;
    /// <summary>
    /// m_ChangeTime, m_ChangeTime2 and m_checkPicTime are periods in seconds for the label swap,
    /// the burst re-arm and the image check.
    /// </summary>
    private float m_ChangeTime = 3;

    private float m_ChangeTimeGo2;
    private float m_ChangeTime2 = 120;

    /// <summary>
    /// Starts at 3 so the first image check comes after just over 4 seconds instead of 7; after
    /// each check it restarts from 0.
    /// </summary>
    private float m_checkPicTimeGo = 3;
    private float m_checkPicTime = 7;
    private string m_BackImg = string.Empty;

    /// <summary>
    /// True while the X2/X3 burst may play on the next SetInfoOn; cleared when it plays and set
    /// again by the 120-second timer.
    /// </summary>
    private bool m_IfEff = true;
    private bool m_IfStartChange2 = true;
    private void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(11);
    }
    private void Update()
    {
        // m_IfStartChange2 starts true, so every 120 seconds m_IfEff is set again and the next
        // SetInfoOn shows the burst once more.
        if (m_IfStartChange2)
        {
            m_ChangeTimeGo2 += Time.deltaTime;
            if (m_ChangeTimeGo2 > m_ChangeTime2)
            {
                m_ChangeTimeGo2 = 0;
                if (!m_IfEff)
                {
                    m_IfEff = true;
                }
            }
        }
        // Title and CoolDown alternate every 3 seconds; SetInfoOn zeroes this timer on every image
        // check, so the swap cycle restarts each time the image is found.
        if (m_IfStartChange)
        {
            m_ChangeTimeGo += Time.deltaTime;
            if (m_ChangeTimeGo > m_ChangeTime)
            {
                m_ChangeTimeGo = 0;
                if (Title.gameObject.activeSelf)
                {
                    CoolDown.gameObject.SetActive(true);
                    Title.gameObject.SetActive(false);
                }
                else
                {
                    CoolDown.gameObject.SetActive(false);
                    Title.gameObject.SetActive(true);
                }
            }
        }

        m_checkPicTimeGo += Time.deltaTime;
        if (m_LimitInfo != null)
        {
            if (m_LimitInfo.CountTime > 0)
            {
                m_Refresh += Time.deltaTime;
                // Subtracting one instead of zeroing keeps the fractional remainder, so ticks stay
                // in step with real time; only one second is taken per frame, so a surplus from a
                // long frame is drained over the following frames.
                if (m_Refresh >= 1f)
                {
                    m_Refresh -= 1f;
                    m_LimitInfo.CountTime--;
                    SetInfoStr();
                }
                if (m_checkPicTimeGo > m_checkPicTime)
                {
                    m_checkPicTimeGo = 0;
                    // The badge can only appear once a file under this hashed name exists in
                    // resources; the check repeats every 7 seconds while the count is positive.
                    m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_LimitInfo.ActiveImgAdd);
                    if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
                    {
                        SetInfoOn();
                    }
                }
            }
            else
            {
                // Runs every frame while the count is zero or below, re-hiding the badge and
                // restoring MainEff.
                SetInfoOff();
            }
        }
        else
        {
            SetInfoOff();
        }
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.ActiveOk:
                {
                    m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(11);
                }
                break;
        }
    }
    private void SetInfoStr()
    {
        // Example: CountTime 90061 seconds is 1 day 1:01:01; the day branch folds days into hours
        // and prints 25:01:01. With no days, Days*24 adds nothing, so all three labels get the
        // same text in either branch.
        System.TimeSpan counttime = new System.TimeSpan(0, 0, m_LimitInfo.CountTime);
        if (counttime.Days > 0)
        {
            CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", counttime.Days * 24 + counttime.Hours, counttime.Minutes, counttime.Seconds);
            CollDown2.text = string.Format("{0:00}:{1:00}:{2:00}", counttime.Days * 24 + counttime.Hours, counttime.Minutes, counttime.Seconds);
            CollDown3.text = string.Format("{0:00}:{1:00}:{2:00}", counttime.Days * 24 + counttime.Hours, counttime.Minutes, counttime.Seconds);
        }
        else
        {
            CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", counttime.Hours, counttime.Minutes, counttime.Seconds);
            CollDown2.text = string.Format("{0:00}:{1:00}:{2:00}", counttime.Days * 24 + counttime.Hours, counttime.Minutes, counttime.Seconds);
            CollDown3.text = string.Format("{0:00}:{1:00}:{2:00}", counttime.Days * 24 + counttime.Hours, counttime.Minutes, counttime.Seconds);
        }
    }
    public void SetInfoOn()
    {
        m_IfStartChange = true;
        m_ChangeTimeGo = 0;
        Father.SetActive(true);
        Eff.SetActive(true);
        // Both labels hidden is the state SetInfoOff leaves, so Title is shown first; otherwise
        // the current swap state is kept.
        if (!CoolDown.gameObject.activeSelf && !Title.gameObject.activeSelf)
        {
            CoolDown.gameObject.SetActive(false);
            Title.gameObject.SetActive(true);
        }
        // Only 2 and 3 change the main effect; any other value leaves whichever main effect is
        // active, such as MainEff as restored by SetInfoOff.
        float needBeishu = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(11);
        if (needBeishu == 2)
        {
            MainEff.SetActive(false);
            X2MainEff.SetActive(true);
            X3MainEff.SetActive(false);
        }
        else if (needBeishu == 3)
        {
            MainEff.SetActive(false);
            X2MainEff.SetActive(false);
            X3MainEff.SetActive(true);
        }
        // Because SetInfoOn repeats on every image check, the burst shows on the first call and is
        // hidden on later calls until the 120-second timer sets m_IfEff again.
        if (m_IfEff)
        {
            m_IfEff = false;
            m_ChangeTimeGo2 = 0;
            if (needBeishu == 2)
            {
                X2Eff.SetActive(true);
                X3Eff.SetActive(false);
            }
            else if (needBeishu == 3)
            {
                X2Eff.SetActive(false);
                X3Eff.SetActive(true);
            }
        }
        else
        {
            X2Eff.SetActive(false);
            X3Eff.SetActive(false);
        }
    }
    public void SetInfoOff()
    {
        m_IfStartChange = false;
        Father.SetActive(false);
        Eff.SetActive(false);
        CoolDown.gameObject.SetActive(false);
        Title.gameObject.SetActive(false);

        MainEff.SetActive(true);
        X2MainEff.SetActive(false);
        X3MainEff.SetActive(false);

        X2Eff.SetActive(false);
        X3Eff.SetActive(false);
    }
    /// <summary>
    /// Click handler, reached through NGUI's OnClick message on this object's collider; opens the
    /// activity info alert using the index the settings DB returns for 11.
    /// </summary>
    void OnClick()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex(11), null, string.Empty, true);
    }
}
