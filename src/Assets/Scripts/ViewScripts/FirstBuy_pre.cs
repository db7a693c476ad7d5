/// <summary>
/// First buy_pre.
/// </summary>
using UnityEngine;

public class FirstBuy_pre : ViewBase, AlertHandler, EventHandler {
	
	public UILabel VipPointsLabel;
	public UILabel TimeLabel;
	public UILabel CoinsLabel;
	public UILabel PricesLabel;
	
	public GameObject loadingObj;
	
	/// <summary>
	/// Rebuilt every frame from the stored remaining seconds, so the label follows whatever
	/// FirstBuy_remainder holds.
	/// </summary>
	System.TimeSpan ts;
	
	string lastTime = "00:00:00";
	
	void Start () {
		
		safeUseDB ();
		
		RegisterEventHandle (EM_GAMEEVENT.CheckPay, this);
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		RegisterEventHandle(EM_GAMEEVENT.PayOver,this);
		
		m_ControlMgr.m_PhoneHelper.F_InitShopItem (m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid);
		CoinsLabel.text = m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_value.ToString ("n0");
		PricesLabel.text = "$" + m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_price;
		VipPointsLabel.text = string.Format ("+{0} Status Points", m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_vippo);
		
		m_ControlMgr.m_PhoneHelper.SendDesc (1);
		
		// Five seconds after SendDesc(1), CancelCloseShop is called on the phone helper.
		Invoke ("CancelSendDesc2", 5.0f);
		
	}
	void Update () {
		InitTime ();
		// TotalHours keeps hours past 24 unwrapped, e.g. 90061 seconds gives "25:01:01".
		lastTime =  ((int)ts.TotalHours).ToString().PadLeft(2, '0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
		TimeLabel.text = lastTime;
	}
	void InitTime ()
	{	
		// The remainder goes through ToString and int.Parse as whole seconds; a value outside int
		// range throws.
		ts = new System.TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder.ToString()));
	}
	void CancelSendDesc2 ()
	{
		m_ControlMgr.m_PhoneHelper.CancelCloseShop ();
	}
	#region OnClickDoSomeThings implementation
	public override void OnClickDoSomeThings ()
	{
		OnClickClose ();
	}
	
	#endregion
	#region EventHandler implementation
	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.CheckPay) {
			// Any value other than exactly "False" counts as paid: the product id and remainder
			// are cleared, so the timer reads 00:00:00 next frame.
			if (Parameter1 != "False") {
				m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
				m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
			}
		} else if (EventId == EM_GAMEEVENT.EscCloseAlert) {
			OnClickClose ();
		}else if(EventId == EM_GAMEEVENT.PayOver){
			// PayOver hides the loading overlay that OnClickGoto shows.
			loadingObj.SetActive (false);
		}
	}
	#endregion
	#region AlertHandler implementation
	public void F_ShowAlert (string Parameter)
	{
	}
	public void F_ClosedAlert ()
	{
		safeUseDB ();
		OnClickClose ();
	}
	#endregion
	void OnClickClose ()
	{
		UnregisterObjEvent (this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.Cancel, string.Empty, string.Empty);
	}

	void OnClickGoto ()
	{
		loadingObj.SetActive (true);
		// Loading stays up until PayOver arrives.
		m_ControlMgr.m_PhoneHelper.F_BuyItem (m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 1);
	}
}
