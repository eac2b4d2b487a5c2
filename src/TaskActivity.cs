/*
 * Describes one timed task and whether its reward can still be claimed.
 */
using UnityEngine;

public class TaskActivity
{
    public int tTaskActivityProId;
    public TaskActivityPro mTaskActivityPro;
    public int tFinishNum;
    public int tStartTime;
    public int tEndTime;
    public int tNeedFinishNum;
    public int tIsGetReward;

    /// <summary>
    /// A task stays shown until its reward flag is 1.
    /// </summary>
    public bool IsNeedShow()
    {
        if (tIsGetReward == 1)
        {
            return false;
        }
        return true;
    }

    public bool IsCanGetReward()
    {
        if (!IsNeedShow())
        {
            return false;
        }
        if (tFinishNum >= tNeedFinishNum)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Applies the same rule as IsCanGetReward but returns 1 or 0; for example, 3 of 3 finished and
    /// unclaimed gives 1.
    /// </summary>
    public int GetIsCanGetRewardInt()
    {
        if (!IsNeedShow())
        {
            return 0;
        }
        if (tFinishNum >= tNeedFinishNum)
        {
            return 1;
        }
        return 0;
    }
}
