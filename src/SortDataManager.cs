/*
 * Holds leaderboard rows for several rankings and fills them from binary server packets. Each Init
 * method clears its lists, reads a count and then that many fixed-layout records. Fields the rows
 * don't keep are still read, so the reader stays aligned with the fields that follow. InitSortData
 * reads one packet holding the score, gate and battle-effect rankings, then three VIP arrays for
 * them, then the hero-score ranking, so those blocks must be read in that order. Score rows are
 * ranked by the client's own comparison; the other rankings take their rank from packet position
 * or from the server.
 */
using System;
using System.Text;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shared row fields; mSortId is the displayed rank, starting at 1.
/// </summary>
public class SortDataBase
{
    public SortDataEnum mSortDataEnum;
    public int mSortId = 0;
    public int mUserId = 0;
    public string mNickName;
    public int mLv = 0;
    public int tVipLv = 0;
}

/* 评分排行 */
public class SortScoreData : SortDataBase
{
    public int mScore = 0;
    public BanneretPro mBanneretPro;
}

/* 战斗力排行 */
public class SortBattleEffect : SortDataBase
{
    public int mBattleEffect = 0;
}

/* 军团英雄值排行 */
public class SortHeroScore : SortBattleEffect
{
    public int tHeroScore = 0;
}

/* 竞技场排行 */
public class SortArena : SortBattleEffect
{

}

public class SortPaySum : SortBattleEffect
{
    public int tPaySumNum = 0;
}

public class SortGoldUse : SortBattleEffect
{
    public int tGoldUseNum = 0;
}

public class SortGateData : SortDataBase
{
    public GatePro mGatePro;

    /// <summary>
    /// One-based chapter and gate positions used to build the gate label.
    /// </summary>
    private class GateChapterId
    {
        public int gateId;
        public int chapterId;

        public GateChapterId()
        {
            gateId = 0;
            chapterId = 0;
        }
    }

    /// <summary>
    /// Walks chapters and their gates in enumeration order, counting both, and stops at the first
    /// gate whose tId matches mGatePro.tId. For example, the third gate of the second chapter gives
    /// chapter 2, gate 3. With no match, the chapter count ends as the total number of chapters and
    /// the gate stays 0. mGatePro must be set.
    /// </summary>
    private GateChapterId GetGateChapterId()
    {
        GateChapterId gateChapterId = new GateChapterId();
        DownLoadDataManger downLoadDataManger = Singleton<UserDataManager>.Instance.downLoadDataManager;

        foreach (GateChapterPro gateChapterPro in downLoadDataManger.gateChapterProList.Values)
        {
            gateChapterId.chapterId++;

            int gateNumId = 0;
            foreach (GatePro gatePro in gateChapterPro.gateProPool.Values)
            {
                int gateId = gatePro.tId;
                gateNumId++;

                if (gateId == mGatePro.tId)
                {
                    gateChapterId.gateId = gateNumId;
                    return gateChapterId;
                }

            }

        }

        return gateChapterId;
    }

    public string GetGateChapterStr()
    {
        GateChapterId gateChapterId = GetGateChapterId();
        DownLoadDataManger downLoadDataManger = Singleton<UserDataManager>.Instance.downLoadDataManager;

        string gateStrInfo = string.Empty;
        string gate = LabelDescManager.GetStr("SortDataManager_GetGateChapterStr_gk");
        // Both positions go through GetNumStr before being placed in the label format.
        gateStrInfo = string.Format(gate, downLoadDataManger.GetNumStr(gateChapterId.chapterId), downLoadDataManger.GetNumStr(gateChapterId.gateId));
        return gateStrInfo;
    }

    public string GetGateChapterStr_Cwc()
    {
        GateChapterId gateChapterId = GetGateChapterId();
        DownLoadDataManger downLoadDataManger = Singleton<UserDataManager>.Instance.downLoadDataManager;

        string gateStrInfo = string.Empty;
        // Same positions as GetGateChapterStr, formatted with a different label key.
        string gate = LabelDescManager.GetStr("SortDataManager_GetGateChapterStr_zj");
        gateStrInfo = string.Format(gate, downLoadDataManger.GetNumStr(gateChapterId.chapterId), downLoadDataManger.GetNumStr(gateChapterId.gateId));
        return gateStrInfo;
    }

}

