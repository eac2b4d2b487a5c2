/*
 * Defines the record for one arena player as parsed from the arena packet, plus a three-level low,
 * medium and high rate enum. Each record carries identity, stats, ranking, rewards and a hero
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public enum ChipPlunserRateEnum
{
    ChipPlunserRateEnumLow,
    ChipPlunserRateEnumIn,
    ChipPlunserRateEnumHigh,
}


public class ArenaShowData
{
    //id
    public int tUserId;
    //名字
    public string tNickName;
    //军团
    public int tRoleType;
    //等级
    public int tLv;
    //积分
    public int tScore;
    //战力
    public int tBattleEffect;
    //头像
    public int tBanneretProId;
    //排名
    public int mRanking;

    //奖励银两
    public int mRewardSliver;
    //奖励声望
    public int mRewardPrestige;
    //奖励军功
    public int mRewardExploit;

    //领取奖励倒计时
    public int mRewardCd;

    //低中高
    public ChipPlunserRateEnum mChipPlunserRateEnum = ChipPlunserRateEnum.ChipPlunserRateEnumLow;
    //用于排行榜展示英雄
    public List<ArenaHero> mArenaHeroList = new List<ArenaHero>();

    public List<RewardGoodPro> mRewardGoodList = new List<RewardGoodPro>();

    /// <summary>
    /// A value of 1 puts the record in the leaderboard list; any other value puts it in the
    /// opponent list.
    /// </summary>
    public int mIsRank;
}
