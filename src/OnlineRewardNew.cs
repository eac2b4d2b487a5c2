/*
 * Shows the next reward of whichever online reward schedule is open right now, with a countdown
 * until it can be claimed. Init picks the schedule, takes the reward at the player's current index
 * and restarts the ticking coroutine. A click while the countdown is at zero or below sends a
 * claim request and shows a tip, and the server's ONLINE_REWARD_GET_NEW reply runs Init again to
 * move on to the next reward. The packet handler is attached only while the object is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OnlineRewardNew : MonoBehaviour {
	
    public UISprite goodsSpr;
    public UILabel CDtimeLab;
    public UISprite lightSpr;

    private string rewardName;
    private string rewardNum;
     
    /// <summary>
    /// If no schedule is open, Init keeps the previous list, which is empty at first, so any index
    /// hides the object.
    /// </summary>
    private List<OnlineRewardNewInfo> mOnlineRewardNewInfo = new List<OnlineRewardNewInfo>();

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += GetOnlineReward;
        Init();
    }

    void Update()
    {

    }

    void GetOnlineReward(GameObject go)
    {
        // Clicks are ignored while any claim time remains.
        if (TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mOnlineRewardDataManager.nextCanGetRewardUT_New) > 0)
        { return; }
        Singleton<SendPacket>.Instance.ONLINE_REWARD_GET_NEW();
        // The tip is shown right after sending, before any reply, using the reward name and count
        // cached by Init.
        string changeText = string.Format(LabelDescManager.GetStr("OnlineRewad_GetDescribe"), rewardNum, rewardName);
        GlobalModule.Instance.ShowTextTips(changeText);
    }

    void Init()
    {
        List<OnlineRewardNewPro> OnlineRewardNewProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mOnlineRewardNewProList;
        int nowIndex = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_NEW_ONLINE_REWARD_INDEX);
        int nowTime = TimeManager.GetEpochSyn();
        //找到此刻开活动
        foreach (OnlineRewardNewPro tmp in OnlineRewardNewProList)
        {
            // Both time bounds are exclusive, and the first schedule that matches is used.
            if (nowTime > tmp.tOpenTime && nowTime < tmp.tCloseTime)
            {
                mOnlineRewardNewInfo = tmp.mOnlineRewardNewInfoList;
                break;
            }
        }
        // An index past the end means every reward in the schedule has been claimed, so the widget
        // hides itself.
        if (nowIndex >= mOnlineRewardNewInfo.Count)
        {
            gameObject.SetActive(false);
            return;
        }
        // Only the first good in the reward is shown, named and counted.
        string changeSprName = mOnlineRewardNewInfo[nowIndex].mReward.mRewardGoodProList[0].mCard.GetImg();
        rewardName = mOnlineRewardNewInfo[nowIndex].mReward.mRewardGoodProList[0].mCard.GetName();
        rewardNum = mOnlineRewardNewInfo[nowIndex].mReward.mRewardGoodProList[0].mRewardNum.ToString();
        KitBagAtlasManager.Instance.SetSprite(goodsSpr, changeSprName);
        CDtimeLab.text = string.Empty;
        // Stopping and starting by name makes a repeated Init replace the ticking loop instead of
        // adding a second one.
        StopCoroutine("CdCountDown");
        StartCoroutine("CdCountDown");
    }

    IEnumerator CdCountDown()
    {
        while (true)
        {
            CountDownStr();
            yield return new WaitForSeconds(1);
        }
    }

    string CountDownStr()
    {
        string timeContent = string.Empty;
        int timeCount = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mOnlineRewardDataManager.nextCanGetRewardUT_New);
        timeContent = TimeManager.GetTimeString(timeCount, "mm:ss");
        // Only an exact zero shows the claimable text and turns on the light sprite.
        CDtimeLab.text = timeCount == 0 ? LabelDescManager.GetStr("OnlineRewad_CanGet") : timeContent;
        lightSpr.gameObject.SetActive(timeCount == 0);

        return timeContent;
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        // Detaching here keeps a disabled widget from running Init when the claim reply arrives.
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes obj)
    {
        switch (obj)
        {
            case Opcodes.ONLINE_REWARD_GET_NEW:
                Init();
                break;
        }
    }

}