public class SortDataManager
{
    public List<SortScoreData> mSortScoreDataList = new List<SortScoreData>();
    public List<SortGateData> mSortGateData = new List<SortGateData>();
    public List<SortBattleEffect> mSortBattleEffectList = new List<SortBattleEffect>();
    public List<SortHeroScore> mSortHeroScoreList = new List<SortHeroScore>();
    public List<SortArena> mSortArenaList = new List<SortArena>();
    public List<SortPaySum> mSortPaySumList = new List<SortPaySum>();
    public List<SortGoldUse> mSortGoldUseList = new List<SortGoldUse>();

    /// <summary>
    /// Set by SortShowProInit from the server.
    /// </summary>
    public bool mIsNeedShowPaySumSort = false;
    /// <summary>
    /// The self fields come from the two ints read after the pay and gold lists.
    /// </summary>
    public int tSelfPaySumRankId;
    public int tSelfPaySumNum = 0;

    public int tSelfGoldUseNum = 0;
    public int tSelfGoldUseRankId = 0;
    public bool mIsNeedShowGoldUseSort = false;

    public int tHeroScore = 0;

    /// <summary>
    /// Orders by higher score first, then higher banneret tId, then higher level, then ascending
    /// user id. Two rows with score 90 and banneret tIds 4 and 2 put the tId 4 row first. Both rows
    /// need mBanneretPro.
    /// </summary>
    private int SortByBanneretProId(SortScoreData p1, SortScoreData p2)
    {
        if (p1.mScore > p2.mScore)
        {
            return -1;
        }
        else if (p1.mScore == p2.mScore)
        {
            if (p1.mBanneretPro.tId != p2.mBanneretPro.tId)
            {
                return p1.mBanneretPro.tId > p2.mBanneretPro.tId ? -1 : 1;
            }
            else if (p1.mLv != p2.mLv)
            {
                return p1.mLv > p2.mLv ? -1 : 1;
            }
            return p1.mUserId.CompareTo(p2.mUserId);
        }
        return 1;
    }

    /// <summary>
    /// Reads a count and then that many ints into the same field, so the row keeps the last one
    /// read; a count of zero leaves the field unchanged.
    /// </summary>
    public void GetSortVipInfo(SortDataBase sortBase, BinaryReader br)
    {
        int otherListCount = br.ReadInt32();
        for (int i = 0; i < otherListCount; i++)
        {
            sortBase.tVipLv = br.ReadInt32();
        }
    }

    public void InitSortArena(BinaryReader br)
    {
        mSortArenaList.Clear();

        int otherListCount = br.ReadInt32();
        for (int i = 0; i < otherListCount; i++)
        {
            SortArena otherData = new SortArena();
            otherData.mSortId = br.ReadInt32();
            otherData.mUserId = br.ReadInt32();
            otherData.mNickName = Singleton<PacketManager>.Instance.GetString(br);
            otherData.mBattleEffect = br.ReadInt32();
            otherData.mLv = br.ReadInt32();
            otherData.tVipLv = br.ReadInt32();
            
            // The two ints and the string after the VIP level are read and dropped so the next
            // record starts at the right place.
            br.ReadInt32();
            br.ReadInt32();
            Singleton<PacketManager>.Instance.GetString(br);

            mSortArenaList.Add(otherData);
        }
    }

