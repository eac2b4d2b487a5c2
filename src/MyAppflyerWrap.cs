/*
 * Wraps AppsFlyer tracking calls behind one switch. IsUseAppflyer is false in the Windows and
 * macOS editors and otherwise follows the platform data manager's flag. Each public method checks
 * it before calling the SDK. TrackAppLaunch sets the app id, dev key and currency only on iPhone,
 * choosing online values for the online login server. The registration, login and purchase methods
 * each send a named event with a string payload.
 */
using UnityEngine;
/// <summary>
/// appflyer 包装
/// </summary>
public class MyAppflyerWrap
{
    static bool mIsUseAppflyer = true;
    static bool IsUseAppflyer
    {
        get
        {
            // Editor runs never report, whatever the platform flag says.
            if (Application.platform == RuntimePlatform.WindowsEditor
                || Application.platform == RuntimePlatform.OSXEditor)
            {
                return false;
            }

            return GlobalModule.Instance.mPlatDataManager.IsUseAppsFlyer;
        }
    }

    public static void TrackAppLaunch()
    {
        bool isUse = IsUseAppflyer;
        Debuger.Log("TrackAppLaunch isUse = " + isUse);

        // With tracking on, non-iPhone platforms only log the finish message here.
        if (IsUseAppflyer)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                string appId = "YOUR_APPSFLYER_APP_ID";
                // The online login server uses a separate app id; every other server keeps the
                // default.
                if (Config.Instance.forceLoginServerEnum == ForceLoginServerEnum.ForceLoginServerEnumPelviZoOnline)
                {
                    appId = "YOUR_APPSFLYER_ONLINE_APP_ID";
                }

                AppsFlyer.setAppID(appId);
                AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
                AppsFlyer.trackAppLaunch();

                // Runs after trackAppLaunch, so the currency is set only on the iPhone path.
                SetCurrencyCode();
            }

            Debuger.Log("MyAppflyerWrap TrackAppLaunch finish");
        }
    }

    //设置币种
    static void SetCurrencyCode()
    {
        // TWD by default, USD for the online login server.
        string currencyCode = "TWD";

        if (Config.Instance.forceLoginServerEnum == ForceLoginServerEnum.ForceLoginServerEnumPelviZoOnline)
        {
            currencyCode = "USD";
        }

        AppsFlyer.setCurrencyCode(currencyCode);

        Debuger.Log("MyAppflyerWrap SetCurrencyCode = " + currencyCode);
    }

    /// <summary>
    /// 用户在游戏内成功注册角色后触发的事件
    /// </summary>
    /// <param name="loginSumNum"></param>
    public static void SetRegisterEvent(int loginSumNum)
    {
        // A Login event is sent on every call, before the first-login check.
        if (IsUseAppflyer)
        {
            string afEventContent = string.Empty;
            AppsFlyer.trackEvent("Login", afEventContent);
            Debuger.Log("MyAppflyerWrap SetRegisterEvent Login ");
        }

        // Only the first login (count 1) also sends registration; e.g. a count of 3 stops here
        // after the Login event.
        if (loginSumNum != 1)
        {
            return;
        }

        if (IsUseAppflyer)
        {
            string account = MyPlayerPrefs.GetAccount();
            int serverId = MyPlayerPrefs.GetServerId();

            // The payload joins account and server id with a pipe, e.g. account abc on server 5
            // gives abc|5.
            string afEventContent = account + "|" + serverId.ToString();
            AppsFlyer.trackEvent("registration", afEventContent);
            Debuger.Log("MyAppflyerWrap SetRegisterEvent account = " + afEventContent);
        }
    }

    /// <summary>
    /// 用户登录后触发的事件
    /// </summary>
    public static void Login()
    {
        // Sends the same Login event that SetRegisterEvent sends first.
        if (IsUseAppflyer)
        {
            string afEventContent = string.Empty;
            AppsFlyer.trackEvent("Login", afEventContent);
            Debuger.Log("MyAppflyerWrap SetRegisterEvent Logine ");
        }
    }

    /// <summary>
    /// 用户在游戏内成功完成充值后触发的事件
    /// </summary>
    public static void SetPurchase(string money)
    {
        if (IsUseAppflyer)
        {           
            // iOS on the online server reports a purchase in USD. Every other case sends money as
            // a plain event value, named charge on RuntimePlatformAndroidPrivezo and purchase
            // elsewhere.
            if (Application.platform == RuntimePlatform.IPhonePlayer 
                && Config.Instance.forceLoginServerEnum == ForceLoginServerEnum.ForceLoginServerEnumPelviZoOnline)
            {
                AppsFlyer.purchse(money, "USD");

                Debuger.Log("MyAppflyerWrap NewSdk Purch money = " + money);
            }
            else
            {
                // The platform check applies only off the iPhone-online branch.
                if (GlobalModule.Instance.mPlatDataManager.mMyRuntimePlatform == MyRuntimePlatform.RuntimePlatformAndroidPrivezo)
                {
                    //中国 充值触发是 charge
                    AppsFlyer.trackEvent("charge", money);
                }
                else
                {
                    AppsFlyer.trackEvent("purchase", money);
                }

                Debuger.Log("MyAppflyerWrap SetPurchase money = " + money);
            }
        }
    }
}
