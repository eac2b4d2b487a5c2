using System.IO;

/// <summary>
/// The month card: valid until tMonthCardEndTime, its gold claimable once a day.
/// </summary>
public class MonthCardDataManager
{
    /* epoch time the card runs out; 0 = no card */
    public int tMonthCardEndTime;
    /* 1 = today's gold claimed */
    public int tIsGetReward;
    /* gold a claim gives */
    public int tCanGetGold;

    public int GetCanGetGold()
    {
        return tCanGetGold;
    }

    /* whole days left, a started day counting as one */
    public int GetRemainDay()
    {
        int remain = TimeManager.GetFitureSyn(tMonthCardEndTime);
        return (remain + DailyRefreshManager.DAY_SECONDS - 1) / DailyRefreshManager.DAY_SECONDS;
    }

    public MonthCardStatusEnum GetMonthCardStatusEnum()
    {
        if (TimeManager.GetFitureSyn(tMonthCardEndTime) == 0)
        {
            return MonthCardStatusEnum.MonthCardStatusEnumHasNot;
        }
        if (tIsGetReward == 1)
        {
            return MonthCardStatusEnum.MonthCardStatusEnumHasGetReward;
        }
        return MonthCardStatusEnum.MonthCardStatusEnumCanGetReward;
    }

    /* init push and claim reply: end time, claimed-today flag, gold per claim */
    public void InitMonthCard(BinaryReader br)
    {
        tMonthCardEndTime = br.ReadInt32();
        tIsGetReward = br.ReadInt32();
        tCanGetGold = br.ReadInt32();
    }
}
