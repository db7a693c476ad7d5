/*
 * Login prompt that shows the Facebook bonus amount and starts Facebook login when its button is
 * clicked; Esc, the close button or the alert closing all load the "Scence" scene, unregister and
 * return Cancel.
 */
using System;
using UnityEngine;

public class FacebookLogin_pre : ViewBase,AlertHandler,EventHandler {
	public UILabel FBNum1;
	
	#region AlertHandler implementation
	
	public void F_ShowAlert (string Parameter)
	{
		// Fully transparent backdrop behind this prompt.
		m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.0f);
	}
	
	public void F_ClosedAlert ()
	{
		safeUseDB ();
		OnClickClose ();
	}
	
	#endregion
	
	#region EventHandler implementation
	
	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert) {
			OnClickClose ();
		}
	}
	#endregion

	void OnClickClose ()
	{
		m_ControlMgr.m_DBMgr.F_ChangeScence ("Scence", true,true,false,false);
		UnregisterObjEvent (this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.Cancel, string.Empty, string.Empty);
	}
	void OnClickFacebook()
	{
		m_ControlMgr.m_FbHelper.FB_CallFBLogin (null);
	}
	// Use this for initialization
	void Start () {
		safeUseDB ();
		RegisterEventHandle (EM_GAMEEVENT.EscCloseAlert, this);
		// Parsed as int and grouped, e.g. "50000" shows "50,000"; non-numeric or out-of-int-range
		// text throws.
		FBNum1.text = int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
