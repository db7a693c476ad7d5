/*
 * Shows the mission's jackpot pools in one of three layouts, picked by the mission's
 * AllJackPotPanelType. It lights each pool whose minimum bet the current stake meets and animates
 * pool values after each spin. LabelInit must run first: it stores the mission, picks the layout
 * and fills the labels, and Start and the bet checks read that stored mission. On slotsResultOk,
 * EndResultReward reads new targets and per-second speeds into fields that Update walks the shown
 * numbers toward. On slotsInfoChange the lit state is recomputed. Clicking a pool opens its bet
 * tip, which Update closes again after four seconds.
 */
using UnityEngine;

public class AllJackPot_pre : ViewBase,AlertHandler, EventHandler {
	/// <summary>
	///不可下注
	/// </summary>
	public GameObject BetNotEnough;
	/// <summary>
	/// 可下注
	/// </summary>
	public GameObject BetEnough;
	//0、Mini1、major2、grand
	public UILabel[] BetLab;												//0、最小的下注触发数
	/// <summary>
	/// Used only by layout type 1. Entries 0 to 4 are shown by OnClickMini, OnClickMajor,
	/// OnClickGrand, OnClickGrand1 and OnClickGrand2, and each of these hides all the others.
	/// </summary>
	public GameObject[] BetObj;												//0、下Bet关闭   1、下Bet开启
	public BoxCollider[] BetBox;
	/// <summary>
	/// Entry i is enabled while the stake is below pool i's threshold, AllJackPotBet[i] × OpenRule,
	/// and disabled once the stake reaches it.
	/// </summary>
	public UISprite[] BgSprite;                 //0、灭灯图集
	public UISprite OnlyGrandBg;
	public UISprite OnlyGrandLockBg;

	public GameObject JaPot1;
	public GameObject JaPot2;
	public GameObject JaPot3;
	#region 第三种JackPot
	/// <summary>
	/// Layout type 1 (JaPot2) state for five pools read from AllJackPot[0..4]. Each pool has a
	/// target (minor_f2…), a shown value (min_f2…) that Update raises, a per-second speed, an
	/// elapsed time, a flag that keeps the animation running and a half-target used as a restart
	/// point.
	/// </summary>
	public UILabel minorValue2;												//0、最小奖池值
	public UILabel majorValue2;												//1、最大奖池值
	public UILabel megaValue2;												//2、巨大奖池值
	public UILabel megaValue21;
	public UILabel megaValue22;
	private double minor_f2;
	private double min_f2;
	private double major_f2;
	private double maj_f2;
	private double mega_f2;
	private double mega_f21;
	private double mega_f22;
	private double me_f2;
	private double me_f21;
	private double me_f22;
	private bool isChangeMinor2;
	private bool isChangeMajor2;
	private bool isChangeMega2;
	private bool isChangeMega21;
	private bool isChangeMega22;
	private double speedMinor2;
	private float passtimeMinor2 = 0;
	private double HalfMinor_f2;
	private double speedMajor2;
	private float passtimeMajor2 = 0;
	private double HalfMajor_f2;
	private double speedMega2;
	private float passtimeMega2 = 0;
	private double HalfMega_f2;
	private double speedMega21;
	private float passtimeMega21 = 0;
	private double HalfMega_f21;
	private double speedMega22;
	private float passtimeMega22 = 0;
	private double HalfMega_f22;
	#endregion
	#region 第二种JackPot
	/// <summary>
	/// Layout type 2 (JaPot3) has a single pool, from AllJackPot[0] and AllJackPotBet[0]. Its value
	/// reuses me_f, mega_f and the Mega animation fields that layout type 0 uses for its third
	/// pool.
	/// </summary>
	public UILabel BetLab3;													//0、最小的下注触发数
	public GameObject BetObj3;                                              //0、下Bet关闭   1、下Bet开启
	public UISprite BgSprite3;                                              //0、灭灯图集
	public UILabel OnlyGrandValue;											//0、Grand的奖池值
	#endregion
	#region 第一种JackPot
	/// <summary>
	/// Layout type 0 (JaPot1) has three pools from AllJackPot[0..2]. Its BetObj2 tips are opened by
	/// the OnClickThreeJackPot handlers.
	/// </summary>
	public UILabel minorValue;												//0、最小奖池值
	public UILabel majorValue;												//1、最大奖池值
	public UILabel megaValue;												//2、巨大奖池值
	public UILabel[] BetLab2;												//0、最小的下注触发数
	public GameObject[] BetObj2;											//0、下Bet关闭   1、下Bet开启
	public UISprite[] BgSprite2;											//0、灭灯图集

