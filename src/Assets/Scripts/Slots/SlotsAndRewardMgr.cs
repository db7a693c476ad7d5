/*
 * Creates a copy of each add-on prefab under this object when the scene starts and runs its setup.
 * Every copy first gets InitScr with this GameObject, then copies with known components get an
 * extra init chosen from the machine's data.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 机器的附加玩法：场景中名为"SlotsAndReward"(也是它的Tag)的物体上，
/// 把场景给的附加玩法预制体创建在自己下面，并按各玩法的方式启动
/// </summary>
public class SlotsAndRewardMgr : MonoBehaviour
{
    /// <summary>
    /// 当前机器的附加玩法预制体
    /// </summary>
    public GameObject[] AddOnPres = new GameObject[0];

    /// <summary>
    /// 转轴的大小："min"附加玩法显示在转轴旁，"max"附加玩法收起
    /// </summary>
    public string minify = "min";

    /// <summary>
    /// 收集条各样式的初始化
    /// </summary>
    private static readonly Dictionary<string, string> m_DiamondBarInit = new Dictionary<string, string>
    {
        { "DiamondBar", "InitDiamond" },
        { "ArcticBar", "InitTellers" },
        { "TellersBar", "InitTellers" },
        { "WalletBar", "InitWallet" },
        { "GeniesBar", "InitGenies" },
        { "HattersBar", "InitGenies" },
    };

    void Start()
    {
        SlotsMachineDB slotsDB = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB;
        // With an empty AddOnPres nothing is created.
        foreach (GameObject pre in AddOnPres)
        {
            GameObject addOn = (GameObject)Instantiate(pre);
            addOn.transform.parent = transform;
            addOn.SendMessage("InitScr", gameObject);

            string init;
            // The bar style name picks the message, e.g. "ArcticBar" sends InitTellers; a name
            // missing from m_DiamondBarInit sends nothing, and the table is consulted only when
            // the copy has a DiamondBar_pre.
            if (addOn.GetComponent<DiamondBar_pre>() != null && m_DiamondBarInit.TryGetValue(slotsDB.V_DiamondBarName, out init))
            {
                addOn.SendMessage(init);
            }
            JackPotBar_pre jackPotBar = addOn.GetComponent<JackPotBar_pre>();
            // The jackpot bar is set up only when the machine's bar name is exactly "JackPotBar".
            if (jackPotBar != null && slotsDB.V_JackPotBarName == "JackPotBar")
            {
                jackPotBar.InitJackPot();
            }
            AllJackPot_pre allJackPot = addOn.GetComponent<AllJackPot_pre>();
            if (allJackPot != null)
            {
                allJackPot.LabelInit();
            }
        }
    }
}
