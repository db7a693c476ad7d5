/*
 * Plays a five-of-a-kind celebration popup. Start dims the backdrop, plays the sound when effects
 * are on and shifts the popup 67 units right while a race is open. F_StartPlay starts an
 * AnimHandle that Update drives, and PlayingCallBack counts passes so that StopPlay closes after
 * the last one. Closing stops the sound; when the top five-of-a-kind flag is set it clears the
 * flag, hides Main, clears the backdrop and lets Update return the result after a short delay,
 * otherwise it returns forgo at once.
 */
using UnityEngine;
public class FiveInARow_pre : ViewBase,AlertHandler {
    public GameObject Main;
    public AudioClip FiveSoundEff;
    /// <summary>
    /// m_countMax counts finished passes; a pass ends when the frame index reaches m_PlayMaxPic,
    /// and m_AllMaxPic passes stop the animation.
    /// </summary>
    int m_countMax = 0;
    int m_PlayMaxPic = 19;
    int m_AllMaxPic = 1;
    private AudioSource m_EffSource;
    bool m_IfDelayTop = false;
	
	public void F_ShowAlert (string Parameter)
	{
		
	}
	
	public void F_ClosedAlert ()
	{
		
	}
    void OnClickClose ()
    {
        if (m_EffSource != null)
            m_EffSource.Stop();
        // The flag is cleared so this delayed path runs once per five-of-a-kind result.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFiveOfAKind)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFiveOfAKind = false;
            Main.SetActive(false);
            m_IfDelayTop = true;
            m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.0f);
        }
        else
        {
            OnClickClose2();
        }
    }
	void OnClickClose2 ()
	{
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.forgo, string.Empty, string.Empty);
	}
	void Start () {
        safeUseDB();
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.2f);
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(FiveSoundEff, false);
        }
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace) {
			transform.localPosition = new Vector3(transform.localPosition.x + 67, transform.localPosition.y, transform.localPosition.z);
		}
	}
	bool m_startAnim = false;

	float m_startAnimTime = 0.5f;

	float m_startAnimTimeGo = 0.0f;
	
	float m_DelayTimeTop = 0.1f;
	
	float m_DelayGoTop = 0.0f;
	
    AnimHandle m_AddAnim = new AnimHandle();
    bool m_IsStartPlay = false;
	// Update is called once per frame
	void Update () {
		if (m_IsStartPlay)
        {
            m_AddAnim.F_Update();
        }
		if (m_startAnim) {
			m_startAnimTimeGo += Time.deltaTime;
			if (m_startAnimTimeGo >= m_startAnimTime) {
				m_startAnim = false;
			}
		}
		if (m_IfDelayTop)
		{
			m_DelayGoTop += Time.deltaTime;
			// With a 0.1 s limit the close lands about seven frames later at 60 fps.
			if (m_DelayGoTop > m_DelayTimeTop )
			{
				m_IfDelayTop = false;
				OnClickClose2();
			}
		}
	}
    void StopPlay()
    {
        m_IsStartPlay = false;
        m_countMax = 0;
        m_AddAnim.F_StopPlayAnim();
        OnClickClose();
    }
    public void F_StartPlay()
    {
        // Guards against restarting an animation that is already playing.
        if (!m_AddAnim.IsPlayingAnim)
        {
            m_AddAnim.F_StartPlayAnim(true, true, gameObject, "PlayingCallBack");
            m_IsStartPlay = true;
        }
    }
    void PlayingCallBack()
    {
        // Trace: index reaches 19, resets to 0, m_countMax becomes 1, which meets m_AllMaxPic of
        // 1, so StopPlay ends the animation and closes.
        if (m_AddAnim.AnimPlayIndex >= m_PlayMaxPic)
        {
            m_AddAnim.AnimPlayIndex = 0;
            m_countMax++;
            if (m_countMax >= m_AllMaxPic)
            {
                StopPlay();
            }
        }
    }
}
