/*
 * Holds the client-side state of a fair arena mode and a few queries over it. Each Init or Change
 * method reads Int32 fields in a fixed order from a BinaryReader and resolves ids against the
 * tables in Singleton<UserDataManager>.Instance.downLoadDataManager. Init methods clear a list and
 * then call the matching Change method, so they replace its contents, while Change merges into
 * what is already there. Every field must be consumed in order, including the ones that are
 * discarded, or all later fields shift. GetFairArenaSkillOfferList and IsCanGetReward then read
 * this stored state, which is shared by all of these methods.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class FairSkill
{
	public HeroNamePro mFatherHeroNamePro;
	public HeroNamePro mHeroNamePro;
	public int tSeatId;
	public SkillPro mSkillPro;
	/// <summary>
	/// Resolves both table ids right away. An unknown heroNameProId leaves mHeroNamePro null
	/// without a log, and an unknown skillProId logs an error and leaves mSkillPro null;
	/// GetFairArenaSkillOfferList skips skills whose mSkillPro is null.
	/// </summary>
	public FairSkill(HeroNamePro fatherHeroNamePro,int heroNameProId,int seatId,int skillProId)
    {
		mFatherHeroNamePro = fatherHeroNamePro;
		if ( Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList.ContainsKey(heroNameProId)) {
			mHeroNamePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList[heroNameProId];
		}
		tSeatId = seatId;
		if (Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList.ContainsKey(skillProId))
        {
			mSkillPro = Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList[skillProId];
		}
		else
        {
			Debug.LogError("Fair Skill SkillPro not found, skillProId = " + skillProId);
		}
	}
}

//竞技场之前的新手阵型数据
public class FairArenaTroopSeat
{
	public int tId;
	public int tSeatId;
	public HeroNamePro mHeroNamePro;
	/// <summary>
	/// ChangeFairArenaTroopSeat replaces this list with a new one on every update of the seat, so
	/// keeping a reference to an older list will not see the new skills.
	/// </summary>
	public List<FairSkill> mFairSkillList = new List<FairSkill>();
}

//皇冠技能改造 限制
public class FairArenaSkillOffer
{
	// 对应的武神 
	public HeroNamePro mHeroNamePro;
	//对应的卡牌
	public HeroPro mHeroPro;
	//对应的技能
	public SkillPro mSkillPro;
	//剩余的数量
	public int mNum;
}
public class FairArenaProData
{
	//对战开始时间
	public int tStartTime;
	//对战结束时间
	public int tEndTime;
	//英雄品质限制
	public HeroColorTypeEnum tHeroColor;
	//星品级限制
	public int tStarLv;
	//英雄等级限制
	public int tHeroLv;
	//匹配阶段xx张英雄上场后开始匹配
	public int tMatchNeedHero;
	//托管阶段至少n张卡
	public int tTrustNeedHero;
	//对战技能出现的概率
	public int tSkillRate;

}
public class FairArenaBattleOverMsg
{
	//本场是否获胜
	public bool mIsWin;

	//获得的奖励
	public List<RewardGoodPro> mBattleRewardDataList = new List<RewardGoodPro>();
}

public class FairArenaBattleReport
{
	//战报ID
	public int tId;
	//发生事件
	public int tTime;
	//战报格式表信息
	public NoticeFormatPro mNoticeFormatPro;
	//具体字符串内容 对应noticeFormatpro里面的CountentList 替代
	public List<string> tValue = new List<string>();

   
}
public class FairArenaTodaySort
{
	//排名
	public int tRankId;
	//玩家id
	public int tUserId;
	//积分
	public int tScore;
	//玩家等级
	public int tLv;
	//玩家昵称
	public string tNickName;
}

public class FairArenaDataManager
{
	//竞技场开启状态
	public FairArenaOpenStatus fairArenaOpenStatus;
	//竞技场正在进行对战的类型
	public FairArenaProTypeEnum mFairArenaProTypeEnum = FairArenaProTypeEnum.FairArenaProTypeEnumNone;
	//显示的界面类型
	public FairArenaViewStatusEnum mFairArenaViewStatusEnum = FairArenaViewStatusEnum.FairArenaViewStatusEnumNone;
	//托管状态
	public bool tIsTruct = false;
	//敌方用户id
	public int tEnemyUserId = 0;
	//敌人昵称
	public string tEnemyNickName;
	//开启对战倒计时 ms
	public int tStartBattleCountDown = 0;
	//生命值
	public int tLife;
	//今日购买体力的次数
	public int tBuyLifeNum = 0;
	//当前最后一次的积分
	public int tTodaySelfScore=0;
	//当前排名
	public int tTodaySelfScoreRank = 0;
	//是否第二次领取竞技场奖励
	public int tIsGetTodayRankReward;
    //今日参与竞技场排名奖励
    public int tTodayFairArenaRewardId;
	public DailTypeNeedShow mDailTypeNeedShow = new DailTypeNeedShow();
	public SundayTypeNeedShow mSundayTypeNeedShow = new SundayTypeNeedShow();
	//可上阵出战武神编队
	public List<FairArenaTroopSeat> mFairArenaTroopSeatList = new List<FairArenaTroopSeat>();
	//敌方武神编队
	public List<FairArenaTroopSeat> mEnemyFairArenaTroopSeatList = new List<FairArenaTroopSeat>();
	public FairArenaProData mFairArenaProData = new FairArenaProData();
	//竞技场对战结束
	public FairArenaBattleOverMsg mFairArenaBattleOverMsg = new FairArenaBattleOverMsg();
	//竞技场当前排名数据
	public List<FairArenaTodaySort> mFairArenaTodaySortList = new List<FairArenaTodaySort>();
	//服务器英雄榜的数据
	public List<FairArenaHall> mFairArenaHallList = new List<FairArenaHall>();
	//全部战报
	public List<FairArenaBattleReport> mTotalFairArenaBattleReportList = new List<FairArenaBattleReport>();
	//个人战报
	public List<FairArenaBattleReport> mPersonFairArenaBattleReportList = new List<FairArenaBattleReport>();

	//请求进入战斗的消息 在指引模拟测试中用
	public bool mIsCanEnterBattle = true;
	//英雄榜最大页数
	public int tMaxHallPage = 0;
	//英雄榜 当前页数
	public int tCurHallPage = 0;
    

   

   
	// 获取 皇冠 技能 
	public List<FairArenaSkillOffer> GetFairArenaSkillOfferList(int tId)
	{
		// Returns an empty list when no own troop has this tId or when that troop has no hero.
		// Otherwise it adds one offer for each open illustration that the troop's hero does not
		// exclude.
		List<FairArenaSkillOffer> fairArenaSkillOfferList = new List<FairArenaSkillOffer>();


		//获得 当前武神在武魂竞技场的编队
		FairArenaTroopSeat myFairArenaTroopSeat = mFairArenaTroopSeatList.Find(o => o.tId == tId);
		if (myFairArenaTroopSeat == null)
		{
			Debug.LogError("GetFairArenaSkillOfferList not found FairArenaSkillOffer tId = " + tId);
			return fairArenaSkillOfferList;
		}
		//武神法师的武神表ID
		int heroNameProId = myFairArenaTroopSeat.mHeroNamePro != null ? myFairArenaTroopSeat.mHeroNamePro.tId : 0;
		if (heroNameProId <= 0)
		{
			Debug.LogError("GetFairArenaSkillOfferList heroNameProId can not be zero");
			return fairArenaSkillOfferList;
		}

		//获取武神
		HeroNamePro myHeroNamePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList[heroNameProId];

		//原来已经装备的技能
		Dictionary<int, int> allLvMap = new Dictionary<int, int>();
		// Counts equipped skills across every own troop seat, not only the one for tId. For
		// example, skill 501 equipped in two seats gives allLvMap[501] = 2.
		foreach (FairArenaTroopSeat temp in mFairArenaTroopSeatList)
		{
			foreach (FairSkill fairSkill in temp.mFairSkillList)
			{
				SkillPro tempSkillPro = fairSkill.mSkillPro;
				if (tempSkillPro == null)
				{
					continue;
				}
				if (allLvMap.ContainsKey(tempSkillPro.tId))
				{
					allLvMap[tempSkillPro.tId] += 1;
				}
				else
				{
					allLvMap[tempSkillPro.tId] = 1;
				}
			}
		}


		foreach (IllustrationsData illustrationsData in Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mIllustrationsDataDic.Values)
		{

			// Illustrations with tIsOpen == 0 offer nothing.
			if (illustrationsData.tIsOpen == 0)
			{
				continue;
			}

			//提供的英雄名称表
			FairArenaSkillOffer tempFairArenaSkillOffer = new FairArenaSkillOffer();
			tempFairArenaSkillOffer.mHeroNamePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList[illustrationsData.tHeroNameProId];
			// The hero table is indexed with the same tHeroNameProId that is used for the hero
			// name table.
			tempFairArenaSkillOffer.mHeroPro = Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList[illustrationsData.tHeroNameProId];
			tempFairArenaSkillOffer.mSkillPro = tempFairArenaSkillOffer.mHeroPro.mSkillPro;
			//修改为现有的技能级别数量 = 武神表提供的数量
			tempFairArenaSkillOffer.mNum = tempFairArenaSkillOffer.mHeroNamePro.tFairArenaSkillNum;
			//过滤当前武神排除的武神 
			if (myHeroNamePro.mFairArenaExcludeDic.ContainsKey(illustrationsData.tHeroNameProId))
			{
				continue;
			}
			// The count is not clamped, so it drops below zero when more copies are equipped than
			// offered. For example, tFairArenaSkillNum 3 with two equipped copies gives mNum 1,
			// and with four equipped copies gives -1.
			if (allLvMap.ContainsKey(tempFairArenaSkillOffer.mSkillPro.tId))
			{
				//原来装备的减少 则剩余可用的数量也相应减少
				tempFairArenaSkillOffer.mNum -= allLvMap[tempFairArenaSkillOffer.mSkillPro.tId];
			}
			
			fairArenaSkillOfferList.Add(tempFairArenaSkillOffer);
			
		}

		return fairArenaSkillOfferList;
	}


	//取得重置体力花费钻石数
	public int GetBuyLifeCostGold()
	{
		//当前重置体力次数必须+1
		NumPricePro tNumPricePro = Singleton<UserDataManager>.Instance.downLoadDataManager.GetNumPricePro(NumPriceProTypeEnum.NumPriceProTypeEnumFairArenaNum, tBuyLifeNum + 1);
		// The price row is looked up for the next purchase. With tBuyLifeNum 2 the row for
		// purchase 3 is used, and a missing row gives a cost of 0.
		if (tNumPricePro == null)
		{
			return 0;
		}
		return tNumPricePro.tCostGold;
	}

	//领取今日排名奖励
	public bool IsCanGetReward(FairArenaRankRewardPro mRewards)
	{
		// A reward row qualifies when tRankMin <= rank < tRankMax. For example, min 1 and max 11
		// accept ranks 1 to 10, and rank 11 is refused.
		int currentRankId = tTodaySelfScoreRank;
		int currentTime = TimeManager.GetEpochSyn();
		int currentStartTime = mFairArenaProData.tStartTime;
		int currentEndTime = mFairArenaProData.tEndTime;
		FairArenaOpenStatus currentFairArenaOpenStatus = fairArenaOpenStatus;

        //是零则今日还未领取
        
        if (tIsGetTodayRankReward == 1)
		{
			// tIsGetTodayRankReward comes from InitFairArenaUserData; a value of 1 means today's
			// reward was already taken.
			return false;
		}

        //当前用户排名不在奖励之中
        if ((mRewards.tRankMin > currentRankId) || (currentRankId >= mRewards.tRankMax))
        {
            return false;
        }
        // When the arena is not open today, the time window check below is skipped entirely.
        if (currentFairArenaOpenStatus == FairArenaOpenStatus.FairArenaOpenStatusTodayNotOpen) {
			//如果未开启则显示当天一天奖励
			return true;
		}
        //当前时间位于 当前奖励的开放时间内 则不能领取
        if ((currentTime > currentStartTime) && (currentTime < currentEndTime))
        {
            return false;
        }

        return true;
	}
	//是否可以领取今日排名奖励
	//领取今日排名奖励
	public bool IsCanGetReward()
	{
		bool isHave = false;
        //查询可以领取的奖励
        int mFairArenaRewardsId = Singleton<UserDataManager>.Instance.mFairArenaDataManager.tTodayFairArenaRewardId;
        List<FairArenaRankRewardPro> fairArenaRankRewardProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mFairArenaRankRewardPro.FindAll(o => o.tId == mFairArenaRewardsId);

		// Returns true as soon as any row with this id passes, and false when no row matches at
		// all.
		foreach (FairArenaRankRewardPro fairArenaRankRewardPro in fairArenaRankRewardProList) {
			isHave = IsCanGetReward(fairArenaRankRewardPro);
			if (isHave)
            {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Clears the list and fills it with 12 reports per notice format, so 5 formats give 60
	/// reports. Ids run from 1 upward, times are the current epoch plus a random 0 to 999, and
	/// every report gets the values "0" to "9".
	/// </summary>
	public void CreateTempBattleEffect(List<FairArenaBattleReport> list)
	{
		
		list.Clear();
		int id = 0;
		for (int i = 0; i < 12; i++)
        {
			foreach (NoticeFormatPro noticeFormatPro in Singleton<UserDataManager>.Instance.downLoadDataManager.mNoticeFormatProList)
            {
				FairArenaBattleReport fairArenaBattleReport = new FairArenaBattleReport();
				fairArenaBattleReport.tId = ++id;
				fairArenaBattleReport.tTime = TimeManager.GetEpochSyn() + UnityEngine.Random.Range(0, 1000);
                for (int j = 0; j < 10; j++)
                {
					fairArenaBattleReport.tValue.Add(j.ToString());
				}
				fairArenaBattleReport.mNoticeFormatPro = noticeFormatPro;

				list.Add(fairArenaBattleReport);
			}
		}
	}


	public RewardGoodPro CreateShowRewardGoods(ShowRewardGoodsEnum tId, int num)
	{

		// Returns null and logs an error when no display good is configured for tId; callers must
		// check for null.
		if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mShowRewardGoodsProDic.ContainsKey(tId))
		{
			Debug.LogError("CreateShowRewardGoods ShowRewardGoodsEnum tId = " + tId);
			return null;
		}

		return new RewardGoodPro()
		{
			mRewardNum = num,
			mCard = Singleton<UserDataManager>.Instance.downLoadDataManager.mShowRewardGoodsProDic[tId]
		};
	}
	//请求进入竞技场
	public void InitFairArenaEnterData(BinaryReader br)
	{
		// Reads seven Int32 fields in this exact order: battle type, then the daily entry level,
		// then five Sunday rank fields.
		mFairArenaProTypeEnum =(FairArenaProTypeEnum) br.ReadInt32();
		mDailTypeNeedShow.tEnterLv = br.ReadInt32();
		mSundayTypeNeedShow.tSelfRank = br.ReadInt32();
		mSundayTypeNeedShow.tEnterRank = br.ReadInt32();
		mSundayTypeNeedShow.tRandomRankMin = br.ReadInt32();
		mSundayTypeNeedShow.tRandomRankMax = br.ReadInt32();
		mSundayTypeNeedShow.tRandomAddUser = br.ReadInt32();

		
	}

	// Status push: view status, battle start time (epoch seconds), open status.
	public void InitFairArenaStatus(BinaryReader br)
	{
		mFairArenaViewStatusEnum = (FairArenaViewStatusEnum)br.ReadInt32();
		tStartBattleCountDown = br.ReadInt32();
		fairArenaOpenStatus = (FairArenaOpenStatus)br.ReadInt32();
	}


	//-----------------编队竞技场武神阵型-----------------
	public void InitFairArenaTroopSeat(BinaryReader br,bool isSelf)
	{
		// Clearing first makes this a full replacement; calling ChangeFairArenaTroopSeat directly
		// updates or adds seats and keeps any not mentioned.
		if (isSelf)
		{
			mFairArenaTroopSeatList.Clear();
		}
		else
		{
			mEnemyFairArenaTroopSeatList.Clear();
		}
		ChangeFairArenaTroopSeat(br, isSelf);
	}
	//排序  英雄的tId 1 2 3 4等
	private int SortFairArenaTroopSeat(FairArenaTroopSeat p1, FairArenaTroopSeat p2)
	{
		// Ascending by tId, so seats stay in the order 1, 2, 3 and so on.
		if(p1.tId < p2.tId)
		{
			return -1;
		}

		return p1.tId > p2.tId ? 1 : 0;
	}
	public void ChangeFairArenaTroopSeat(BinaryReader br, bool isSelf)
	{
		List< FairArenaTroopSeat > tempFairArenaTroopSeatList = mFairArenaTroopSeatList;
		if (!isSelf)
		{
			tempFairArenaTroopSeatList = mEnemyFairArenaTroopSeatList;
		}
		
		bool isReSort = false;
		// Each record is tId, seat id, hero name id, skill count, and then a pair of skill id and
		// hero name id for each skill.
		int dataLength = br.ReadInt32();
		for (int i = 0; i < dataLength; i++)
		{
			int tId = br.ReadInt32();
			// A seat that already exists is updated in place. A new seat is appended and flags a
			// resort, so the list is sorted only when something was added.
			FairArenaTroopSeat fairArenaTroopSeat = tempFairArenaTroopSeatList.Find(o => o.tId == tId);
			if (fairArenaTroopSeat == null)
			{
				isReSort = true;
				fairArenaTroopSeat = new FairArenaTroopSeat();
				fairArenaTroopSeat.tId = tId;
				tempFairArenaTroopSeatList.Add(fairArenaTroopSeat);
			}
			fairArenaTroopSeat.tSeatId = br.ReadInt32();
			int heroNameProId = br.ReadInt32();
			// An unknown hero id logs an error and leaves the seat's previous hero in place, or
			// null for a new seat, while the read position still advances correctly.
			if (Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList.ContainsKey(heroNameProId))
            {
				fairArenaTroopSeat.mHeroNamePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList[heroNameProId];
			}
			else
			{
				Debug.LogError("ChangeFairArenaTroopSeat heroNamePro not found, heroNameProId = " + heroNameProId + " troopId = " + tId);
			}

			//---开始服务器发送的技能列表
			int fairArenaSkillLen = br.ReadInt32();
			
			fairArenaTroopSeat.mFairSkillList = new List<FairSkill>();

			for (int j = 0; j < fairArenaSkillLen; j++)
			{
				int skillProId = br.ReadInt32();
				
				int heroNameId = br.ReadInt32();

				// A skill's seat id is its 1-based position in the record, and the seat's current
				// hero is passed as the parent.
				FairSkill tempFairSkill = new FairSkill(fairArenaTroopSeat.mHeroNamePro, heroNameId,j+1, skillProId);
				fairArenaTroopSeat.mFairSkillList.Add(tempFairSkill);
			}

		}
            //数据重新排序
		if (isReSort)
		{
			tempFairArenaTroopSeatList.Sort(SortFairArenaTroopSeat);
		}
	}




	public void InitFairArenaUserData(BinaryReader br)
	{
		// Only the value 1 turns trust mode on; any other value reads as false.
		tIsTruct = br.ReadInt32() == 1;
		tLife = br.ReadInt32();
		tBuyLifeNum = br.ReadInt32();
		tIsGetTodayRankReward = br.ReadInt32();
	}
	public void InitEnemyFairArenaUserData(BinaryReader br)
	{
		tEnemyUserId = br.ReadInt32();
		tEnemyNickName = Singleton<PacketManager>.Instance.GetString(br);
		Debug.LogError("InitEnemyFairArenaUserData enemyUserId = " + tEnemyUserId + " tEnemyNickName = " + tEnemyNickName);
	}

	public void InitProData(BinaryReader br)
	{
		// Reads eight Int32 fields, which must match this order: start, end, color, star level,
		// hero level, match count, trust count, skill rate.
		mFairArenaProData.tStartTime = br.ReadInt32();
		mFairArenaProData.tEndTime = br.ReadInt32();
		mFairArenaProData.tHeroColor = (HeroColorTypeEnum)br.ReadInt32();
		mFairArenaProData.tStarLv = br.ReadInt32();
		mFairArenaProData.tHeroLv = br.ReadInt32();
		mFairArenaProData.tMatchNeedHero = br.ReadInt32();
		mFairArenaProData.tTrustNeedHero = br.ReadInt32();
		mFairArenaProData.tSkillRate = br.ReadInt32();
	}

	//对战结束
	public void InitFairArenaBattleOverMsg(BinaryReader br)
	{
		mFairArenaBattleOverMsg.mIsWin = br.ReadInt32() == 1;
		// The score is not stored on its own; it appears only as the first display reward, and
		// only when a display good is configured.
		int score = br.ReadInt32();
		
		mFairArenaBattleOverMsg.mBattleRewardDataList.Clear();
		// The score goes first as a display item, when one is configured, so it leads the item
		// rewards.
		RewardGoodPro scoreGood = CreateShowRewardGoods(ShowRewardGoodsEnum.ShowRewardGoodsEnumFairArenaScore, score);
		if (scoreGood != null)
		{
			mFairArenaBattleOverMsg.mBattleRewardDataList.Add(scoreGood);
		}

		int rewardDataLen = br.ReadInt32();
		for (int i = 0; i < rewardDataLen; i++)
		{

			// Each reward is four Int32 fields: table type, table id, count and star level.
			TableType tableType = (TableType)br.ReadInt32();
			int tableProId = br.ReadInt32();
			int num = br.ReadInt32();
			int tStarLv = br.ReadInt32();
			//是否显示
			RewardGoodPro rewardGood = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(tableType, tableProId, num, true);
			// All four fields were already read before this check, so skipping an unresolved
			// reward keeps the stream aligned.
			if (rewardGood == null)
			{
				continue;
			}
			rewardGood.tStarLv = tStarLv;
			mFairArenaBattleOverMsg.mBattleRewardDataList.Add(rewardGood);
		}

	}

	//--竞技场当前排名
	public void InitFairArenaTodayRank(BinaryReader br)
	{

		mFairArenaTodaySortList.Clear();
		// The header is the own rank, then the reward id that IsCanGetReward uses, then the entry
		// count.
		tTodaySelfScoreRank = br.ReadInt32();
        this.tTodayFairArenaRewardId = br.ReadInt32();
        int dataLen = br.ReadInt32();
		for (int i = 0; i < dataLen; i++)
		{
			FairArenaTodaySort todaySort = new FairArenaTodaySort();
			todaySort.tRankId = br.ReadInt32();
			todaySort.tUserId = br.ReadInt32();
			todaySort.tScore = br.ReadInt32();
			todaySort.tNickName = Singleton<PacketManager>.Instance.GetString(br);
			// After the level, two more Int32 fields follow in each entry and are read only to be
			// discarded.
			todaySort.tLv = br.ReadInt32();
			//战斗力
			br.ReadInt32();
			//头像
			br.ReadInt32();
			mFairArenaTodaySortList.Add(todaySort);
		}

    }
	//服务器竞技英雄榜的数据
	public void InitHallRank(BinaryReader br)
	{
		mFairArenaHallList.Clear();
		// The header is the page count and the current page; the list holds only the entries of
		// that one page.
		tMaxHallPage = br.ReadInt32();
		tCurHallPage = br.ReadInt32();
		int dataLen = br.ReadInt32();
		for (int i = 0; i < dataLen; i++)
		{
			FairArenaHall fairArenaHall = new FairArenaHall();
			fairArenaHall.tUserId = br.ReadInt32();
			fairArenaHall.tNickName = Singleton<PacketManager>.Instance.GetString(br);
			fairArenaHall.tRankId = br.ReadInt32();
			fairArenaHall.tScore = br.ReadInt32();
			// Each entry carries a hero id, which GetHeroPro resolves into the entry's hero.
			fairArenaHall.mHeroPro = Singleton<UserDataManager>.Instance.downLoadDataManager.GetHeroPro(br.ReadInt32());
			fairArenaHall.tLv = br.ReadInt32();
			//power
			br.ReadInt32();
			// The two Int32 fields after the level are skipped in the same way for every entry.
			br.ReadInt32();
			mFairArenaHallList.Add(fairArenaHall);
		}
		Debug.LogError("tMaxHallPage = " + tMaxHallPage + " tCurHallPage = " + tCurHallPage);
		
    }

	//所有人战报
	public void InitTotalBattleReport(BinaryReader br)
	{
		mTotalFairArenaBattleReportList.Clear();
		ChangeBattleReport(br, mTotalFairArenaBattleReportList, FairArenaBattleReportTypeEnum.FairArenaBattleReportTypeEnumAll);
	}

	//个人战报
	public void InitPersonBattleReport(BinaryReader br)
	{
		mPersonFairArenaBattleReportList.Clear();
		ChangeBattleReport(br, mPersonFairArenaBattleReportList, FairArenaBattleReportTypeEnum.FairArenaBattleReportTypeEnumPerson);
	}

	public void ChangeBattleReport(BinaryReader br, List<FairArenaBattleReport> fairArenaBattleReportList, FairArenaBattleReportTypeEnum fairArenaBattleReportTypeEnum)
	{

		//全服战报和个人战报取得的长度是不同的
		int tLength = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue(IntBaseProEnum.IntBaseProEnumPersonBattleReportShowNum);
		if (fairArenaBattleReportTypeEnum == FairArenaBattleReportTypeEnum.FairArenaBattleReportTypeEnumAll)
		{
			tLength = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue(IntBaseProEnum.IntBaseProEnumAllBattleReportShowNum);
		}

		int dataLen = br.ReadInt32();
		for (int i = 0; i < dataLen; i++)
		{
			FairArenaBattleReport fairArenaBattleReport = new FairArenaBattleReport();
			fairArenaBattleReport.tId = br.ReadInt32();
			int proId = br.ReadInt32();
			

			// When the format id is not found, the report is still read to its end so the stream
			// stays aligned, and then it is dropped.
			fairArenaBattleReport.mNoticeFormatPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mNoticeFormatProList.Find(o => o.tId == proId);

			// These two Int32 fields, and the two after the values, are read only to advance the
			// stream.
			br.ReadInt32();
			br.ReadInt32();
			fairArenaBattleReport.tTime = br.ReadInt32();
			int valueLen = br.ReadInt32();
			fairArenaBattleReport.tValue = new List<string>();
			for (int j = 0; j < valueLen; j++)
			{
				fairArenaBattleReport.tValue.Add(Singleton<PacketManager>.Instance.GetString(br));

			}
			br.ReadInt32();
			br.ReadInt32();
			//是有效数据
			if (fairArenaBattleReport.mNoticeFormatPro != null)
			{
				fairArenaBattleReportList.Add(fairArenaBattleReport);
				// Once the list grows past tLength, its oldest item at index 0 is removed, so only
				// the newest tLength reports are kept. For example, with tLength 20 the 21st
				// report pushes out the first one.
				if (fairArenaBattleReportList.Count > tLength)
				{
					fairArenaBattleReportList.RemoveAt(0);
				}
			}
		}
	}
}
