/// <summary>
/// What this build is: publishing platform, build flavour and whether it reports to AppsFlyer.
/// </summary>
public class PlatDataManager
{
    public PlatEnum mPlatEnum = PlatEnum.PlatEnumBase;
    public MyRuntimePlatform mMyRuntimePlatform = MyRuntimePlatform.RuntimePlatformBase;
    /// <summary>
    /// MyAppflyerWrap still sends nothing from the editors whatever this says.
    /// </summary>
    public bool mIsUseAppsFlyer = true;

    public PlatEnum CurrentPlatEnum
    {
        get { return mPlatEnum; }
    }

    public bool IsUseAppsFlyer
    {
        get { return mIsUseAppsFlyer; }
    }
}
