using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// The daily discounted goods: one row per weekday, Sunday first (a shorter list repeats), and how many the
/// player bought today.
/// </summary>
public class DailyDiscountDataManager
{
    public List<DailyGoodsDiscountPro> mDailyGoodsDiscountProList = new List<DailyGoodsDiscountPro>();
    public int tDailyGoodsDiscountCount;

    /* today's row; null when there are no rows */
    public DailyGoodsDiscountPro GetDailyGoodsDiscountPro()
    {
        if (mDailyGoodsDiscountProList.Count == 0)
        {
            return null;
        }
        DayOfWeek today = TimeManager.GetTime(TimeManager.GetEpochSyn().ToString()).DayOfWeek;
        return mDailyGoodsDiscountProList[(int)today % mDailyGoodsDiscountProList.Count];
    }

    /* buy reply: the count bought today */
    public void InitDailyGoodsDiscountCount(BinaryReader br)
    {
        tDailyGoodsDiscountCount = br.ReadInt32();
    }
}
