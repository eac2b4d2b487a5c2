using System.IO;

/// <summary>
/// One reward step of an online-reward activity.
/// </summary>
public class OnlineRewardNewInfo
{
    public RuleRewardPro mReward;
}

/// <summary>
/// When the next online reward can be claimed. Which step is next is the attribute ATTR_NEW_ONLINE_REWARD_INDEX.
/// </summary>
public class OnlineRewardDataManager
{
    /* epoch time */
    public int nextCanGetRewardUT_New;

    /* claim reply: next claim time */
    public void InitOnlineRewardNew(BinaryReader br)
    {
        nextCanGetRewardUT_New = br.ReadInt32();
    }
}
