/// <summary>
/// Holds a player's devil-activity progress, with nine hero hit-point slots that GetSumHp adds up.
/// </summary>
public class ActivityDevilData
{
    //启动活动id
    public int tDevilId;
    //获胜次数
    public int tAtkWinNum;
    //是否通关
    public int tAtkIsWin;
    //血量
    public int[] mHeroHp;
    //等级
    public int tLv;
    //挑战cd
    public int tAtkCd;

    public ActivityDevilData()
    {
        // Nine slots, all zero until they are filled.
        mHeroHp = new int[9];
    }

    public int GetSumHp()
    {
        int sumHp = 0;
        foreach (int item in mHeroHp)
        {
            sumHp += item;
        }
        return sumHp;
    }
}
