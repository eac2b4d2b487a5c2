using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 魔王活动表
/// </summary>
public class ActivityDevilPro
{
    public int tLv;
    public string tRewardStr;
    public HeroPro mHeroPro;
    public ElitePro mElitePro;
}

/// <summary>
/// 精英关卡表: the boss troop of a devil activity
/// </summary>
public class ElitePro
{
    public int tCostMuscle;             //每次挑战消耗体力
    public int[] tHeroHp = new int[0];  //每个敌方英雄的血量

    /* 总血量 */
    public int GetAllHp()
    {
        int allHp = 0;
        foreach (int hp in tHeroHp)
        {
            allHp += hp;
        }
        return allHp;
    }
}

/// <summary>
/// 活动表
/// </summary>
public class ActivityPro
{
    public string tName;
}

/// <summary>
/// 新在线奖励活动表
/// </summary>
public class OnlineRewardNewPro
{
    public int tOpenTime;
    public int tCloseTime;
    public List<OnlineRewardNewInfo> mOnlineRewardNewInfoList = new List<OnlineRewardNewInfo>();
}

/// <summary>
/// 签到表
/// </summary>
public class SignInPro
{
    public int tId;
}

/// <summary>
/// VIP签到表
/// </summary>
public class VipSignPro
{
}

/// <summary>
/// 任务活动表
/// </summary>
public class TaskActivityPro
{
}

/// <summary>
/// 比武每日排名奖励表: several rows per tId, one per rank band [tRankMin, tRankMax)
/// </summary>
public class FairArenaRankRewardPro
{
    public int tId;
    public string tTitle;
    public int tRankMin;
    public int tRankMax;
    public string tDescForSelf;
    public RuleRewardPro mRuleRewardPro;
}

/// <summary>
/// 公告/战报格式表
/// </summary>
public class NoticeFormatPro
{
    public int tId;
    public bool tIsUseServer;   //true: 整条文字由服务器给出
    public int tFillNum;        //{n} 占位数
    public string tStrForMat;   //格式 {0}..{n-1}
}

/// <summary>
/// 系统邮件表 (GM mails are added under their tTime)
/// </summary>
public class SystemMailPro
{
    public int tId;
    public string tTitle;
    public string tDesc;
    public bool tIsNeedShowActivities;  //活动邮件, 不计入邮件数
    public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();
}