    public void InitSortData(BinaryReader br)
    {
        mSortScoreDataList.Clear();
        mSortGateData.Clear();
        mSortBattleEffectList.Clear();

        int sortScoreDataCount = br.ReadInt32();
        for (int i = 0; i < sortScoreDataCount; i++)
        {
            SortScoreData sortScoreData = new SortScoreData();
            sortScoreData.mSortDataEnum = SortDataEnum.SORT_DATA_ENUM_SCORE;
            // Placeholder rank; every score row is renumbered after the sort below.
            sortScoreData.mSortId = sortScoreDataCount + 1;
            sortScoreData.mUserId = br.ReadInt32();
            sortScoreData.mNickName = Singleton<PacketManager>.Instance.GetString(br);
            sortScoreData.mLv = br.ReadInt32();
            sortScoreData.mScore = br.ReadInt32();
            // The banneret id is looked up with the indexer, so it must be a key of
            // mBanneretProList.
            sortScoreData.mBanneretPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList[br.ReadInt32()];
            mSortScoreDataList.Add(sortScoreData);
        }


        int sortGateDataCount = br.ReadInt32();
        int tId = 0;
        // The server's gate rows in packet order, null where a row was dropped; the gate VIP
        // array below follows this order.
        List<SortGateData> gateRows = new List<SortGateData>();
        for (int i = 0; i < sortGateDataCount; i++)
        {
            SortGateData sortGateData = new SortGateData();
            sortGateData.mSortDataEnum = SortDataEnum.SORT_DATA_ENUM_GATE;
            sortGateData.mUserId = br.ReadInt32();
            sortGateData.mNickName = Singleton<PacketManager>.Instance.GetString(br);
            sortGateData.mLv = br.ReadInt32();
            int gateProId = br.ReadInt32();

            // Rows whose gate is not in the table are dropped but still take a slot in gateRows.
            // Ranks count only kept rows, so with three rows and the second dropped the ranks are
            // 1 and 2.
            if (!Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList.ContainsKey(gateProId))
            {
                Debuger.LogError("InitSortData gatepro not found, gatePro = " + gateProId );
                gateRows.Add(null);
                continue;
            }
            tId++;
            sortGateData.mSortId = tId;
            sortGateData.mGatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[gateProId];
            mSortGateData.Add(sortGateData);
            gateRows.Add(sortGateData);
        }

        // Sorting runs after the whole score block is read, and then ranks are rewritten 1..n in
        // sorted order.
        mSortScoreDataList.Sort(SortByBanneretProId);
        tId = 0;
        foreach (var value in mSortScoreDataList)
        {
            tId++;
            value.mSortId = tId;
        }

        int sortBattleEffectCount = br.ReadInt32();
        tId = 0;
        for (int i = 0; i < sortBattleEffectCount; i++)
        {
            // Battle-effect ranks follow packet order.
            tId++;
            SortBattleEffect sortBattleEffect = new SortBattleEffect();
            sortBattleEffect.mSortDataEnum = SortDataEnum.SORT_DATA_BATTLE_EFFECT;
            sortBattleEffect.mUserId = br.ReadInt32();
            sortBattleEffect.mNickName = Singleton<PacketManager>.Instance.GetString(br);
            sortBattleEffect.mLv = br.ReadInt32();
            sortBattleEffect.mBattleEffect = br.ReadInt32();
            sortBattleEffect.mSortId = tId;
            mSortBattleEffectList.Add(sortBattleEffect);
        }

        /* vip */
        int otherListCount = br.ReadInt32();
        // Score VIP values are applied by index to mSortScoreDataList as it stands after the sort;
        // the count must not exceed the list length.
        for (int i = 0; i < otherListCount; i++)
        {
            mSortScoreDataList[i].tVipLv = br.ReadInt32();
        }

        otherListCount = br.ReadInt32();
        for (int i = 0; i < otherListCount; i++)
        {
            // Value i belongs to the server's gate row i. A dropped row's value is still read so
            // the reader stays aligned.
            int vipLv = br.ReadInt32();
            // A value beyond the server's gate rows is read and logged but not stored.
            if (i < gateRows.Count)
            {
                if (gateRows[i] != null)
                {
                    gateRows[i].tVipLv = vipLv;
                }
            }
            else
            {
                Debuger.LogError("Sort Gate count not equap");
            }

        }

        otherListCount = br.ReadInt32();
        for (int i = 0; i < otherListCount; i++)
        {
            // Battle-effect VIP values match rows by index, so the count must not exceed the list
            // length.
            mSortBattleEffectList[i].tVipLv = br.ReadInt32();
        }
        /* vip */

        mSortHeroScoreList.Clear();
        int heroScoreCount = br.ReadInt32();
        tId = 0;
        for (int i = 0; i < heroScoreCount; i++)
        {
            SortHeroScore sortHeroScore = new SortHeroScore();
            // Hero-score ranks follow packet order, and the VIP level comes inside each record
            // rather than in a separate array.
            sortHeroScore.mSortId = ++tId;
            sortHeroScore.mUserId = br.ReadInt32();
            sortHeroScore.mNickName = Singleton<PacketManager>.Instance.GetString(br);
            sortHeroScore.mLv = br.ReadInt32();
            sortHeroScore.tHeroScore = br.ReadInt32();
            sortHeroScore.tVipLv = br.ReadInt32();
            sortHeroScore.mSortDataEnum = SortDataEnum.SORT_DATA_HERO_SCORE;
            
            // Three ints and a string are read and dropped to reach the next record.
            br.ReadInt32();
            br.ReadInt32();
            br.ReadInt32();
            Singleton<PacketManager>.Instance.GetString(br);
            mSortHeroScoreList.Add(sortHeroScore);

        }

    }

