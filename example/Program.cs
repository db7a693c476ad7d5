// Unity's part: the scene object that starts the game, a MessageBox prefab under its Resources path, frames.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        ControlMgr ctrl = new GameObject("ControlMgr").AddComponent<ControlMgr>();
        EngineHost.PutResource("Alert/MessageBox", EngineHost.MakePrefab<MessageBox_pre>("MessageBox").gameObject);

        ctrl.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MessageBox, "Title^Message");
        EngineHost.Run(0.1f);
        MessageBox_pre box = ctrl.GetComponentInChildren<MessageBox_pre>();
        Console.WriteLine("Title: " + box.TitleLab.text);
        Console.WriteLine("Message: " + box.InfoLab.text);

        box.SendMessage("OnClickClose");
        EngineHost.Run(0.1f);
        Console.WriteLine("Open alerts: " + ctrl.m_AlertMgr.V_AlertNum);
    }
}
