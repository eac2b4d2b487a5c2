/// <summary>
/// An int kept masked in memory (XOR with a key of its own); value reads and writes the plain int.
/// </summary>
public class EncInt
{
    private static readonly System.Random mRandom = new System.Random();

    private readonly int mKey;
    private int mMasked;

    public EncInt()
    {
        mKey = mRandom.Next(1, int.MaxValue);
        mMasked = mKey;
    }

    public int value
    {
        get { return mMasked ^ mKey; }
        set { mMasked = value ^ mKey; }
    }
}
