/*
 * Forwards messages to Unity's Debug log only in debug builds, reading that flag once when the
 * class is initialized.
 */
using UnityEngine;

public class NpDebugLogController
{
    /// <summary>
    /// Set once during static initialization and reused by every call.
    /// </summary>
    private static bool _isDebugBuild = IsPutLog();

    private static bool IsPutLog()
    {
        return Debug.isDebugBuild;
    }

    public static void Log(object obj)
    {
        if (_isDebugBuild)
        {
            Debug.Log(obj);
        }
    }

    public static void LogWarning(object obj)
    {
        if (_isDebugBuild)
        {
            Debug.LogWarning(obj);
        }
    }

    public static void LogError(object obj)
    {
        if (_isDebugBuild)
        {
            Debug.LogError(obj);
        }
    }
}
