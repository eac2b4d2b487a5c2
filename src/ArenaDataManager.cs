/*
 * Parses arena data from server packets and keeps it for display. InitArenaShowData reads a
 * count-prefixed list of player records. It sorts them into the leaderboard list (mIsRank 1) or
 * the opponent list, notes the local player's ranking and reward record, and sorts both lists by
 * mRanking ascending. Hero and gem ids are resolved against config tables in the download data
 * manager, so those tables must be loaded first. The countdown methods pass stored server times to
 * TimeManager.GetFitureSyn.
 */
using System.Collections.Generic;
using System.IO;
using System;

using MyActivity;

public class ArenaDataManager {
    //竞技场_信息
    public ArenaShowData selfArenaShowData;
    public List<ArenaShowData> mArenaShowData = new List<ArenaShowData>();
    //攻击cd
    public int mArenaAtkNumCd;
    //兑换
    public ArenaExchangeMsg mArenaExchangeMsg = new ArenaExchangeMsg();
    //自己的排名
    public int mSelfArenaRankId;
    //排行榜数据
    public List<ArenaShowData> mArenaRankShowDataList = new List<ArenaShowData>();

    /// <summary>
    /// 竞技场_信息
    /// </summary>
    /// <param name="br"></param>
    public void InitArenaShowData(BinaryReader br)
    {
        // Entry count; each entry must then be read in exactly this field order to stay aligned
        // with the stream.
        int count = br.ReadInt32();

        // Both lists are rebuilt on every packet, but selfArenaShowData is not reset here, so it
        // keeps its earlier value if no entry qualifies.
        mArenaRankShowDataList.Clear();
        mArenaShowData.Clear();

        Dictionary<int, HeroPro> heroProList = Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList;

        for (int i = 0; i < count; ++i)
        {
            ArenaShowData arenaShowData = new ArenaShowData();

            arenaShowData.tUserId = br.ReadInt32();
            arenaShowData.mIsRank = br.ReadInt32();
            arenaShowData.tNickName = Singleton<PacketManager>.Instance.GetString(br);
            arenaShowData.tRoleType = br.ReadInt32();
            arenaShowData.tLv = br.ReadInt32();
            arenaShowData.tScore = br.ReadInt32();
            arenaShowData.tBattleEffect = br.ReadInt32();
            arenaShowData.tBanneretProId = br.ReadInt32();
            arenaShowData.mRanking = br.ReadInt32();
            arenaShowData.mRewardSliver = br.ReadInt32();
            arenaShowData.mRewardPrestige = br.ReadInt32();
            arenaShowData.mRewardExploit = br.ReadInt32();

            arenaShowData.mRewardCd = br.ReadInt32();
            // A non-zero reward countdown on a non-leaderboard entry marks the local player's own
            // record; if several entries match, the last one read wins.
            if (arenaShowData.mRewardCd != 0
                && arenaShowData.mIsRank == 0)
            {
                selfArenaShowData = arenaShowData;
            }

            // All four hero fields are read before the id check, so the stream stays aligned even
            // when an unknown hero is logged and dropped.
            int heroListLen = br.ReadInt32();
            for (int j = 0; j < heroListLen; ++j)
            {
                ArenaHero arenaHero = new ArenaHero();

                int seatId = br.ReadInt32();
                int heroProId = br.ReadInt32();

                arenaHero.mHeroLv = br.ReadInt32();
                arenaHero.mStarLv = br.ReadInt32();
                arenaHero.mSeatId = seatId;
                if (heroProList.ContainsKey(heroProId))
                {
                    arenaHero.mHeroPro = heroProList[heroProId];
                    arenaShowData.mArenaHeroList.Add(arenaHero);
                }
                else
                {
                    Debuger.LogError("arenaData heroPro not found, heroProId = " + heroProId);
                }
            }

            List<ArenaShowData> proList;
            if (arenaShowData.mIsRank == 1)
            {
                proList = mArenaRankShowDataList;
            }
            else
            {
                proList = mArenaShowData;

                UserAttr userAttr = Singleton<UserDataManager>.Instance.mUserAttr;
                // mSelfArenaRankId is only updated when the local user appears in the opponent
                // list, never from leaderboard entries.
                if (arenaShowData.tUserId == userAttr.tUserId)
                {
                    mSelfArenaRankId = arenaShowData.mRanking;
                }
            }
            proList.Add(arenaShowData);
        }

        mArenaRankShowDataList.Sort(SortById);
        mArenaShowData.Sort(SortById);
    }

    //奖杯高到底
    int SortById(ArenaShowData a1, ArenaShowData a2)
    {
        // Ascending by mRanking, so ranking 1 sorts before 2; equal rankings compare as 0 and
        // List.Sort may reorder them.
        if (a1.mRanking < a2.mRanking)
        {
            return -1;
        }
        else if (a1.mRanking > a2.mRanking)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    //兑换
    public List<ArenaExchangeShowData> GetArenaExchangeShowDataList()
    {
        List<ArenaExchangeShowData> list = new List<ArenaExchangeShowData>();

        // Each call builds fresh wrappers, one per exchange config entry, in the dictionary's
        // enumeration order.
        Dictionary<int, ArenaExchangePro> proList = Singleton<UserDataManager>.Instance.downLoadDataManager.mArenaExchangeProList;
        foreach (ArenaExchangePro item in proList.Values)
        {
            ArenaExchangeShowData showData = new ArenaExchangeShowData();
            showData.mArenaExchangePro = item;
            list.Add(showData);
        }

        return list;
    }

    //兑换
    public void SetArenaExchangeMsg(BinaryReader br)
    {
        // An unknown gem id sets mGemPro to null, so readers must check it before use.
        int gemProId = br.ReadInt32();

        Dictionary<int, GemPro> gemProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList;
        if (gemProList.ContainsKey(gemProId))
        {
            mArenaExchangeMsg.mGemPro = gemProList[gemProId];
        }
        else
        {
            Debuger.LogError("SetArenaExchangeMsg gemPro not found, gemProId = " + gemProId);
            mArenaExchangeMsg.mGemPro = null;
        }
    }

    /// <summary>
    /// 领取奖励倒计时
    /// </summary>
    /// <returns></returns>
    public int GetRewardCountDown()
    {
        // Needs selfArenaShowData set by an earlier InitArenaShowData call.
        return TimeManager.GetFitureSyn(selfArenaShowData.mRewardCd);
    }

    /// <summary>
    /// 挑战次数倒计时
    /// </summary>
    /// <returns></returns>
    public int GetAtkCdCountDown()
    {
        // mArenaAtkNumCd is public and only read here.
        return TimeManager.GetFitureSyn(mArenaAtkNumCd);
    }
}
