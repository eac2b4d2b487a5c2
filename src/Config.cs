/// <summary>
/// Build settings. forceLoginServerEnum picks the login server (and AppsFlyer app id and currency).
/// </summary>
public class Config
{
    private static Config mInstance;

    public static Config Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new Config();
            }
            return mInstance;
        }
        set { mInstance = value; }
    }

    public ForceLoginServerEnum forceLoginServerEnum;
}