    /* 判断是否开启排行榜限时屏显 */
    public void SortShowProInit(BinaryReader br)
    {
        // Each flag is true only when the server sends exactly 1.
        mIsNeedShowPaySumSort = br.ReadInt32() == 1;
        mIsNeedShowGoldUseSort = br.ReadInt32() == 1;
		Debug.LogError (mIsNeedShowPaySumSort + " " + mIsNeedShowGoldUseSort);
    }

    /* 金币消耗排行 */
    public void SortGoldUseInit(BinaryReader br)
    {
        mSortGoldUseList.Clear();

        int otherListCount = br.ReadInt32();
        for (int i = 0; i < otherListCount; i++)
        {
            SortGoldUse otherData = new SortGoldUse();


            // Field order differs from the arena record: user id and rank come first, and the name
            // comes after the amount.
            otherData.mUserId = br.ReadInt32();
            otherData.mSortId = br.ReadInt32();
            otherData.mLv = br.ReadInt32();
            otherData.mBattleEffect = br.ReadInt32();
            otherData.tGoldUseNum = br.ReadInt32();
            otherData.mNickName = Singleton<PacketManager>.Instance.GetString(br);

            // Three trailing ints per record are read and dropped.
            br.ReadInt32();
            br.ReadInt32();
            br.ReadInt32();
            
            mSortGoldUseList.Add(otherData);
        }
        // The player's own rank and gold amount follow the list.
        tSelfGoldUseRankId = br.ReadInt32();
        tSelfGoldUseNum = br.ReadInt32();
    }


    /* 充值排行 */
    public void SortPaySumInit(BinaryReader br)    
    {
        mSortPaySumList.Clear();

        int otherListCount = br.ReadInt32();
        for (int i = 0; i < otherListCount; i++)
        {
            SortPaySum otherData = new SortPaySum();
            otherData.mUserId = br.ReadInt32();
            // The rank comes from the server here, not from packet position.
            otherData.mSortId = br.ReadInt32();
            otherData.mLv = br.ReadInt32();
            otherData.mBattleEffect = br.ReadInt32();
            otherData.tPaySumNum = br.ReadInt32();
            otherData.mNickName = Singleton<PacketManager>.Instance.GetString(br);

            br.ReadInt32();
            br.ReadInt32();
            br.ReadInt32();
            mSortPaySumList.Add(otherData);
        }

        // The player's own rank and pay total follow the list.
        tSelfPaySumRankId = br.ReadInt32();
        tSelfPaySumNum = br.ReadInt32();
    }
}
