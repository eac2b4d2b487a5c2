/// <summary>
/// The daily reset: tDailyTimeRefresh is the epoch time of the next one (0 = not known yet).
/// </summary>
public class DailyRefreshManager
{
    public const int DAY_SECONDS = 86400;

    public int tDailyTimeRefresh;

    /// <summary>
    /// Once the refresh time has passed, moves it on by whole days past now and zeroes the per-day counts the
    /// client holds.
    /// </summary>
    public void DailyRefresh()
    {
        int now = TimeManager.GetEpochSyn();
        if (tDailyTimeRefresh <= 0 || now < tDailyTimeRefresh)
        {
            return;
        }
        tDailyTimeRefresh += ((now - tDailyTimeRefresh) / DAY_SECONDS + 1) * DAY_SECONDS;

        UserDataManager user = Singleton<UserDataManager>.Instance;
        user.mDailyDiscountDataManager.tDailyGoodsDiscountCount = 0;
        user.mMonthCardDataManager.tIsGetReward = 0;
        user.mFairArenaDataManager.tBuyLifeNum = 0;
        user.mUserAttr.SetAttr(AttrType.ATTR_MUSCLE_BUY_NUM, 0);
        user.mUserAttr.SetAttr(AttrType.ATTR_DAILY_CHIP_EXCHANGE_NUM, 0);
    }
}
