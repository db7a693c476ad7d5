using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene with the game's start, the "ControlMgr" object, as each test's ground.
/// </summary>
public abstract class GameTest
{
    protected readonly ControlMgr m_Ctrl;

    protected GameTest()
    {
        EngineHost.Reset();
        m_Ctrl = new GameObject("ControlMgr").AddComponent<ControlMgr>();
    }

    /// <summary>Puts the prefab of an alert view under its style's Resources path, as the game's assets hold it.</summary>
    protected static T PutAlert<T>(EM_AlertStyle style) where T : Component
    {
        T view = EngineHost.MakePrefab<T>(style.ToString());
        EngineHost.PutResource("Alert/" + style, view.gameObject);
        return view;
    }

    /// <summary>The open alert's view, as the player sees it.</summary>
    protected T OpenAlert<T>() where T : Component
    {
        return m_Ctrl.GetComponentInChildren<T>();
    }
}
