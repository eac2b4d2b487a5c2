using UnityEngine;

/// <summary>
/// Saved login choices. The login screen writes the PlayerPrefs keys below.
/// </summary>
public static class MyPlayerPrefs
{
    public const string KEY_ACCOUNT = "Account";
    public const string KEY_SERVER_ID = "ServerId";

    public static string GetAccount()
    {
        return PlayerPrefs.GetString(KEY_ACCOUNT);
    }

    public static int GetServerId()
    {
        return PlayerPrefs.GetInt(KEY_SERVER_ID);
    }
}
