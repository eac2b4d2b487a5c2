
/// <summary>
/// Wraps the devil activity's progress data and its config for display. Level and full hit points
/// come from mActivityDevilPro, and remaining hit points from mActivityDevilData. IsCanEnter runs
/// the base activity check first, then a devil-specific one.
/// </summary>
public class ActivityDevilShowData : MyActivity.ActivityShowData
{
    public ActivityDevilData mActivityDevilData;
    public ActivityDevilPro mActivityDevilPro;
    public int mActivityId;

    public int GetLv()
    {
        return mActivityDevilPro.tLv;
    }

    public int GetSumHp()
    {
        return mActivityDevilPro.mElitePro.GetAllHp();
    }

    public int GetRemainHp()
    {
        int sumHp = 0;

        // A cleared activity reports zero remaining hit points, whatever values are stored.
        if (mActivityDevilData.tAtkIsWin == 1)
        {
            return sumHp;
        }

        foreach (int item in mActivityDevilData.mHeroHp)
        {
            sumHp += item;
        }
        return sumHp;
    }

    public override Errcode IsCanEnter()
    {
        Errcode errcode = base.IsCanEnter();
        if (errcode != Errcode.ERR_OK)
        {
            return errcode;
        }

        //是否挑战过
        int epochSyn = TimeManager.GetEpochSyn();
        // ERR_DEVIL_NEED_ENTER is returned when the cooldown time has passed, the fight was won,
        // or tLv is not positive; e.g. tAtkCd 1000 with now at 1001 triggers it.
        if (epochSyn > mActivityDevilData.tAtkCd
            || mActivityDevilData.tAtkIsWin == 1
            || mActivityDevilData.tLv <= 0)
        {
            return Errcode.ERR_DEVIL_NEED_ENTER;
        }
        return errcode;
    }
}
