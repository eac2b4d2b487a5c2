/*
 * Answers the sign-in screen's questions from user attributes and downloaded tables: how many
 * daily and VIP rewards are claimed, whether today's reward is pending, and which table rows to
 * list. It reads the sign-in id, the claim flag and the VIP level from the user's attributes. It
 * keeps the VIP sign status and the last claimed row as state filled from server packets. The VIP
 * claimed count depends on GetVipWaitOpenNum, so InitVipSignStatus should run first for that count
 * to reflect the server.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class SignInDataManager
{
    /// <summary>
    /// Set only by InitVipSignStatus; GetVipWaitOpenNum compares it with the waiting-for-reward
    /// value.
    /// </summary>
    public VipSignStatusEnum mVipSignStatusEnum;
    public SignInGetRewardMsg mSignInGetRewardMsg = new SignInGetRewardMsg();

    /* 获取已签到天数 */
    public int GetHasGetRewardNum()
    {
        // The sign-in id counts today's entry, so it is the claimed total only when today's flag
        // is 1; for example id 5 gives 5 if claimed and 4 if not.
        int signInId = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SIGN_IN_ID);
        if (1 == Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_GET_SIGN_IN_REWARD))
        {
            return signInId;
        }
        return signInId - 1;


    }

    /* 获取已领取Vip签到天数 */
    public int GetHasGetVipRewardNum()
    {
        // A pending VIP reward means today's VIP entry is not claimed yet, so it is taken off: id
        // 3 with a pending reward gives 2, otherwise 3. Users with VIP level 0 or below also get
        // 3.
        int vipSignInId = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_SIGN_IN_ID);
        if (0 == Singleton<UserDataManager>.Instance.mSignInDataManager.GetVipWaitOpenNum())
        {
            return vipSignInId;
        }
        return vipSignInId - 1;
    }

    /* 设置签到奖励信息 */
    public void SetSignInGetRewardMsg(BinaryReader br)
    {
        mSignInGetRewardMsg.mSignInProId = br.ReadInt32();
        DownLoadDataManger downLoadDataManager = Singleton<UserDataManager>.Instance.downLoadDataManager;
        // An unknown row id is logged and mSignInPro keeps whatever row it held before.
        if (downLoadDataManager.mSignInProList.ContainsKey(mSignInGetRewardMsg.mSignInProId))
        {
            mSignInGetRewardMsg.mSignInPro = downLoadDataManager.mSignInProList[mSignInGetRewardMsg.mSignInProId];
        }
        else
        {
            Debuger.LogError("SetSignInGetRewardMsg signinproid err, id = " + mSignInGetRewardMsg.mSignInProId);
        }
    }

    /* 获取普通签到列表 */
    public List<SignInShowData> GetSignInShowDataList()
    {
        // The daily refresh runs before the list is built so the rows match the current day; rows
        // come in the table dictionary's enumeration order.
        Singleton<UserDataManager>.Instance.mDailyRefreshManager.DailyRefresh();
        List<SignInShowData> showDataList = new List<SignInShowData>();
        Dictionary<int, SignInPro>.ValueCollection values = Singleton<UserDataManager>.Instance.downLoadDataManager.mSignInProList.Values;
        foreach (SignInPro tValue in values)
        {
            SignInShowData signInShowData = new SignInShowData();
            signInShowData.mSignInPro = tValue;
            showDataList.Add(signInShowData);
        }
        return showDataList;
    }

    /* VIP 签到列表 */
    public List<VipSignInShowData> GetVipSignInShowDataList()
    {
        // Same refresh-then-copy pattern, over the VIP sign rows.
        Singleton<UserDataManager>.Instance.mDailyRefreshManager.DailyRefresh();
        List<VipSignInShowData> showDataList = new List<VipSignInShowData>();
        Dictionary<int, VipSignPro>.ValueCollection values = Singleton<UserDataManager>.Instance.downLoadDataManager.mVipSignProDic.Values;
        foreach (VipSignPro tValue in values)
        {
            VipSignInShowData signInShowData = new VipSignInShowData();
            signInShowData.mVipSignInPro = tValue;
            showDataList.Add(signInShowData);
        }
        return showDataList;
    }

    /* 签到状态 */
    public SignInStatusEnum GetSignInStatusEnum()
    {
        int signInId = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SIGN_IN_ID);
        // The indexer needs a table row keyed by the current sign-in id.
        SignInPro signInPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mSignInProList[signInId];
        if (signInPro.tId < signInId)
        {
            return SignInStatusEnum.SIGN_IN_STATUS_HAS_GET;
        }
        if (signInPro.tId > signInId)
        {
            return SignInStatusEnum.SIGN_IN_STATUS_CAN_NOT_GET;
        }

        // Only when the row's tId equals the id does the claim flag decide between claimed and
        // claimable.
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_GET_SIGN_IN_REWARD) == 1)
        {
            return SignInStatusEnum.SIGN_IN_STATUS_HAS_GET;
        }
        return SignInStatusEnum.SIGN_IN_STATUS_NOW;
    }

    /* 是否待领取,屏显标识 */
    public int GetWaitOpenNum()
    {
        // Returns 1 as a badge count when today's reward can be claimed.
        if (GetSignInStatusEnum() == SignInStatusEnum.SIGN_IN_STATUS_NOW)
        {
            return 1;
        }
        return 0;
    }

    /* 是否待领取,屏显标识 */
    public int GetVipWaitOpenNum()
    {
        // Users without a VIP level never show a pending VIP reward, whatever status is stored.
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV) <= 0)
        {
            return 0;
        }

        if (mVipSignStatusEnum == VipSignStatusEnum.VipSignStatusEnumWaitGetReward)
        {
            return 1;
        }

        return 0;
    }

    public void InitVipSignStatus(BinaryReader br)
    {
        // The raw int from the packet is cast straight to the enum.
        mVipSignStatusEnum = (VipSignStatusEnum) br.ReadInt32();
    }
}
