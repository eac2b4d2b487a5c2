/*
 * Drives the monthly card panel. Init reads the card's price and added gold from config, and the
 * card's state, days left and claimable gold from the month card data, then relabels the one
 * action button as buy, claim or claimed. Clicks on that button or the add button either open the
 * parent's direct purchase view or ask for confirmation and then start a payment. A claim sends a
 * reward request instead. Server replies for card init and reward claim both re-run Init, and the
 * claim reply also opens the tips panel. The button click acts on the status cached by the last
 * Init.
 */
using UnityEngine;

/// <summary>
/// 月卡面板script
/// </summary>
public class MonthScript : MonoBehaviour {

    public UILabel descLab;
    public UITexture heroTexture;
    public UILabel pNumLab;
    public UILabel timeLabel;
    public GameObject addBtn;
    public GameObject buyBtn;
    public UILabel buyBtnLab;
    public GameObject tipsPanel;
    public GameObject tipsBtn;
    public GameObject shan;
    public GameObject myGoldObj;
    public GameObject sysGoldObj;
    public RechargeManager parent;
    public UILabel myGold;
    public UILabel sysGold;

    private MonthCardStatusEnum monthCardStatus;//0为购买，1可领奖，2，已领奖
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(tipsBtn).onClick = CloseTips;
        UIEventListener.Get(addBtn).onClick = GetAddBtn;
        UIEventListener.Get(buyBtn).onClick = GetBuy;
    }
    /// <summary>
    /// The listeners above are set once in Start. The packet handler is added and removed with the
    /// enabled state instead, so replies that arrive while the panel is inactive are not handled
    /// here.
    /// </summary>
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }
    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
    void OnReceive(Opcodes opcode)
    {
        switch (opcode)
        {
            case Opcodes.MONTH_CARD_INIT:
                Init();
                AudioManager.Instance.PlayAudio(1024);
                break;
            case Opcodes.MONTH_CARD_GET_REWARD:
                Init();
                tipsPanel.SetActive(true);
                AudioManager.Instance.PlayAudio(1024);
                break;

        }
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    public void Init()
    {
        string cost = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_PAY_MONTH_CARD_COST).ToString();
        string gold = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_MONTH_CARD_ADD_GOLD).ToString();
        descLab.text = string.Format(LabelDescManager.GetStr("MonthCardDataManager_GetMonthPriceStr_Monthcard"), cost, gold);
        pNumLab.text = "X" + Singleton<UserDataManager>.Instance.mMonthCardDataManager.GetCanGetGold().ToString();
        timeLabel.text = string.Format(LabelDescManager.GetStr("MonthScript_Validity"), Singleton<UserDataManager>.Instance.mMonthCardDataManager.GetRemainDay().ToString());
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumDirectBuyingMonthCard) == 1)//如果直接购买月卡则隐藏我的系统元宝
        {
            myGoldObj.SetActive(false);
            sysGoldObj.SetActive(false);
        }
        else
        {
            // Example: with gold 500 and a daily usable amount of 120, my-gold shows 120 and
            // system gold shows 500 − 120 = 380.
            myGold.text = LabelDescManager.GetStr("MonthScript_Init_myGold") + (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_DAILY_ATTR_CAN_USE)).ToString();
            sysGold.text = LabelDescManager.GetStr("MonthScript_Init_sysGold") + (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD) - Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_DAILY_ATTR_CAN_USE)).ToString();
        }
        // The button and the highlight are reset first, so each status below starts from the same
        // state. Only the claimable case turns the highlight on, and only the claimed case
        // disables the button.
        buyBtn.GetComponent<UIButton>().isEnabled = true;
        shan.SetActive(false);
        monthCardStatus = Singleton<UserDataManager>.Instance.mMonthCardDataManager.GetMonthCardStatusEnum();
        if (monthCardStatus == MonthCardStatusEnum.MonthCardStatusEnumHasNot)
        {
            buyBtnLab.text = LabelDescManager.GetStr("MonthScript_BuyMounthCard");
        }
        else if (monthCardStatus == MonthCardStatusEnum.MonthCardStatusEnumCanGetReward)
        {
            buyBtnLab.text = LabelDescManager.GetStr("MonthScript_GetReward");
            shan.SetActive(true);
        }
        else if (monthCardStatus == MonthCardStatusEnum.MonthCardStatusEnumHasGetReward)
        {
            buyBtn.GetComponent<UIButton>().isEnabled = false;
            buyBtnLab.text = LabelDescManager.GetStr("MonthScript_GetedReward");
        }
    }
    /// <summary>
    /// 按钮响应
    /// </summary>
    /// <param name="sender"></param>
    void GetBuy(GameObject sender)
    {
        // Uses the status cached by the last Init. In the claimed state nothing happens here,
        // which matches the disabled button.
        if (monthCardStatus == MonthCardStatusEnum.MonthCardStatusEnumHasNot)
        {
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumDirectBuyingMonthCard) == 1)//如果不需要扣月卡购买则弹出月卡界面
            {
                parent.ShowAddByMonth();
            }
            else
            {
                // The confirmation tip is given EnsureBuy as its callback, which hands the
                // purchase on to the payment data manager.
                GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("MonthScript_GetBuy_ShowTips"), EnsureBuy);
            }
        }
        else if (monthCardStatus == MonthCardStatusEnum.MonthCardStatusEnumCanGetReward)
        {
            Singleton<SendPacket>.Instance.MONTH_CARD_GET_REWARD();
        }
    }
    private void EnsureBuy()
    {
        Singleton<UserDataManager>.Instance.mPaymentDataManager.ClickMonthCardBtn();
    }
    /// <summary>
    /// Makes the same choice as the buy branch of GetBuy, but without checking the card status, so
    /// it runs whether or not a card is already held.
    /// </summary>
    void GetAddBtn(GameObject sender)
    {
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumDirectBuyingMonthCard) == 1)//如果直接购买月卡则弹出月卡界面
        {
            parent.ShowAddByMonth();
        }
        else
        {
            GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("MonthScript_GetBuy_ShowTips"), EnsureBuy);
        }
    }
    private void CloseTips(GameObject sender)
    {
        tipsPanel.SetActive(false);
    }
}
