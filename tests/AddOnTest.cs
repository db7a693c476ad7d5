using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// A machine "Reels" of five reels of three cells (100 x 100, cell 0 at (-200, 100)), bet 2 at OpenRule 25,
/// whose add-ons start from the scene's "SlotsAndReward" object.
/// </summary>
public abstract class AddOnTest : ServerTest
{
    /// <summary>
    /// OpenRule 25 is what one unit of bet costs here. At bet 2 the play cost is 25 × 2 = 50, which
    /// the tests assert.
    /// </summary>
    protected readonly MissionDB.MissionInfo m_Mission = new MissionDB.MissionInfo { name = "Reels", OpenRule = 25 };

    protected SlotsMachineDB Slots { get { return m_Ctrl.m_DBMgr.m_slotsDB; } }
    protected SlotsAndRewardMgr AddOns { get { return GameObject.Find("SlotsAndReward").GetComponent<SlotsAndRewardMgr>(); } }

    protected AddOnTest()
    {
        Slots.V_NowMission = m_Mission;
        Slots.V_IconEachRow = new List<int> { 3, 3, 3, 3, 3 };
        Slots.V_RowPexW = 100;
        // A reel is three cells of 100. Cell n sits at x = -200 + 100 × (n / 3) and y = 100 - 100
        // × (n % 3). For example, cell 14 is reel 4, row 2, at (200, -100).
        Slots.V_RowPexL = 300;
        Slots.F_SetPlayerBet(2);
    }

    /// <summary>The scene's "SlotsAndReward" object with the add-on prefab; returns the add-on once started.</summary>
    protected T StartAddOn<T>(T prefab) where T : Component
    {
        GameObject go = new GameObject("SlotsAndReward");
        go.tag = "SlotsAndReward";
        go.AddComponent<SlotsAndRewardMgr>().AddOnPres = new[] { prefab.gameObject };
        EngineHost.Step();
        EngineHost.Step();
        return go.GetComponentInChildren<T>();
    }

    /// <summary>The reels' scene: "GameConsole" linked to the reels (one reel "Row_1" hidden), "LinePanel" (two lines) and "RewardPanel".</summary>
    protected static GameConsole_pre PutConsole()
    {
        GameConsole_pre console = new GameObject("GameConsole").AddComponent<GameConsole_pre>();
        console.Slots_5_3Pre = new GameObject("Reels").AddComponent<Slots_5_3Pre>();
        Kids(console.Slots_5_3Pre, "Row_1");
        console.SlotsWinLineMgr = new GameObject("LinePanel").AddComponent<SlotsWinLineMgr>();
        console.SlotsWinLineMgr.Lines = Kids(console.SlotsWinLineMgr, "Line1", "Line2");
        console.SlotsRewardMgr = new GameObject("RewardPanel").AddComponent<SlotsRewardMgr>();
        console.SlotsRewardMgr.BigWildPre = Art("BigWild");
        return console;
    }

    protected void Send(EM_GAMEEVENT id, string p1 = null, string p2 = null)
    {
        m_Ctrl.m_EventMgr.SendEvent(id, p1, p2);
    }

    /// <summary>A prefab of plain art: inactive children of the given names.</summary>
    protected static GameObject Art(string name, params string[] children)
    {
        GameObject go = new GameObject(name);
        Kids(go, children);
        EngineHost.PutResource("Art/" + name, go);
        return go;
    }

    /// <summary>A PNG of that size in the machine's pack (only its header: the placeholder keeps the size).</summary>
    protected void PutPng(string name, int width, int height)
    {
        byte[] head = new byte[24];
        new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }.CopyTo(head, 0);
        for (int i = 0; i < 4; i++)
        {
            // Width and height go big-endian into bytes 16–19 and 20–23, where a PNG's IHDR keeps
            // them. Width 300 gives 00 00 01 2C.
            head[19 - i] = (byte)(width >> (8 * i));
            head[23 - i] = (byte)(height >> (8 * i));
        }
        Directory.CreateDirectory(Path.Combine(m_Ctrl.m_ResHelper.m_ResPath, "Reels"));
        File.WriteAllBytes(Path.Combine(m_Ctrl.m_ResHelper.m_ResPath, "Reels", name), head);
    }

    protected static bool[] Shown(IEnumerable<GameObject> objects)
    {
        // This reads activeSelf, so an object counts as shown even while a parent is hidden.
        return objects.Select(o => o.activeSelf).ToArray();
    }
}
