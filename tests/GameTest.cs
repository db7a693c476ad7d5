using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>An alert whose panel is not in the project: it keeps the parameter it was opened with.</summary>
public class ParamAlert : MonoBehaviour, AlertHandler
{
    public string m_Param;
    public void F_ShowAlert(string Parameter) { m_Param = Parameter; }
}

/// <summary>
/// A fresh scene with the game's start, the "ControlMgr" object, as each test's ground.
/// </summary>
public abstract class GameTest
{
    protected readonly ControlMgr m_Ctrl;

    protected GameTest()
    {
        // Shared engine state is cleared before each test builds its own ControlMgr.
        EngineHost.Reset();
        m_Ctrl = new GameObject("ControlMgr").AddComponent<ControlMgr>();
    }

    /// <summary>Runs a step on a device whose locale writes decimals with a comma.</summary>
    protected static void OnCommaLocale(Action step)
    {
        CultureInfo was = CultureInfo.CurrentCulture;
        // InvariantCulture is read-only, so a clone is changed. Restoring it in finally keeps a
        // failing step from leaving the comma locale for later tests.
        CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try { step(); } finally { CultureInfo.CurrentCulture = was; }
    }

    /// <summary>Puts the prefab of an alert view under its style's Resources path, as the game's assets hold it.</summary>
    protected static T PutAlert<T>(EM_AlertStyle style) where T : Component
    {
        T view = EngineHost.MakePrefab<T>(style.ToString());
        // The path is "Alert/" plus the style name, for example "Alert/MessageBox".
        EngineHost.PutResource("Alert/" + style, view.gameObject);
        return view;
    }

    /// <summary>The open alert's view, as the player sees it.</summary>
    protected T OpenAlert<T>() where T : Component
    {
        // Alerts open under ControlMgr. Inactive views are not found, and the result is null when
        // none is open.
        return m_Ctrl.GetComponentInChildren<T>();
    }

    /// <summary>A prefab of a T as the editor makes it; under parent when given, for a view field of the parent.</summary>
    protected static T Prefab<T>(Component parent = null) where T : Component
    {
        T view = EngineHost.MakePrefab<T>(typeof(T).Name);
        // Without a parent the prefab stays at the scene root.
        if (parent != null) view.transform.parent = parent.transform;
        return view;
    }

    /// <summary>Inactive children of the given names.</summary>
    protected static GameObject[] Kids(object parent, params string[] names)
    {
        // The parent must be a Transform, GameObject or Component; any other object fails the
        // cast.
        Transform p = parent as Transform ?? (parent as GameObject ?? ((Component)parent).gameObject).transform;
        return names.Select(n =>
        {
            GameObject c = new GameObject(n);
            c.transform.parent = p;
            c.SetActive(false);
            return c;
        }).ToArray();
    }

    /// <summary>count active children holding a T each, for a view's array field.</summary>
    protected static T[] Kids<T>(object parent, int count) where T : Component
    {
        // Names are the type name plus the index, such as "UILabel0" to "UILabel3". Each child is
        // activated before its T is added.
        return Kids(parent, Enumerable.Range(0, count).Select(i => typeof(T).Name + i).ToArray())
            .Select(g => { g.SetActive(true); return g.AddComponent<T>(); }).ToArray();
    }
}

/// <summary>
/// A game whose WebHelper and ResHelper settings point at a game server stand-in and a resource folder of the test's own.
/// </summary>
public abstract class ServerTest : GameTest, IDisposable
{
    protected readonly GameServer m_Server = new GameServer();
    protected readonly List<string> m_Events = new List<string>();
    /// <summary>
    /// A unique folder per test keeps resource files apart, and Dispose deletes it.
    /// </summary>
    private readonly string m_Res = Path.Combine(Path.GetTempPath(), "res" + Guid.NewGuid().ToString("N"));

    protected ServerTest()
    {
        m_Server.Start();
        m_Ctrl.m_WebHelper.m_ServerUrl = m_Server.Url;
        m_Ctrl.m_ResHelper.m_ResPath = m_Res;
    }

    /// <summary>Records the events sent with their first parameter, as "Event:parameter".</summary>
    protected void Listen(params EM_GAMEEVENT[] ids)
    {
        // All listened events go to m_Events in the order they are sent.
        EventRecorder recorder = new EventRecorder { m_Log = m_Events };
        foreach (EM_GAMEEVENT id in ids) m_Ctrl.m_EventMgr.F_RegisterEvent(id, recorder);
    }

    protected void PutRes(string pack, string name, string text)
    {
        Directory.CreateDirectory(Path.Combine(m_Res, pack));
        File.WriteAllText(Path.Combine(m_Res, pack, name), text);
    }

    public void Dispose()
    {
        m_Server.Stop();
        if (Directory.Exists(m_Res)) Directory.Delete(m_Res, true);
    }

    private class EventRecorder : EventHandler
    {
        public List<string> m_Log;

        public void HandleEventMsg(EM_GAMEEVENT id, string p1, string p2)
        {
            // Only the first parameter is kept, so an event sent with an empty one reads "Name:".
            m_Log.Add(id + ":" + p1);
        }
    }
}
