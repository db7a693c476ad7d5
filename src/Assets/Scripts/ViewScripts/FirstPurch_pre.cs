/*
 * Shows a two-offer first-purchase popup built from the settings store's purchase info, closing at
 * once when that info is null. Start loads the background image (taken from the local resource
 * file if present, otherwise downloaded, with both paths ending in DownFinsh_CallBack), fills two
 * coin and price labels, and joins every product id into one comma list for shop setup. Each buy
 * button purchases Pid[0] or Pid[1] and logs a click event. Closing unregisters, returns Cancel
 * and frees resources tagged "active", the tag the background image is loaded under.
 */
using System;
using UnityEngine;

/// <summary>
/// First Purch_pre.
/// </summary>
public class FirstPurch_pre : ViewBase, AlertHandler, EventHandler {
	
	private SettingDB.FirstPurchInfo m_FirstPurchInfo;
	
	private int m_BtnCount;
	public UILabel[] CoinsList;
	public UILabel[] PricesList;
	public UISprite backImg;
	private string m_BackImg = string.Empty;
	
	
	void Start () {
		
		safeUseDB ();
		
		RegisterEventHandle (EM_GAMEEVENT.CheckPay, this);
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		
		m_FirstPurchInfo = m_ControlMgr.m_DBMgr.m_SettingDB.V_PurchInfo;
		
		// The button count comes from Pid entries, not from Coins or Price.
		m_BtnCount = m_FirstPurchInfo != null ? m_FirstPurchInfo.Pid.Count : 0;
		
		if (m_FirstPurchInfo != null) {
			ShowNotEnoughCoinsInfo ();
		} else {
			//直接关闭
			OnClickClose();
			// Return is needed because the code below dereferences m_FirstPurchInfo.
			return;
		}
		//金额和价格的初始化
		if (m_FirstPurchInfo.Coins.Count >= 2)
		{
			CoinsList[0].text= int.Parse(m_FirstPurchInfo.Coins[0]).ToString("n0");
			CoinsList[1].text= int.Parse(m_FirstPurchInfo.Coins[1]).ToString("n0");
			PricesList[0].text="$ " +m_FirstPurchInfo.Price[0];
			PricesList[1].text="$ " +m_FirstPurchInfo.Price[1];
		}
		else
		{
			// Start does not return here, so shop setup and SendDesc below still run after
			// closing.
			OnClickClose();
		}
		
		string pidString = string.Empty;
		if (m_FirstPurchInfo != null) {
			// Builds the list with no trailing comma, e.g. Pid ["a","b","c"] gives "a,b,c".
			for (int i = 0; i < m_BtnCount; i++) {
				pidString += m_FirstPurchInfo.Pid [i];
				if (i < m_BtnCount - 1) {
					pidString += ",";
				}
			}
			m_ControlMgr.m_PhoneHelper.F_InitShopItem (pidString);
		}
		
		m_ControlMgr.m_PhoneHelper.SendDesc (1);
		
		Invoke ("CancelSendDesc2", 5.0f);
		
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
			if (Parameter1 != "False") {
				// This success path clears the first-buy fields in the settings store, not
				// anything in m_FirstPurchInfo.
				m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
				m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
			}
		} else if (EventId == EM_GAMEEVENT.EscCloseAlert) {
			OnClickClose ();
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
		
		// Frees the background loaded by DownFinsh_CallBack under the "active" tag.
		m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr ("active", true);
	}

	void OnClickGoto1 ()
	{
		m_ControlMgr.m_PhoneHelper.F_BuyItem (m_FirstPurchInfo.Pid [0], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 1);
		m_ControlMgr.m_PhoneHelper.GetEventTrack ("buy_event", "CLICK", "BUY", 1);
	}

	void OnClickGoto2 ()
	{
		m_ControlMgr.m_PhoneHelper.F_BuyItem (m_FirstPurchInfo.Pid [1], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 1);
		m_ControlMgr.m_PhoneHelper.GetEventTrack ("buy_event", "CLICK", "BUY", 1);
	}
	
	private void ShowNotEnoughCoinsInfo ()
	{
		//背景图片的显示
		m_BackImg = "FirstPurch/" + m_FirstPurchInfo.ID + ".png";
		if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes (m_BackImg)) {
			DownFinsh_CallBack (string.Empty);
		} else {
			m_ControlMgr.m_ResHelper.F_DownLoadFile (m_FirstPurchInfo.BG,
                                                    	m_BackImg,DownFinsh_CallBack
			                                         );
		}
	}
	/// <summary>
	/// The string argument is not read; the cache-hit path passes string.Empty.
	/// </summary>
	private void DownFinsh_CallBack (string xml)
	{
		Texture2D tmpTexture = null;
		tmpTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile (m_BackImg);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack ( backImg,
                                                           m_BackImg,
		                                                    tmpTexture,
		                                                    "AllPngWH",
		                                                    "active"
		                                                     );
	}
}
