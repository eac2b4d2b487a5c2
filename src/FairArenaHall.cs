/// <summary>
/// One row of the fair-arena hall of fame.
/// </summary>
public class FairArenaHall
{
    public int tUserId;
    public string tNickName;
    public int tRankId;
    public int tScore;
    public int tLv;
    public HeroPro mHeroPro;
}

/// <summary>
/// Entry condition of the daily format.
/// </summary>
public class DailTypeNeedShow
{
    public int tEnterLv;
}

/// <summary>
/// Entry conditions of the weekly (Sunday) format.
/// </summary>
public class SundayTypeNeedShow
{
    public int tSelfRank;
    public int tEnterRank;
    public int tRandomRankMin;
    public int tRandomRankMax;
    public int tRandomAddUser;
}
