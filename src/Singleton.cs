/// <summary>
/// One shared instance per type, created on first use. The setter lets the host start fresh.
/// </summary>
public class Singleton<T> where T : new()
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new T();
            }
            return mInstance;
        }
        set { mInstance = value; }
    }
}
