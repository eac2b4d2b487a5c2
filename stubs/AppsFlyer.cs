// Stand-in for the AppsFlyer analytics SDK (Unity plugin, static API): nothing is sent anywhere;
// each call is recorded in Calls as "method(arg1,arg2)" so a test can read what would have been tracked.
using System.Collections.Generic;

public static class AppsFlyer
{
    public static List<string> Calls = new List<string>();

    public static void setAppID(string appleAppId) { Calls.Add("setAppID(" + appleAppId + ")"); }

    public static void setAppsFlyerKey(string key) { Calls.Add("setAppsFlyerKey(" + key + ")"); }

    public static void trackAppLaunch() { Calls.Add("trackAppLaunch()"); }

    public static void setCurrencyCode(string currencyCode) { Calls.Add("setCurrencyCode(" + currencyCode + ")"); }

    public static void trackEvent(string eventName, string eventValue) { Calls.Add("trackEvent(" + eventName + "," + eventValue + ")"); }

    // Spelled as the project's own plugin build spells it.
    public static void purchse(string money, string currencyCode) { Calls.Add("purchse(" + money + "," + currencyCode + ")"); }
}