	public GameObject JackpotEff;
	#endregion
	#region 显示值
	/// <summary>
	/// Used by layouts 0 and 2. The longer names (minor_f, major_f, mega_f) are targets, and the
	/// shorter ones (min_f, maj_f, me_f) are what the labels currently show.
	/// </summary>
	private long minor_f = 0;
	private long min_f = 0;
	private long major_f = 0;
	private long maj_f = 0;
	private long mega_f = 0;
	private long me_f = 0;
	#endregion
	//获取我的关卡
	private MissionDB.MissionInfo m_myMission;
	//是否执行增长动画
	private bool isChangeMinor;
	private bool isChangeMajor;
	private bool isChangeMega;
	
	/// <summary>
	/// Units per second, set so that the shown value covers its gap to the target in changeNumSpeed
	/// seconds.
	/// </summary>
	private double speedMinor;
	private float passtimeMinor = 0;
	private double HalfMinor_f;
	
	private double speedMajor;
	private float passtimeMajor = 0;
	private double HalfMajor_f;
	
	private double speedMega;
	private float passtimeMega = 0;
	private double HalfMega_f;

	/// <summary>
	/// Set only in LabelInit. Any panel type other than 1 or 2 falls back to 0.
	/// </summary>
	private int m_AllJackpotType;//判断第几种Jackpot

	/// <summary>
	/// Open-tip flags: 1 to 5 match BetObj entries 0 to 4, and 6 to 8 match BetObj2 entries 0 to 2.
	/// Each opening handler clears the other flags of its group, so at most one tip per group is
	/// open.
	/// </summary>
	private bool m_IfBetOn1;
	private bool m_IfBetOn2;
	private bool m_IfBetOn3;
	private bool m_IfBetOn4;
	private bool m_IfBetOn5;
	private bool m_IfBetOn6;
	private bool m_IfBetOn7;
	private bool m_IfBetOn8;
	/// <summary>
	/// Seconds the open tip has been shown. It is shared by all eight flags and reset whenever a
	/// tip opens.
	/// </summary>
	private float m_BetGo = 0;
	/// <summary>
	/// Set when ChangeBetStatus3 shows a bet tip. Update then hides BetObj3 after BetTipsTime
	/// seconds.
	/// </summary>
	private bool BetHasChange = false;
	private float BetTipsTimeGo = 0;
	private float BetTipsTime = 4f;

