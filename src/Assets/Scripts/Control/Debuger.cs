/*
 * Passes text straight to Unity's Debug.Log and Debug.LogError.
 */
using UnityEngine;

/// <summary>
/// 日志输出
/// </summary>
public static class Debuger
{
    public static void Log(string Info)
    {
        Debug.Log(Info);
    }

    public static void LogError(string Info)
    {
        Debug.LogError(Info);
    }
}
