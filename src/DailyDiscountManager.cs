/*
 * Shows the daily discounted item and handles buying it. Init fills the labels from the daily
 * discount data and restarts a once-per-second countdown to the next refresh. The buy button
 * checks VIP level, purchases left and gold, then shows a confirm dialog whose callback sends the
 * buy packet. A buy reply from the server, which arrives while the panel is enabled, shows a
 * success tip and runs Init again so the bought count updates.
 */
using UnityEngine;
using System.Collections;

public class DailyDiscountManager : MonoBehaviour {

	void Start () {
        UIEventListener.Get(buyBtn).onClick += EnsureBuyClick;
        Init();
	}
    void OnEnable() {
        // The subscription lives only between OnEnable and OnDisable, so a hidden panel ignores
        // buy replies.
        PacketManager.OnReceiveEvent += OnReceive;
    }
    void OnDisable() {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
    void OnReceive(Opcodes opCodes)
    {
        switch (opCodes)
        {
            case Opcodes.DAILY_GOODS_DISCOUNT_BUY:
                {
                    GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("DailyDiscount_ShowTip_BuySuccess"));
                    Init();
                }
                break;
        }

    }
    #region 按钮逻辑   购买当日热门商品
    private void EnsureBuyClick( GameObject sender)
    {
        DailyGoodsDiscountPro mDailyPro = Singleton<UserDataManager>.Instance.mDailyDiscountDataManager.GetDailyGoodsDiscountPro();
        //商品价格
        int price = mDailyPro.tNowCostGold;  
        //vip条件
        int vip = mDailyPro.tVipLimit; 
        // The player's level must be above the limit. With tVipLimit 3, VIP 3 is refused and VIP 4
        // passes.
        if (Singleton<UserDataManager>.Instance.mVipDataManager.GetVipLv() <= vip)
        {
            string showLab = LabelDescManager.GetStr("DailyDiscount_ShowTip_VipNotConform");
            GlobalModule.Instance.ShowTextTips(showLab);
            return;
        }
        // With a daily cap of 2, a count of 2 refuses the purchase.
        if (Singleton<UserDataManager>.Instance.mDailyDiscountDataManager.tDailyGoodsDiscountCount >= mDailyPro.tDailyCanBuyNum)
        {
            string showLab = LabelDescManager.GetStr("DailyDiscount_ShowTip_BuyTimesNotEnough");
            GlobalModule.Instance.ShowTextTips(showLab);
            return;
        }
        // If gold is short, this method shows nothing itself and no dialog opens.
        if (GlobalModule.Instance.IsGoldEnough(price))
        {
            string showLab = string.Format(LabelDescManager.GetStr("DailyDiscount_ShowTip_EnsureBuy"), price, mDailyPro.mRewardGoodPro.mRewardNum, mDailyPro.mRewardGoodPro.mCard.GetName());
            GlobalModule.Instance.ShowTips(showLab, EnsureBuy);
            // The click tracking packet is sent when the dialog opens, before the player confirms.
            Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumDailyGoodsDiscount, 1);
        }
    }
    void EnsureBuy()
    {
        Singleton<SendPacket>.Instance.DAILY_GOODS_DISCOUNT_BUY();
    }
    #endregion
    public UILabel vipLimitLab;
    public UILabel countDownLab;
    public UILabel nowPriceLab;
    public UILabel everPriceLab;
    public UILabel goodNumlab;
    public UILabel buyNumlab;
    public UILabel discountNamelab;
    public GameObject buyBtn;
    public UITexture heroTex;
    public RewardItem item;

    public void Init()
    {
        DailyGoodsDiscountPro mDailyPro = Singleton<UserDataManager>.Instance.mDailyDiscountDataManager.GetDailyGoodsDiscountPro();
        nowPriceLab.text = mDailyPro.tNowCostGold.ToString();
        everPriceLab.text = mDailyPro.tSrcCostGold.ToString();
        buyNumlab.text = Singleton<UserDataManager>.Instance.mDailyDiscountDataManager.tDailyGoodsDiscountCount + "/" + mDailyPro.tDailyCanBuyNum.ToString();
        item.Init(mDailyPro.mRewardGoodPro);
        discountNamelab.text = mDailyPro.mRewardGoodPro.mCard.GetName();
        goodNumlab.text = mDailyPro.mRewardGoodPro.mRewardNum.ToString();
        string vip = mDailyPro.tVipLimit.ToString();
        vipLimitLab.text = string.Format(LabelDescManager.GetStr("DailyDiscount_VipLimit"),vip);
        heroTex.mainTexture = Resources.Load("HeroTex/" + mDailyPro.tShowImg, typeof(Texture)) as Texture;
        // Stopping by name before starting keeps a single countdown running when Init runs again
        // after a purchase. The string form is needed because StopCoroutine(string) only stops
        // coroutines started by name.
        StopCoroutine("TimeCountDown");
        StartCoroutine("TimeCountDown");
    }
	void Update () {
	}
    /// <summary>
    /// 倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator TimeCountDown()
    {
        // The countdown targets two seconds after the stored refresh time.
        int refreshTime = Singleton<UserDataManager>.Instance.mDailyRefreshManager.tDailyTimeRefresh + 2;
        int remainTime = TimeManager.GetFitureSyn(refreshTime);
        string timeString = TimeManager.GetTimeString(remainTime, LabelDescManager.GetStr("DailyDiscountManager_TimeCountDownTips"));
        // The English language setting uses a different template with an HH:mm:ss time.
        if (GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur == LanguageEnum.LanguageEnumEnglishSanguo)
        {
            timeString = string.Format(LabelDescManager.GetStr("DailyDiscountManager_TimeCountDownTips_New"), TimeManager.GetTimeString(remainTime, "HH:mm:ss"));
        }
        countDownLab.text = timeString;
        // At zero or below no new run starts, so the label keeps its last text. Otherwise each run
        // waits one second and restarts itself by name in place of a loop.
        if (remainTime > 0)
        {
            yield return new WaitForSeconds(1f);
            StopCoroutine("TimeCountDown");
            StartCoroutine("TimeCountDown");
        }
    }
}