	private bool m_IfBetOnOnlyGrand = false;
	#region 初始化
	private void Start () 
	{
		base.safeUseDB();
		//注册事件
		RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);	
		RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);	
		// The ChangeBetStatus methods read m_myMission, so LabelInit must already have run when
		// Start is called.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 1)
		{
			//初始下注值
			ChangeBetStatus();
		}
		else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 0)
		{
			ChangeBetStatus2();
		}
		else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType== 2)
		{
			ChangeBetStatus3();
		}
		//修改Climb k级headerpic后，jackpot按钮位置发生变化
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "0")//头部为k级头像
		{
			// Only the layout type 0 labels and JackpotEff are moved here. The layout 1 and 2
			// labels keep their positions.
			minorValue.gameObject.transform.localPosition = new Vector3(368f,334f,-12f);
			majorValue.gameObject.transform.localPosition = new Vector3(-368f,334f,-12f);
			megaValue.gameObject.transform.localPosition = new Vector3(0f,334f,-12f);
			JackpotEff.transform.localPosition = new Vector3(1f,-7f,90f);
			JackpotEff.transform.localScale = new Vector3(1.16f,1.09f,1.09f);
		}
	}

	/// <summary>
	/// Loads the two layout type 2 background textures from the resource pack named after the
	/// mission and swaps them into the sprites' atlas. It needs m_myMission, which is why LabelInit
	/// calls it only after assigning that field.
	/// </summary>
	private void InitJaPot3Bg()
	{
		string DBimgName1="JackPotBgPic";
		string DBimgName2="JackPotBgLock";
		string PackName= m_myMission.name;
		Texture2D texture1 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack( PackName, DBimgName1);
		Texture2D texture2 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack( PackName, DBimgName2);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack (OnlyGrandBg, DBimgName1, texture1, "AllPngWH", string.Empty);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack (OnlyGrandLockBg, DBimgName2, texture2, "AllPngWH", string.Empty);
	}

	//初始化奖池值
	public void LabelInit()
	{
		// Must run before Start and before any event, because it stores the mission that the bet
		// checks and animations read. The shown values start at the current pool values, so the
		// first result animates from these numbers.
		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 1)
		{
			m_AllJackpotType = 1;
			JaPot2.SetActive(true);
		}
		else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 2)
		{
			m_AllJackpotType = 2;
			InitJaPot3Bg();
			JaPot3.SetActive(true);
		}
		else
		{
			m_AllJackpotType = 0;
			JaPot1.SetActive(true);
		}
		if(m_AllJackpotType == 0)
		{
			min_f = m_myMission.AllJackPot[0];
			maj_f = m_myMission.AllJackPot[1];
			me_f = m_myMission.AllJackPot[2];
			minorValue.text = "$" + min_f.ToString("n0");
			majorValue.text = "$" + maj_f.ToString("n0");
			megaValue.text = "$" + me_f.ToString("n0");
			// Each tip text is string 10318 formatted with the pool's threshold, bet × OpenRule.
			// For example, a bet of 50 with OpenRule 20 shows 1,000. AllJackPotBet needs at least
			// as many entries as BetLab2.
			for(int i = 0; i < BetLab2.Length; ++i)
			{
				BetLab2[i].text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10318) , (m_myMission.AllJackPotBet[i] * m_myMission.OpenRule).ToString("n0"));
			}
		}
		else if(m_AllJackpotType == 2)
		{
			// Layout 2 writes me_f, the same shown value that layout 0 uses for its third pool.
			me_f = m_myMission.AllJackPot[0];
			OnlyGrandValue.text = "$" + me_f.ToString("n0");
			BetLab3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10318) , (m_myMission.AllJackPotBet[0] * m_myMission.OpenRule).ToString("n0"));
		}
		else if(m_AllJackpotType == 1)
		{
			for(int i = 0; i < BetLab.Length; ++i)
			{
				BetLab[i].text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10318) , (m_myMission.AllJackPotBet[i] * m_myMission.OpenRule).ToString("n0"));
			}
			// Layout 1 reads five pools, so AllJackPot needs at least five entries here.
			min_f2 = m_myMission.AllJackPot[0];
			maj_f2 = m_myMission.AllJackPot[1];
			me_f2 = m_myMission.AllJackPot[2];
			me_f21 = m_myMission.AllJackPot[3];
			me_f22 = m_myMission.AllJackPot[4];
			minorValue2.text = "$" + min_f2.ToString("n0");
			majorValue2.text = "$" + maj_f2.ToString("n0");
			megaValue2.text = "$" + me_f2.ToString("n0");
			megaValue21.text = "$" + me_f21.ToString("n0");
			megaValue22.text = "$" + me_f22.ToString("n0");
		}
	}

	/// <summary>
	/// Neither parameter is read. The panel type is read fresh from the current mission rather than
	/// from m_AllJackpotType.
	/// </summary>
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.slotsResultOk)
		{
			EndResultReward();
		}
		//下注值变化
		if(EventId == EM_GAMEEVENT.slotsInfoChange)
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 1)
			{
				ChangeBetStatus();
			}
			else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 0)
			{
				ChangeBetStatus2();
			}
			else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 2)
			{
				ChangeBetStatus3();
			}
		}
	}
	#endregion

	/// <summary>
	/// The threshold is AllJackPotBet[0] × OpenRule, and BgSprite3 is disabled once the stake
	/// reaches it. Outside free spins the method also shows the enough or not-enough tip in BetObj3
	/// and starts the BetTipsTime countdown in Update. During free spins only the lock sprite
	/// changes.
	/// </summary>
	private void ChangeBetStatus3()
	{
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost >= m_myMission.AllJackPotBet[0] * m_myMission.OpenRule)
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
			{
				BetHasChange = true;
				BetTipsTimeGo = 0;
				BetNotEnough.SetActive(false);
				BetEnough.SetActive(true);
				BetObj3.SetActive(true);
			}
			BgSprite3.enabled = false;
		}
		else
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
			{
				BetHasChange = true;
				BetTipsTimeGo = 0;
				BetNotEnough.SetActive(true);
				BetEnough.SetActive(false);
				BetObj3.SetActive(true);
			}
			BgSprite3.enabled = true;
		}
	}

	/// <summary>
	/// Same per-pool rule as ChangeBetStatus, applied to layout 0. With a stake of 500 and
	/// thresholds of 100, 1,000 and 5,000, only entry 0 is disabled.
	/// </summary>
	private void ChangeBetStatus2()
	{
		for(int i = 0; i < BgSprite2.Length; ++i)
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost >= m_myMission.AllJackPotBet[i] * m_myMission.OpenRule)
			{
				BgSprite2[i].enabled = false;
			}
			else
			{
				BgSprite2[i].enabled = true;
			}
		}
	}

	//根据下注改变点亮状态
	private void ChangeBetStatus()
	{
		// A stake exactly equal to the threshold unlocks the pool (>=). AllJackPotBet must be at
		// least as long as BgSprite.
		for(int i = 0; i < BgSprite.Length; ++i)
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost >= m_myMission.AllJackPotBet[i] * m_myMission.OpenRule)
			{
				BgSprite[i].enabled = false;
			}
			else
			{
				BgSprite[i].enabled = true;
			}
		}
	}

	public void F_ShowAlert(string Parameter)
	{
	}

	//结算开始
	private void EndResultReward()
	{
		// Runs on each slotsResultOk. Each MethodChange call re-reads its target and restarts that
		// pool's changeNumSpeed-second animation from the value currently shown.
		if(m_AllJackpotType == 0)
		{
			//最小奖池值
			MethodChangeMinor();
			//最大奖池值
			MethodChangeMajor();
			//巨大奖池值
			MethodChangeMega();
		}
		else if(m_AllJackpotType == 2)
		{
			//巨大奖池值
			MethodChangeOnlyGrand();
		}
		else if(m_AllJackpotType == 1)
		{
			//最小奖池值
			MethodChangeMinor2();
			//最大奖池值
			MethodChangeMajor2();
			//巨大奖池值
			MethodChangeMega2();
			//巨大奖池值21
			MethodChangeMega21();
			//巨大奖池值22
			MethodChangeMega22();
		}
	}

	private void OnClickMini()
	{
		// Toggles the tip. A second click, or Update after m_BetGoTime, takes the closing branch.
		// Opening hides every BetObj tip, clears flags 2 to 5 and then shows only entry 0.
		if(m_IfBetOn1)
		{
			//鼠标悬停下关闭
			m_IfBetOn1 = false;
			for(int i = 0; i < BetObj.Length; ++i)
			{
				BetObj[i].SetActive(false);
			}
		}
		else
		{
			m_IfBetOn2 = false;
			m_IfBetOn3 = false;
			m_IfBetOn4 = false;
			m_IfBetOn5 = false;
			m_IfBetOn1 = true;
			m_BetGo = 0;
			for(int i = 0; i < BetObj.Length; ++i)
			{
				BetObj[i].SetActive(false);
			}
			BetObj[0].SetActive(true);
		}
		
	}

	private void OnClickMajor()
	{
		// Same toggle as OnClickMini, for BetObj entry 1. The next three handlers repeat it for
		// entries 2, 3 and 4.
		if(m_IfBetOn2)
		{
			//鼠标悬停下关闭
			m_IfBetOn2 = false;
			for(int i = 0; i < BetObj.Length; ++i)
			{
				BetObj[i].SetActive(false);
			}
		}
		else
		{
			m_IfBetOn1 = false;
			m_IfBetOn3 = false;
			m_IfBetOn4 = false;
			m_IfBetOn5 = false;
			m_IfBetOn2 = true;
			m_BetGo = 0;
			for(int i = 0; i < BetObj.Length; ++i)
			{
				BetObj[i].SetActive(false);
			}
			BetObj[1].SetActive(true);
		}
		
	}

	private void OnClickGrand()
	{
		if(m_IfBetOn3)
		{
			//鼠标悬停下关闭
			m_IfBetOn3 = false;
			for(int i = 0; i < BetObj.Length; ++i)
			{
				BetObj[i].SetActive(false);
			}
		}
		else
		{
			m_IfBetOn1 = false;
			m_IfBetOn2 = false;
			m_IfBetOn4 = false;
			m_IfBetOn5 = false;
			m_IfBetOn3 = true;
			m_BetGo = 0;
			for(int i = 0; i < BetObj.Length; ++i)
			{
				BetObj[i].SetActive(false);
			}
			BetObj[2].SetActive(true);
		}
		
	}

	private void OnClickGrand1()
	{
		if(m_IfBetOn4)
		{
			//鼠标悬停下关闭
			m_IfBetOn4 = false;
			for(int i = 0; i < BetObj.Length; ++i)
			{
				BetObj[i].SetActive(false);
			}
		}
		else
		{
			m_IfBetOn1 = false;
			m_IfBetOn3 = false;
			m_IfBetOn2 = false;
			m_IfBetOn5 = false;
			m_IfBetOn4 = true;
			m_BetGo = 0;
			for(int i = 0; i < BetObj.Length; ++i)
			{
				BetObj[i].SetActive(false);
			}
			BetObj[3].SetActive(true);
		}
		
	}

	private void OnClickGrand2()
	{
		if(m_IfBetOn5)
		{
			//鼠标悬停下关闭
			m_IfBetOn5 = false;
			for(int i = 0; i < BetObj.Length; ++i)
			{
				BetObj[i].SetActive(false);
			}
		}
		else
		{
			m_IfBetOn1 = false;
			m_IfBetOn3 = false;
			m_IfBetOn4 = false;
			m_IfBetOn2 = false;
			m_IfBetOn5 = true;
			m_BetGo = 0;
			for(int i = 0; i < BetObj.Length; ++i)
			{
				BetObj[i].SetActive(false);
			}
			BetObj[4].SetActive(true);
		}

	}

	private void OnClickThreeJackPot1()
	{
		// Layout 0 counterpart of OnClickMini, using BetObj2 and flags 6 to 8. It clears only its
		// own group's flags. The next two handlers repeat it for entries 1 and 2.
		if(m_IfBetOn6)
		{
			//鼠标悬停下关闭
			m_IfBetOn6 = false;
			for(int i = 0; i < BetObj2.Length; ++i)
			{
				BetObj2[i].SetActive(false);
			}
		}
		else
		{
			m_IfBetOn6 = true;
			m_IfBetOn7 = false;
			m_IfBetOn8 = false;
			m_BetGo = 0;
			for(int i = 0; i < BetObj2.Length; ++i)
			{
				BetObj2[i].SetActive(false);
			}
			BetObj2[0].SetActive(true);
		}
	}

	private void OnClickThreeJackPot2()
	{
		if(m_IfBetOn7)
		{
			//鼠标悬停下关闭
			m_IfBetOn7 = false;
			for(int i = 0; i < BetObj2.Length; ++i)
			{
				BetObj2[i].SetActive(false);
			}
		}
		else
		{
			m_IfBetOn6 = false;
			m_IfBetOn7 = true;
			m_IfBetOn8 = false;
			m_BetGo = 0;
			for(int i = 0; i < BetObj2.Length; ++i)
			{
				BetObj2[i].SetActive(false);
			}
			BetObj2[1].SetActive(true);
		}
	}

	private void OnClickThreeJackPot3()
	{
		if(m_IfBetOn8)
		{
			//鼠标悬停下关闭
			m_IfBetOn8 = false;
			for(int i = 0; i < BetObj2.Length; ++i)
			{
				BetObj2[i].SetActive(false);
			}
		}
		else
		{
			m_IfBetOn6 = false;
			m_IfBetOn7 = false;
			m_IfBetOn8 = true;
			m_BetGo = 0;
			for(int i = 0; i < BetObj2.Length; ++i)
			{
				BetObj2[i].SetActive(false);
			}
			BetObj2[2].SetActive(true);
		}
	}

	//OnlyGrand按钮
	private void OnClickOnlyGrandJackPot()
	{
		// Toggles BetObj3, the same object that ChangeBetStatus3 uses for its bet tip, so either
		// timer can hide it. hasAutoClose keeps only one four-second Invoke pending, and it is set
		// back to true only when that Invoke runs.
		if(m_IfBetOnOnlyGrand)
		{
			m_IfBetOnOnlyGrand = false;
			BetObj3.SetActive(false);
		}
		else
		{
			m_IfBetOnOnlyGrand = true;
			BetObj3.SetActive(true);
			if(hasAutoClose)//若没自动关闭，则4秒后自动关闭
			{
				hasAutoClose = false;
				Invoke("CloseOnlyGrandJackPotTips",4f);
			}
		}
	}

	/// <summary>
	/// True while no auto-close Invoke is pending.
	/// </summary>
	bool hasAutoClose = true;
	private void CloseOnlyGrandJackPotTips()
	{
		m_IfBetOnOnlyGrand = false;
		BetObj3.SetActive(false);
		hasAutoClose = true;
	}
	//设置数据
	private double changeNumSpeed = 40d;
	/// <summary>
	/// Seconds before Update auto-closes an open pool tip. changeNumSpeed above is the animation
	/// length in seconds, not a speed.
	/// </summary>
	private float m_BetGoTime = 4f;
	private void Update()
	{
		// Bet-change tip: BetObj3 is hidden once BetTipsTimeGo passes BetTipsTime, which is 4
		// seconds.
		if(BetHasChange)
		{
			BetTipsTimeGo += Time.deltaTime;
			if(BetTipsTimeGo > BetTipsTime)
			{
				BetTipsTimeGo = 0;
				BetHasChange = false;
				BetObj3.SetActive(false);
			}
		}

		// Auto-close: calling the handler while its flag is set takes its closing branch. m_BetGo
		// is shared, so it grows once per frame for each flag that is set.
		if(m_IfBetOn1)
		{
			m_BetGo += Time.deltaTime;
			if(m_BetGo > m_BetGoTime)
			{
				OnClickMini();
				m_BetGo = 0;
			}
		}

		if(m_IfBetOn2)
		{
			m_BetGo += Time.deltaTime;
			if(m_BetGo > m_BetGoTime)
			{
				OnClickMajor();
				m_BetGo = 0;
			}
		}

		if(m_IfBetOn3)
		{
			m_BetGo += Time.deltaTime;
			if(m_BetGo > m_BetGoTime)
			{
				OnClickGrand();
				m_BetGo = 0;
			}
		}

		if(m_IfBetOn4)
		{
			m_BetGo += Time.deltaTime;
			if(m_BetGo > m_BetGoTime)
			{
				OnClickGrand1();
				m_BetGo = 0;
			}
		}
		
		if(m_IfBetOn5)
		{
			m_BetGo += Time.deltaTime;
			if(m_BetGo > m_BetGoTime)
			{
				OnClickGrand2();
				m_BetGo = 0;
			}
		}

		if(m_IfBetOn6)
		{
			m_BetGo += Time.deltaTime;
			if(m_BetGo > m_BetGoTime)
			{
				OnClickThreeJackPot1();
				m_BetGo = 0;
			}
		}
		
		if(m_IfBetOn7)
		{
			m_BetGo += Time.deltaTime;
			if(m_BetGo > m_BetGoTime)
			{
				OnClickThreeJackPot2();
				m_BetGo = 0;
			}
		}
		
		if(m_IfBetOn8)
		{
			m_BetGo += Time.deltaTime;
			if(m_BetGo > m_BetGoTime)
			{
				OnClickThreeJackPot3();
				m_BetGo = 0;
			}
		}

		if(m_AllJackpotType == 0)
		{
			//计算最小奖池值
			if(isChangeMinor)
			{
				passtimeMinor += Time.deltaTime;
				
				// Casting to long would stall slow counts, so any positive step below 1 becomes 1.
				// For example, speed 10 and deltaTime 0.016 give 0.16, which is raised to 1, so
				// the count rises by one per frame. Min stops it at the target.
				double step = Time.deltaTime * speedMinor;
				if(step < 1 && step > 0)
				{
					step = 1;
				}
				min_f = System.Math.Min(min_f + (long)step, minor_f);
				
				// After changeNumSpeed seconds the shown value snaps to the target and the
				// animation stops, even if the steps have not yet reached it.
				if(passtimeMinor > changeNumSpeed)
				{
					min_f = minor_f;
					passtimeMinor = 0;
					isChangeMinor = false;
				}
				minorValue.text = "$" + min_f.ToString("n0");
			}
			
			
			//召唤最大奖池值
			if(isChangeMajor)
			{
				passtimeMajor += Time.deltaTime;
				
				double step = Time.deltaTime * speedMajor;
				if(step < 1 && step > 0)
				{
					step = 1;
				}
				maj_f = System.Math.Min(maj_f + (long)step, major_f);
				
				if(passtimeMajor > changeNumSpeed)
				{
					maj_f = major_f;
					passtimeMajor = 0;
					isChangeMajor = false;
				}
				majorValue.text = "$" + maj_f.ToString("n0");
			}
			
			//召唤巨大奖池值
			if(isChangeMega)
			{
				passtimeMega += Time.deltaTime;
				
				double step = Time.deltaTime * speedMega;
				if(step < 1 && step > 0)
				{
					step = 1;
				}
				me_f = System.Math.Min(me_f + (long)step, mega_f);
				
				if(passtimeMega > changeNumSpeed)
				{
					me_f = mega_f;
					passtimeMega = 0;
					isChangeMega = false;
				}
				megaValue.text = "$" + me_f.ToString("n0");
			}
		}
		else if(m_AllJackpotType == 2)
		{
			//召唤Grand奖池值
			if(isChangeMega)
			{
				// Same step as the layout 0 third pool, but drawn on layout 2's single label.
				passtimeMega += Time.deltaTime;
				double step = Time.deltaTime * speedMega;
				if(step < 1 && step > 0)
				{
					step = 1;
				}
				me_f = System.Math.Min(me_f + (long)step, mega_f);
				if(passtimeMega > changeNumSpeed)
				{
					me_f = mega_f;
					passtimeMega = 0;
					isChangeMega = false;
				}
				OnlyGrandValue.text = "$" + me_f.ToString("n0");
			}
		}
		else if(m_AllJackpotType == 1)
		{
			//召唤最小奖池值
			if(isChangeMinor2)
			{
				passtimeMinor2 += Time.deltaTime;
				// Layout 1 works in doubles: it adds deltaTime × speed with no minimum step and no
				// Min cap. Only the snap after changeNumSpeed seconds sets the exact target, and
				// the labels round with n0.
				min_f2 += Time.deltaTime * speedMinor2;
				
				if(passtimeMinor2 > changeNumSpeed)
				{
					min_f2 = minor_f2;
					passtimeMinor2 = 0;
					isChangeMinor2 = false;
				}
				minorValue2.text = "$" + min_f2.ToString("n0");
			}
			
			//召唤最大奖池值
			if(isChangeMajor2)
			{
				passtimeMajor2 += Time.deltaTime;
				maj_f2 += Time.deltaTime * speedMajor2;
				
				if(passtimeMajor2 > changeNumSpeed)
				{
					maj_f2 = major_f2;
					passtimeMajor2 = 0;
					isChangeMajor2 = false;
				}
				majorValue2.text = "$" + maj_f2.ToString("n0");
			}
			
			//召唤巨大奖池值
			if(isChangeMega2)
			{
				passtimeMega2 += Time.deltaTime;
				me_f2 += Time.deltaTime * speedMega2;
				
				if(passtimeMega2 > changeNumSpeed)
				{
					me_f2 = mega_f2;
					passtimeMega2 = 0;
					isChangeMega2 = false;
				}
				megaValue2.text = "$" + me_f2.ToString("n0");
			}
			
			//召唤巨大奖池值21
			if(isChangeMega21)
			{
				passtimeMega21 += Time.deltaTime;
				me_f21 += Time.deltaTime * speedMega21;
				
				if(passtimeMega21 > changeNumSpeed)
				{
					me_f21 = mega_f21;
					passtimeMega21 = 0;
					isChangeMega21 = false;
				}
				megaValue21.text = "$" + me_f21.ToString("n0");
			}
			
			//召唤巨大奖池值22
			if(isChangeMega22)
			{
				passtimeMega22 += Time.deltaTime;
				me_f22 += Time.deltaTime * speedMega22;
				
				if(passtimeMega22 > changeNumSpeed)
				{
					me_f22 = mega_f22;
					passtimeMega22 = 0;
					isChangeMega22 = false;
				}
				megaValue22.text = "$" + me_f22.ToString("n0");
			}
		}
	}

	/// <summary>
	/// The speed covers the gap in changeNumSpeed seconds: shown 1,000 and target 5,000 give 4,000
	/// / 40 = 100 per second. If the shown value is above the target, the count restarts at half
	/// the target and climbs the other half. A target of 5,001 gives an integer half of 2,500 and a
	/// speed of 62.5. A target of 0 or less zeroes the shown value, but isChangeMinor is still set.
	/// </summary>
	private void MethodChangeMinor()
	{
		minor_f = m_myMission.AllJackPot[0];
		passtimeMinor = 0;
		if(minor_f > 0)
		{
			if(min_f <= minor_f)
			{
				speedMinor = (minor_f - min_f) / changeNumSpeed;
			}
			else
			{
				HalfMinor_f = minor_f / 2;
				min_f = minor_f / 2;
				speedMinor = HalfMinor_f / changeNumSpeed;
			}
		}
		else
		{
			min_f = 0;
		}
		isChangeMinor = true;
	}

	/// <summary>
	/// Same rule as MethodChangeMinor, for AllJackPot[1].
	/// </summary>
	private void MethodChangeMajor()
	{
		major_f = m_myMission.AllJackPot[1];
		passtimeMajor = 0;
		if(major_f > 0)
		{
			if(maj_f <= major_f)
			{
				speedMajor = (major_f - maj_f) / changeNumSpeed;
			}
			else
			{
				HalfMajor_f = major_f / 2;
				maj_f = major_f / 2;
				speedMajor = HalfMajor_f / changeNumSpeed;
			}
		}
		else
		{
			maj_f = 0;
		}
		isChangeMajor = true;
	}

	/// <summary>
	/// Same rule as MethodChangeMinor, for AllJackPot[2].
	/// </summary>
	private void MethodChangeMega()
	{
		mega_f = m_myMission.AllJackPot[2];
		
		passtimeMega = 0;
		if(mega_f > 0)
		{
			if(me_f <= mega_f)
			{
				speedMega = (mega_f - me_f) / changeNumSpeed;
			}
			else
			{
				HalfMega_f = mega_f / 2;
				me_f = mega_f / 2;
				speedMega = HalfMega_f / changeNumSpeed;
			}
		}
		else
		{
			me_f = 0;
		}
		isChangeMega = true;
	}

	/// <summary>
	/// Same rule for layout 2's single pool, AllJackPot[0]. It writes the Mega fields that layout 0
	/// also uses.
	/// </summary>
	private void MethodChangeOnlyGrand()
	{
		mega_f = m_myMission.AllJackPot[0];
		passtimeMega = 0;
		if(mega_f > 0)
		{
			if(me_f <= mega_f)
			{
				speedMega = (mega_f - me_f) / changeNumSpeed;
			}
			else
			{
				HalfMega_f = mega_f / 2;
				me_f = mega_f / 2;
				speedMega = HalfMega_f / changeNumSpeed;
			}
		}
		else
		{
			me_f = 0;
		}
		isChangeMega = true;
	}

	/// <summary>
	/// Layout 1 version on doubles, so the halving is exact: a target of 5,001 restarts at 2,500.5.
	/// </summary>
	private void MethodChangeMinor2()
	{
		minor_f2 = m_myMission.AllJackPot[0];
		passtimeMinor2 = 0;
		if(minor_f2 > 0)
		{
			if(min_f2 <= minor_f2)
			{
				speedMinor2 = (minor_f2 - min_f2) / changeNumSpeed;
			}
			else
			{
				HalfMinor_f2 = minor_f2 / 2;
				min_f2 = HalfMinor_f2;
				speedMinor2 = HalfMinor_f2 / changeNumSpeed;
			}
		}
		else
		{
			min_f2 = 0;
		}
		isChangeMinor2 = true;
	}
	
	/// <summary>
	/// Same rule as MethodChangeMinor2, for AllJackPot[1].
	/// </summary>
	private void MethodChangeMajor2()
	{
		major_f2 = m_myMission.AllJackPot[1];
		passtimeMajor2 = 0;
		if(major_f2 > 0)
		{
			if(maj_f2 <= major_f2)
			{
				speedMajor2 = (major_f2 - maj_f2) / changeNumSpeed;
			}
			else
			{
				HalfMajor_f2 = major_f2 / 2;
				maj_f2 = HalfMajor_f2;
				speedMajor2 = HalfMajor_f2 / changeNumSpeed;
			}
		}
		else
		{
			maj_f2 = 0;
		}
		isChangeMajor2 = true;
	}
	
	/// <summary>
	/// Same rule as MethodChangeMinor2, for AllJackPot[2].
	/// </summary>
	private void MethodChangeMega2()
	{
		mega_f2 = m_myMission.AllJackPot[2];
		passtimeMega2 = 0;
		if(mega_f2 > 0)
		{
			if(me_f2 <= mega_f2)
			{
				speedMega2 = (mega_f2 - me_f2) / changeNumSpeed;
			}
			else
			{
				HalfMega_f2 = mega_f2 / 2;
				me_f2 = HalfMega_f2;
				speedMega2 = HalfMega_f2 / changeNumSpeed;
			}
		}
		else
		{
			me_f2 = 0;
		}
		isChangeMega2 = true;
	}
	/// <summary>
	/// Same rule as MethodChangeMinor2, for AllJackPot[3].
	/// </summary>
	private void MethodChangeMega21()
	{
		mega_f21 = m_myMission.AllJackPot[3];
		passtimeMega21 = 0;
		if(mega_f21 > 0)
		{
			if(me_f21 <= mega_f21)
			{
				speedMega21 = (mega_f21 - me_f21) / changeNumSpeed;
			}
			else
			{
				HalfMega_f21 = mega_f21 / 2;
				me_f21 = HalfMega_f21;
				speedMega21 = HalfMega_f21 / changeNumSpeed;
			}
		}
		else
		{
			me_f21 = 0;
		}
		isChangeMega21 = true;
	}
	
	/// <summary>
	/// Same rule as MethodChangeMinor2, for AllJackPot[4].
	/// </summary>
	private void MethodChangeMega22()
	{
		mega_f22 = m_myMission.AllJackPot[4];
		passtimeMega22 = 0;
		if(mega_f22 > 0)
		{
			if(me_f22 <= mega_f22)
			{
				speedMega22 = (mega_f22 - me_f22) / changeNumSpeed;
			}
			else
			{
				HalfMega_f22 = mega_f22 / 2;
				me_f22 = HalfMega_f22;
				speedMega22 = HalfMega_f22 / changeNumSpeed;
			}
		}
		else
		{
			me_f22 = 0;
		}
		isChangeMega22 = true;
	}
}
