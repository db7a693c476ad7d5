/*
 * Shows a Facebook bonus popup that asks the settings store for the bonus on start and then reacts
 * to each FacebookBonusEvent by its first parameter. "0" fills the title and coin labels and swaps
 * the loading view for the bonus view, "1" shows the expired view, "3" closes at once. "2" sends a
 * coin-add event and an analytics line, hides the bonus view and starts a three-second timer that
 * Update uses to close the alert. OnClickCollect shows loading and sends the collect request whose
 * reply arrives as one of these events.
 */
using System;
using UnityEngine;

public class FaceBookBonus_pre : ViewBase,AlertHandler,EventHandler {
	public GameObject GiftExpired;
	public GameObject LoadingObj;
	public GameObject BonusObj;
	public UILabel FBBTitle;
	public UILabel FBBCoins;
	
	/// <summary>
	/// Set true only when the alert is shown with parameter "0"; it selects the branch taken for
	/// reply "2", though both branches send the same event and log.
	/// </summary>
	bool m_IfScence = false;
	
	// Use this for initialization
	void Start () {
		safeUseDB ();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		RegisterEventHandle(EM_GAMEEVENT.FacebookBonusEvent,this);
		// Handlers are registered before the request starts, so a FacebookBonusEvent raised during
		// this call still reaches HandleEventMsg.
		m_ControlMgr.m_DBMgr.m_SettingDB.F_StartFacebookBonus();
	}
	
	/// <summary>
	/// Timer state for the delayed close after collecting: the flag arms it, m_DelayGo3 accumulates
	/// seconds and m_DelayTime3 is the limit.
	/// </summary>
	bool m_IfDelay3 = false;
	
	float m_DelayGo3 = 0f;
	
	float m_DelayTime3 = 3f;
	
	// Update is called once per frame
	void Update () {
		if (m_IfDelay3)
		{
			m_DelayGo3 += Time.deltaTime;
			// Strict greater-than, so at 60 fps (about 0.0167 s a frame) the close runs on roughly
			// frame 181; the flag is cleared first so OnClickClose runs only once.
			if (m_DelayGo3 > m_DelayTime3)
			{
				m_IfDelay3 = false;
				OnClickClose();
			}
		}
	}
	
	#region AlertHandler implementation
	public void F_ShowAlert (string Parameter){
		if(Parameter == "0")
		{
			m_IfScence = true;
		}
		else
		{
			m_IfScence = false;
		}
	}
	
	public void F_ClosedAlert (){
	}
	#endregion
	
	public void HandleEventMsg( EM_GAMEEVENT EventId,string Parameter1,string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.EscCloseAlert)
		{
		}
		else if (EventId == EM_GAMEEVENT.FacebookBonusEvent)
		{
			if(Parameter1 == "0")
			{
				FBBTitle.text = m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusDesc;
				// The coin string is parsed as a long and grouped, e.g. "1500000" becomes
				// "$1,500,000" (separator follows the current culture); a non-numeric value throws
				// here.
				FBBCoins.text = "$" + long.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusCoins).ToString("n0");
				LoadingObj.SetActive(false);
				BonusObj.SetActive(true);
			}
			else if (Parameter1 == "1")
			{
				LoadingObj.SetActive(false);
				GiftExpired.SetActive(true);
			}
			else if (Parameter1 == "2")
			{
				if (m_IfScence)
				{
					//给用户加钱
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusAddCoins.ToString(),"true");
					int MissionId = 0;
					if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
					{
						MissionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id ;
					}						
					// Pipe-separated key:value analytics record; G is the current mission id or 0
					// when there is no mission.
					m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog ("T0G", "U:"+ m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +  "|M:" + 0 + "|G:" + MissionId 
						+ "|E:" + 11 + "|I:" + 0 + "|C:" + m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusAddCoins + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);
				}
				else
				{
					//加钱，直接加钱
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusAddCoins.ToString(),"true");
					int MissionId = 0;
					if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
					{
						MissionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id ;
					}						
					m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog ("T0G", "U:"+ m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +  "|M:" + 0 + "|G:" + MissionId 
						+ "|E:" + 11 + "|I:" + 0 + "|C:" + m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusAddCoins + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);
				}
				//关
				BonusObj.SetActive(false);
				// Lighter backdrop while the three-second close timer runs.
				m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.2f);
				m_IfDelay3 = true;
			}
			else if (Parameter1 == "3")
			{
				OnClickClose();
			}
		}
	}
	
	void OnClickCollect()
	{
		//领取
		LoadingObj.SetActive(true);
		BonusObj.SetActive(false);
		// Loading stays visible until the reply event selects the next view.
		m_ControlMgr.m_DBMgr.m_SettingDB.F_GetFacebookBonus();
	}
	
	void OnClickClose ()
	{
		// Unregistering before returning the result stops later events from reaching this closed
		// view.
		UnregisterObjEvent (this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.forgo, string.Empty, string.Empty);
	}
}
