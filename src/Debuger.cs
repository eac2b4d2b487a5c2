using UnityEngine;

/// <summary>
/// Log wrapper: every message goes to the engine console.
/// </summary>
public static class Debuger
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
