using System;
using System.Globalization;

/// <summary>
/// Times are int epoch seconds. "Syn" means on the server clock: local now plus tServerTimeOffset.
/// </summary>
public static class TimeManager
{
    /// <summary>
    /// Server clock minus local clock, in seconds (0 until someone sets it).
    /// </summary>
    public static int tServerTimeOffset = 0;

    public static int GetEpochSyn()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + tServerTimeOffset;
    }

    /// <summary>
    /// Seconds left until epochTime, never below 0 (0 means the time has come).
    /// </summary>
    public static int GetFitureSyn(int epochTime)
    {
        int remain = epochTime - GetEpochSyn();
        return remain > 0 ? remain : 0;
    }

    /// <summary>
    /// Formats a duration with a date-time format, e.g. 3725 s with "HH:mm:ss" gives 01:02:05.
    /// </summary>
    public static string GetTimeString(int seconds, string format)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        return new DateTime(0).AddSeconds(seconds).ToString(format, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Epoch seconds (as text) to local time.
    /// </summary>
    public static DateTime GetTime(string epochSeconds)
    {
        return DateTimeOffset.FromUnixTimeSeconds(long.Parse(epochSeconds)).LocalDateTime;
    }

    /// <summary>
    /// How long ago epochTime was: under a minute, in minutes, in hours, then in days.
    /// </summary>
    public static string GetTimeBeforeStr(int epochTime)
    {
        int ago = GetEpochSyn() - epochTime;
        if (ago < 60)
        {
            return LabelDescManager.GetStr("TimeManager_JustNow");
        }
        if (ago < 3600)
        {
            return string.Format(LabelDescManager.GetStr("TimeManager_MinutesAgo"), ago / 60);
        }
        if (ago < 86400)
        {
            return string.Format(LabelDescManager.GetStr("TimeManager_HoursAgo"), ago / 3600);
        }
        return string.Format(LabelDescManager.GetStr("TimeManager_DaysAgo"), ago / 86400);
    }
}
