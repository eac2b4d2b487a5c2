/*
 * Shows, once a second, the current time, the time until the next muscle point, the time until
 * muscle is full, the muscle cost per point, and purchases used against the VIP allowance.
 * Pressing plays the scale tween forward and starts the ticking; releasing plays it back and stops
 * every coroutine on this component. The title strings are format templates fetched once when the
 * component is constructed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MuscleInfo : MonoBehaviour
{
    public UILabel currentTimeLabel;
    public UILabel allResumeTimeLabel;
    public UILabel resumeTimeLabel;
    public UILabel resumeNeedTimeLabel;
    public UILabel buyNumLabel;

    /// <summary>
    /// These field initializers run when the component is constructed, so LabelDescManager must be
    /// able to return strings by then.
    /// </summary>
    private string allResumeTitle = LabelDescManager.GetStr("MuscleInfo_allResumeTitle");
    private string currentTimeTitle = LabelDescManager.GetStr("MuscleInfo_currentTimeTitle");
    private string buyNumTitle = LabelDescManager.GetStr("MuscleInfo_buyNumTitle");
    private string resumeOneNeedTime = LabelDescManager.GetStr("MuscleInfo_resumeOneNeedTime");
    private string resumeTime = LabelDescManager.GetStr("MuscleInfo_resumeTime");
    public TweenScale tweenScale;
    void Awake()
    {
        tweenScale = GetComponent<TweenScale>();
    }

    public void Init()
    {
        StartCoroutine(TimeCountDown());
    }

    IEnumerator TimeCountDown()
    {
        currentTimeLabel.text = string.Format(currentTimeTitle, TimeManager.GetTime(TimeManager.GetEpochSyn().ToString()).ToString("HH:mm:ss"));
        resumeTimeLabel.text = string.Format(resumeOneNeedTime, TimeManager.GetTimeString(TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.tMuscleCd), "HH:mm:ss"));
        // The cap grows with player level: level 10 with an initial cap of 20 gives 10 + 20 - 1 =
        // 29.
        int maxNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) + Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1;
        int oneNeedTime = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_CD);
        int vipLv = Singleton<UserDataManager>.Instance.mVipDataManager.GetVipLv();
        int buyNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE_BUY_NUM);
        // The VIP list is indexed directly by VIP level, so entry i must describe level i.
        int maxCanBuyNum = Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList[vipLv].tBuyMuscleNum;
        buyNumLabel.text = string.Format(buyNumTitle, buyNum, maxCanBuyNum);
        // Each missing point beyond the one in progress takes a full interval, plus what is left
        // of the current one; cap 29, 25 held, 360 s interval and 100 s left gives
        // (29-25-1)*360+100 = 1180 s.
        int totalCd = (maxNum - Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE) - 1) * oneNeedTime + TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.tMuscleCd);
        // At or above the cap the total is forced to zero, which the formula alone would make
        // negative.
        if (maxNum <= Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE))
        {
            totalCd = 0;
        }
        allResumeTimeLabel.text = string.Format(allResumeTitle, TimeManager.GetTimeString(totalCd, "HH:mm:ss"));
        string timeStr = TimeManager.GetTimeString(oneNeedTime, "mm");
        resumeNeedTimeLabel.text = string.Format(resumeTime, timeStr);
        yield return new WaitForSeconds(1);
        // The chain keeps redrawing every second until OnRelese stops all coroutines.
        StartCoroutine(TimeCountDown());
    }

    public void OnPress()
    {
        tweenScale.PlayForward();
        // Each press starts a new chain of ticks; release stops all of them at once.
        Init();
    }

    public void OnRelese()
    {
        tweenScale.PlayReverse();
        StopAllCoroutines();
    }
}
