/*
 * Drives the tournament lobby panel. On Start it wires the button clicks, then does one of two
 * things: if the player is returning from a fight it goes straight to the entry panel, otherwise
 * it fills its labels from the shared tournament data. The static Instance lets the rank and shop
 * panels re-show mainConquer when they close, since opening either of them hides it.
 * FairArenaProType reads the current tournament format, swaps the daily and timed limit groups,
 * and feeds the entry check in EnterFight. While enabled, the panel listens for packet events so
 * that a battle report change lights tipsSpr, which ReportShow clears again.
 */
using UnityEngine;

/// <summary>
/// 锦标赛管理器
/// </summary>
public class FairArenaManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so other panels can only use it while this panel
    /// exists.
    /// </summary>
    public static FairArenaManager Instance = null;
    /// <summary>
    /// 指定时间floor
    /// </summary>
    public UILabel rankLimtlab;
    /// <summary>
    /// 当前名次 
    /// </summary>
    public UILabel nowRank;
    /// <summary>
    /// 进入等级 
    /// </summary>
    public UILabel enterLv;
    /// <summary>
    /// 每日限制
    /// </summary>
    public GameObject dailyLimit;
    /// <summary>
    /// 指定时间显示
    /// </summary>
    public GameObject sundaylimit;
    /// <summary>
    /// 进入竞技场
    /// </summary>
    public GameObject enterFight;
    /// <summary>
    /// 主界面
    /// </summary>
    public GameObject mainConquer;
    /// <summary>
    /// 关闭帮助界面
    /// </summary>
    public GameObject closeHelp;
    /// <summary>
    /// 帮助背景
    /// </summary>
    public GameObject help;
    /// <summary>
    /// 锦标赛说明label
    /// </summary>
    public UILabel instructions;
    /// <summary>
    /// 关闭
    /// </summary>
    public GameObject closeBtn;
    /// <summary>
    /// 背景
    /// </summary>
    public GameObject backGround;

    /// <summary>
    /// Toggle for the help view. CloseHelp unchecks it, which is how both closeHelp and backGround
    /// dismiss help.
    /// </summary>
    public UIToggle instructionsBtn;
    /// <summary>
    /// 锦标赛排名
    /// </summary>
    public GameObject rankBtn;
    /// <summary>
    /// 锦标赛商店按钮
    /// </summary>
    public GameObject shopBtn;
    /// <summary>
    /// 奖励提示图标
    /// </summary>
    public GameObject rewardSpr;
    /// <summary>
    /// 战斗回放
    /// </summary>
    public GameObject reportBtn;
    /// <summary>
    /// 战斗回放提示图标
    /// </summary>
    public GameObject tipsSpr;
    /// <summary>
    /// 竞技场类型
    /// </summary>
    FairArenaProTypeEnum arenaType;
    /// <summary>
    /// 判断是否是从战斗界面出来
    /// </summary>
    public static bool IsFromFight = false;
    void Awake()
    {
        Instance = this;
    }
    void OnDestroy()
    {
        Instance = null;
    }
	// Use this for initialization
	void Start () {

        // Start runs once per component, so each button gets a single subscription here.
        UIEventListener.Get(enterFight).onClick += EnterFight;
        UIEventListener.Get(closeHelp).onClick += CloseHelp;
        UIEventListener.Get(backGround).onClick += CloseHelp;
        UIEventListener.Get(closeBtn).onClick += ClosePop;
        UIEventListener.Get(rankBtn).onClick += RankShow;
        UIEventListener.Get(shopBtn).onClick += FairArenaShop;
        UIEventListener.Get(reportBtn).onClick += ReportShow;
        Init();

	}

    void ReportShow(GameObject go)
    {
        // The report panel is created as a child of this panel, so mainConquer stays visible,
        // unlike with the rank and shop panels.
        PopViewManager.CreateChildPopPanel(PopViewEnum.Lobby_FairArenaReportPanel, this.transform);
        Singleton<SendPacket>.Instance.FAIR_ARENA_OPEN_BATTLE_REPORT();
        // Clears the hint that OnReceive raises when report data changes.
        tipsSpr.SetActive(false);
    }
    /// <summary>
    /// 商店
    /// </summary>
    /// <param name="go"></param>
    void FairArenaShop(GameObject go)
    {
        PopViewManager.CreatePopPanel(PopViewEnum.Lobby_FairArenaStorePanel);
        // FairArenaStoreManager.Close undoes this by re-enabling mainConquer through Instance.
        mainConquer.SetActive(false);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="go"></param>
    void ClosePop(GameObject go)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }
    /// <summary>
    /// 关闭帮助界面
    /// </summary>
    /// <param name="go"></param>
    void CloseHelp(GameObject go)
    {
        instructionsBtn.value = false;
    }

    /// <summary>
    /// 排名面板
    /// </summary>
    /// <param name="go"></param>
    void RankShow(GameObject go)
    {
        PopViewManager.CreatePopPanel(PopViewEnum.Lobby_FairArenaRankPanel);
        // The reward hint is cleared once the rank panel opens. Init sets it again from
        // IsCanGetReward the next time this panel starts.
        rewardSpr.SetActive(false);
        mainConquer.SetActive(false);
    }

    /// <summary>
    /// 进入战斗按钮
    /// </summary>
    /// <param name="go"></param>
    void EnterFight(GameObject go)
    {
        ///进入战斗前判断
        ///是否满足进入条件
        #region 每日赛
        if (FairArenaProType() == (int)FairArenaProTypeEnum.FairArenaProTypeEnumDaily)
        {
            // Daily format: the player's level must be at least tEnterLv. For example, a tEnterLv
            // of 30 lets a level-30 player in and blocks level 29. On success the lobby closes
            // before the entry panel opens.
            if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) >= Singleton<UserDataManager>.Instance.mFairArenaDataManager.mDailTypeNeedShow.tEnterLv)
            {
                this.ClosePop(null);
                PopViewManager.CreatePopPanel(PopViewEnum.Lobby_FairArenaEnterPanel);
            }
            else
            {
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("FairArena_NoCondition"));
            }
        }
        #endregion

        #region 指定时间赛
        // Each check calls FairArenaProType again, which re-reads the format and re-toggles the
        // limit groups. The timed format relies only on mIsCanEnterBattle and has no level check.
        // A format matching neither value makes the click do nothing.
        if (FairArenaProType() == (int)FairArenaProTypeEnum.FairArenaProTypeEnumWeekday)
        {
            bool enterBattle = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mIsCanEnterBattle;
            if (enterBattle)
            {
                this.ClosePop(null);
                PopViewManager.CreatePopPanel(PopViewEnum.Lobby_FairArenaEnterPanel);
            }
            else
            {
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("FairArena_NoCondition"));
            }
        }
        #endregion
      

        
    }
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 文字赋值
    /// </summary>
    void Init()
    {
        // IsFromFight is set outside this class. When it is true, the lobby closes itself at once
        // and opens the entry panel, leaving its labels unfilled. The flag is reset so the next
        // opening shows the lobby normally.
        if(IsFromFight)
        {
            ClosePop(null);
            PopViewManager.CreatePopPanel(PopViewEnum.Lobby_FairArenaEnterPanel);
            IsFromFight = false;
            return;
        }
        // Called for its side effect of showing the limit group for the current format; the return
        // value is discarded.
        FairArenaProType();
        // Shows the rank window as min-max; for example, 5 and 20 give 5-20.
        rankLimtlab.text = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mSundayTypeNeedShow.tRandomRankMin.ToString() + "-" + Singleton<UserDataManager>.Instance.mFairArenaDataManager.mSundayTypeNeedShow.tRandomRankMax.ToString();
        // [00FF00] is an NGUI colour tag that tints the inserted rank green.
        nowRank.text = string.Format(LabelDescManager.GetStr("ArenaRanker_currentRanker"), "[00FF00]" + Singleton<UserDataManager>.Instance.mFairArenaDataManager.mSundayTypeNeedShow.tSelfRank);
        enterLv.text = string.Format(LabelDescManager.GetStr("FairArena_EnterLvLimit"), Singleton<UserDataManager>.Instance.mFairArenaDataManager.mDailTypeNeedShow.tEnterLv);


        if(Singleton<UserDataManager>.Instance.mFairArenaDataManager.IsCanGetReward())
        {
            rewardSpr.SetActive(true);
        }
        else
        {
            rewardSpr.SetActive(false);
        }

    }

    /// <summary>
    /// 竞技场形式
    /// </summary>
    int FairArenaProType()
    {
        // The value is cached in arenaType. The switch handles only Daily and Weekday; any other
        // value leaves both groups as they were but is still returned as its int.
        arenaType = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaProTypeEnum;
        switch (arenaType)
        {
            case FairArenaProTypeEnum.FairArenaProTypeEnumDaily://1每日赛制
                dailyLimit.SetActive(true);
                sundaylimit.SetActive(false);
                break;
            case FairArenaProTypeEnum.FairArenaProTypeEnumWeekday://2周赛制
                dailyLimit.SetActive(false);
                sundaylimit.SetActive(true);
                break;
        }
        return (int)arenaType;

    }


    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled panel gets no packet callbacks.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes obj)
    {
        switch(obj)
        {
            // A change to either the shared or the personal report list raises the same hint.
            case Opcodes.FAIR_ARENA_ALL_BATTLE_REPORT_CHANGE:
                tipsSpr.SetActive(true);
                break;
            case Opcodes.FAIR_ARENA_PERSON_BATTLE_REPORT_CHANGE:
                tipsSpr.SetActive(true);
                break;
        }
    }
}
