/*
 * Works out the state of a one-time reward from a single countdown value, tFiveStarGetRewardCd. It
 * reads the show flag and the reward id from int config, and picks a string config URL from the
 * current platform values.
 */
using UnityEngine;

//5星
public class FiveStarRewardDataManager
{
	//领取奖励倒计时  0表示未开始   大于0 表示倒计时  小于0表示已领取奖励
	public int tFiveStarGetRewardCd;


	//获取倒计时
	public int GetCount()
    {
		return TimeManager.GetFitureSyn(tFiveStarGetRewardCd);
	}
	//是否需要开启
	public bool IsNeedShowFiveStar()
    {
		int isNeedShow = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_FIVE_STAR_IS_NEED_SHOW);
		return isNeedShow == 1;
	}
	//是否可以风领取奖励
	public bool CanGetReward()
    {
		// Returns true only in the countdown state once GetCount() has reached zero or below;
		// every other state returns false.
		FiveStarRewardStatus fiveStarRewardStatus = GetFiveStarRewardStatus();


		switch (fiveStarRewardStatus)
		{
		case FiveStarRewardStatus.FiveStarRewardStatusHasGetReward:
			return false;
		case FiveStarRewardStatus.FiveStarRewardStatusNotKick:
			return false;
		case FiveStarRewardStatus.FiveStarRewardStatusCountDown:
			if(GetCount() <= 0) {
				return true;
			}
			return false;
		default:
			return false;
		}
		


    }

	//取得对应的状态
	public FiveStarRewardStatus GetFiveStarRewardStatus()
    {

		// HasGetReward is the starting value, so any negative countdown falls through to it. For
		// example, 0 gives NotKick, 30 gives CountDown, and -1 gives HasGetReward.
		FiveStarRewardStatus fiveStarRewardStatus = FiveStarRewardStatus.FiveStarRewardStatusHasGetReward;
		if (tFiveStarGetRewardCd == 0)
		{
			//未开始领取
			fiveStarRewardStatus = FiveStarRewardStatus.FiveStarRewardStatusNotKick;
		}
		else if (tFiveStarGetRewardCd > 0)
		{
			//倒计时
			fiveStarRewardStatus = FiveStarRewardStatus.FiveStarRewardStatusCountDown;
		}


		return fiveStarRewardStatus;
    }


	//取出奖励
	public RuleRewardPro GetRuleRewardPro()
    {
		// A reward id with no matching rule row logs an error and returns null.
		int rewardId = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_FIVE_STAR_REWARD_ID);
		if (Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList.ContainsKey(rewardId))
        {
			return Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList[rewardId];
		}
		Debug.LogError("GetRuleRewardPro rewardId not found, rewardId = " + rewardId);
		return null;

    }
	//获取打开的链接 地址
	public string GetOpenUrl()
	{
		// The iOS URL is the starting value and is returned for the base platform and for every
		// branch below that sets nothing else.
		string urlStr = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_IOS);
		PlatEnum currentPlatEnum = GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum;
		switch (currentPlatEnum)
		{
				
			case PlatEnum.PlatEnumBase:
				break;
			case PlatEnum.PlatEnumTStore:
				if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumTStore)
				{
           			urlStr = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_TSTORE);
       			}
				break;
			case PlatEnum.PlatEnumHGGooglePlay:
				urlStr = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_HG);
				break;
			case PlatEnum.PlatEnumHGIOS:
				urlStr = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_IOS);
				break;
			case PlatEnum.PlatEnumPelranex:
				// For this platform the URL also depends on the runtime: Android chooses by
				// mMyRuntimePlatform, and an Android variant that is not listed keeps the iOS URL.
				switch (Application.platform)
				{
					case RuntimePlatform.Android:
						if(GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumPelranex)
						{
							switch (GlobalModule.Instance.mPlatDataManager.mMyRuntimePlatform)
							{
							case MyRuntimePlatform.RuntimePlatformAndroidYzzg:
								urlStr = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER);
								break;
							case MyRuntimePlatform.RuntimePlatformAndroidZgxc:
								urlStr = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_ZHAN_GUO_XIN_CHANG);
								break;	
							case MyRuntimePlatform.RuntimePlatformAndroidZgxcTgjq:
								urlStr= Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_ZGXC_TGJQ);
								break;			
							case MyRuntimePlatform.RuntimePlatformAndroidZgfy:
								urlStr = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_ZGFY);
								break;
							}
							
						}
						break;
					case RuntimePlatform.IPhonePlayer:
						urlStr = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_IOS);
						break;
					default:
						// Any other runtime logs an error and keeps the iOS URL.
						Debug.LogError("GetOpenUrl platform err, platform = " + Application.platform);
						break;
				}
				

				break;
			case PlatEnum.PlatEnumPubGame:
				urlStr = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_GOOGLE_PUBGAME);
				break;

			default:
				// An unlisted platform logs an error, and the iOS URL is still returned.
				Debug.LogError("GetOpenUrl platerr, plat = " + currentPlatEnum);
				break;
		}
		Debuger.Log(urlStr);
		return urlStr;
	}
}
