/*
 * Drives the fair arena lobby panel. It shows the player's troop in nine `position` slots and the
 * opponent's troop in `ePosition`. The match, auto-play, buy-life, report and fight buttons each
 * send a packet, and the panel redraws when `PacketManager` raises the matching opcodes. `Start`
 * wires the clicks, then runs `InitStatus`, `Init` and `InitEnemy`. `OnReceive` reruns these as
 * replies arrive. `InitStatus` copies the view status into `mStatusEnum`, and `Start` and
 * `LineUpSetting` read that copy later. The static `instance` lets `FairArenaLineUpPanel.Back`
 * show this panel again and refresh it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class FairArenaEnterManager : MonoBehaviour
{

    /// <summary>
    /// The player's slots. `Init` gives each slot `seatId` index + 1, and every `tSeatId` is used
    /// as a 1-based index here, so seat 1 maps to element 0.
    /// </summary>
    public FairAernaHeroPosition[] position = new FairAernaHeroPosition[9];
    /// <summary>
    /// The opponent's slots, filled by `InitEnemy` at index `tSeatId` - 1.
    /// </summary>
    public FairAernaHeroPosition[] ePosition = new FairAernaHeroPosition[9];

    public UILabel userName;
    public UILabel enemyName;

    public GameObject LineUpSetBun;
    public GameObject eLineUpSetBun;
    public GameObject closeBtn;
    public GameObject exitBtn;

    public UIToggle Trusteeship;
    public GameObject mask;

    public GameObject fightBtn;
    public UILabel fightLab;

    public GameObject cloud;
    public GameObject MatchEffect;
    public UISprite searchSpr;
    public UILabel searchLab;

    public UILabel countDown;

    /// <summary>
    /// Set in `Awake` and cleared in `OnDestroy`. The lineup panel uses it to reactivate and
    /// refresh this panel after `LineUpSetting` has hidden it.
    /// </summary>
    public static FairArenaEnterManager instance;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// A snapshot of the data manager's view status taken by `InitStatus`. It is only as fresh as
    /// the last `InitStatus` call.
    /// </summary>
    private FairArenaViewStatusEnum mStatusEnum;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(LineUpSetBun).onClick += LineUpSetting;
        UIEventListener.Get(eLineUpSetBun).onClick += ELineUpSetting;
        UIEventListener.Get(fightBtn).onClick += StartFight;
        UIEventListener.Get(closeBtn).onClick += ClosePop;
        UIEventListener.Get(exitBtn).onClick += ExitMatch;
        UIEventListener.Get(Trusteeship.gameObject).onClick += TrusteeshipSet;
        UIEventListener.Get(AddLifeBtn).onClick += AddLife;
        UIEventListener.Get(reportBtn).onClick += ReportShow;

        // Stays hidden until `InitEnemy` finds an opponent troop and swaps it in for the match
        // button.
        fightBtn.SetActive(false);
        // `InitStatus` must run before the auto-play block below, because that block reads
        // `mStatusEnum`.
        InitStatus();
        Init();
        InitEnemy();
        // Restores the saved auto-play flag. The mask and the match button follow it as in
        // IsTrusteeships, but no packet is sent here. With it off, the mask stays as the status
        // set it.
        Trusteeship.value = Singleton<UserDataManager>.Instance.mFairArenaDataManager.tIsTruct;
        if (Trusteeship.value)
        {
            mask.SetActive(true);
            eLineUpSetBun.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            mask.SetActive(mStatusEnum == FairArenaViewStatusEnum.FairArenaViewStatusEnumWaitMatch || mStatusEnum == FairArenaViewStatusEnum.FairArenaViewStatusEnumWaitStartBattleHasClick);
            eLineUpSetBun.GetComponent<UIButton>().isEnabled = true;
        }
    }

    public GameObject maskPanel;
    /// <summary>
    /// Opens the report panel as a child of this panel and asks the server for report data. It also
    /// hides the new-report badge, which `OnReceive` shows again on either report-change opcode.
    /// </summary>
    private void ReportShow(GameObject go)
    {
        PopViewManager.CreateChildPopPanel(PopViewEnum.Lobby_FairArenaReportPanel, transform);
        //发送 开启通用面板
        Singleton<SendPacket>.Instance.FAIR_ARENA_OPEN_BATTLE_REPORT();

        tipsSpr.SetActive(false);
    }

    /// <summary>
    /// A cost of 0 is taken as the purchase limit: a tip is shown and nothing is sent. Otherwise
    /// the confirm dialog opens only when `IsGoldEnough` is true. Confirming calls `EnsureBuy`, and
    /// the `FAIR_ARENA_BUY_LIFE` reply redraws status, troop and opponent.
    /// </summary>
    private void AddLife(GameObject go)
    {
        int cost = Singleton<UserDataManager>.Instance.mFairArenaDataManager.GetBuyLifeCostGold();
        if (cost == 0)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("FairArena_LiftLimt"));
            return;
        }

        string str = string.Format(LabelDescManager.GetStr("FairArena_EntrueCost"), cost);
        if (GlobalModule.Instance.IsGoldEnough(cost))
        {
            GlobalModule.Instance.ShowTips(str, EnsureBuy);
        }
    }

    void EnsureBuy()
    {
        Singleton<SendPacket>.Instance.FAIR_ARENA_BUY_LIFE();
    }

    /// <summary>
    /// Only sends the cancel request. The `FAIR_ARENA_MATCH_CANCEL` reply plays the cloud back
    /// through `CloudOpen`.
    /// </summary>
    private void ExitMatch(GameObject go)
    {
        Singleton<SendPacket>.Instance.FAIR_ARENA_MATCH_CANCEL();
    }

    /// <summary>
    /// Only sends the start request. The scene change happens when `FAIR_ARENA_ENTER_BATTLE`
    /// arrives.
    /// </summary>
    private void StartFight(GameObject go)
    {
        Singleton<SendPacket>.Instance.FAIR_ARENA_START_BATTLE();
    }

    /// <summary>
    /// Click handler of the match button. With an empty troop list it disables the auto-play
    /// toggle, shows a tip and sends nothing. Otherwise it re-enables the toggle and requests a
    /// match, and the `FAIR_ARENA_MATCH` reply opens the cloud and starts the countdown.
    /// </summary>
    void ELineUpSetting(GameObject go)
    {
        if (Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaTroopSeatList.Count == 0)
        {
            Trusteeship.enabled = false;
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("FairArena_PleaseSetHero"));
            return;
        }
        else
        {
            Trusteeship.enabled = true;
        }
        Singleton<SendPacket>.Instance.FAIR_ARENA_MATCH();
    }

    //上阵队伍小于需要人数不可按托管
    private bool IsCanTrust()
    {
        int trustCount = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaProData.tTrustNeedHero;
        if (Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaTroopSeatList.Count <= trustCount)
        {
            Trusteeship.enabled = false;
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Runs after the toggle has already flipped its value. If fewer heroes are seated than
    /// `tTrustNeedHero`, the value is forced back to false and a tip is shown. For example, with a
    /// need of 3, two seats are rejected and three pass. Otherwise the new value is applied through
    /// `IsTrusteeships`.
    /// </summary>
    void TrusteeshipSet(GameObject go)
    {
        int trustCount = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaProData.tTrustNeedHero;
        if (Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaTroopSeatList.Count < trustCount)
        {
            Trusteeship.value = false;
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("FairArena_PleaseSetHero"));
            return;
        }

        Debuger.LogError(Trusteeship.value);
        Trusteeship.enabled = true;
        IsTrusteeships(Trusteeship.value);
    }

    /// <summary>
    /// On, the mask covers the panel and the match button is disabled; off reverses both. Both
    /// branches make the same `FAIR_ARENA_TROOP_TRUST` call with no argument, so only the local
    /// widgets differ between them.
    /// </summary>
    void IsTrusteeships(bool IsGua)
    {
        if (IsGua)
        {
            mask.SetActive(true);
            eLineUpSetBun.GetComponent<UIButton>().isEnabled = false;

            //托管发送上阵队伍信息
            Singleton<SendPacket>.Instance.FAIR_ARENA_TROOP_TRUST();
        }
        else
        {
            mask.SetActive(false);
            eLineUpSetBun.GetComponent<UIButton>().isEnabled = true;

            Singleton<SendPacket>.Instance.FAIR_ARENA_TROOP_TRUST();
        }
    }

    /// <summary>
    /// Closes this panel and reopens the main fair arena panel in its place.
    /// </summary>
    void ClosePop(GameObject go)
    {
        PopViewManager.ClosePopPanel(gameObject);
        //开启大战斗场景的首页面板
        PopViewManager.CreatePopPanel(PopViewEnum.Lobby_FairArenaPanel);
    }

    /// <summary>
    /// Hides this panel rather than closing it, so `instance` stays valid for the lineup panel's
    /// `Back`. Outside the free status, the first `tMatchNeedHero` entries of the new panel's
    /// `fightHero` are locked with sprite, collider and `LockSkill`. For example, a need of 3 locks
    /// indexes 0 to 2, so `fightHero` must hold at least that many entries.
    /// </summary>
    void LineUpSetting(GameObject go)
    {
        gameObject.SetActive(false);
        GameObject temp = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_FairArenaLineUpPanel);

        if (mStatusEnum != FairArenaViewStatusEnum.FairArenaViewStatusEnumFree)
        {
            int matchHero = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaProData.tMatchNeedHero;
            for (int i = 0; i < matchHero; i++)
            {
                temp.GetComponent<FairArenaLineUpPanel>().fightHero[i].lockSpr.gameObject.SetActive(true);
                temp.GetComponent<FairArenaLineUpPanel>().fightHero[i].gameObject.GetComponent<BoxCollider>().enabled = false;

                temp.GetComponent<FairArenaLineUpPanel>().fightHero[i].LockSkill(mStatusEnum);
            }
        }
    }



    // Update is called once per frame
    void Update()
    {
    }

    public GameObject AddLifeBtn;
    public UILabel lifeNum;
    public GameObject reportBtn;
    public GameObject tipsSpr;

    /// <summary>
    /// Applies the current view status to the widgets. Each case changes only the widgets it lists,
    /// so any other widget keeps whatever an earlier status gave it. Both wait-for-battle cases
    /// lock the slots whose `heroId` lies from 1 to `tMatchNeedHero`. For example, with a need of
    /// 3, `heroId` 2 is locked, while 0 or 5 is left alone. An unlisted status changes nothing.
    /// </summary>
    public void InitStatus()
    {
        mStatusEnum = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaViewStatusEnum;
        int matchHero = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaProData.tMatchNeedHero;
        switch (mStatusEnum)
        {
            case FairArenaViewStatusEnum.FairArenaViewStatusEnumFree:
                mask.gameObject.SetActive(false);
                Trusteeship.gameObject.SetActive(true);
                countDown.gameObject.SetActive(false);
                maskPanel.SetActive(false);
                fightLab.text = LabelDescManager.GetStr("FairArena_StartFight");
                fightBtn.GetComponent<UIButton>().isEnabled = true;
                foreach (FairAernaHeroPosition item in position)
                {
                    item.lockSpr.gameObject.SetActive(false);
                    item.GetComponent<BoxCollider>().enabled = true;
                }
                break;
            case FairArenaViewStatusEnum.FairArenaViewStatusEnumWaitMatch:
                mask.gameObject.SetActive(true);
                Trusteeship.gameObject.SetActive(false);
                MatchEffect.gameObject.SetActive(true);
                // Plays the cloud forward, and the search widgets appear one second later.
                CloudClose();
                break;
            case FairArenaViewStatusEnum.FairArenaViewStatusEnumWaitStartBattleNotClick:
                mask.gameObject.SetActive(false);
                Trusteeship.gameObject.SetActive(false);
                // Stopping by name before starting keeps repeated status packets from stacking
                // several countdown loops.
                StopCoroutine("CdCountDown");
                StartCoroutine("CdCountDown");
                foreach (FairAernaHeroPosition item in position)
                {
                    if (item.heroId <= matchHero && item.heroId > 0)
                    {
                        item.lockSpr.gameObject.SetActive(true);
                        item.mubiaoSpr.gameObject.SetActive(false);
                        item.GetComponent<BoxCollider>().enabled = false;
                    }
                }
                break;
            case FairArenaViewStatusEnum.FairArenaViewStatusEnumWaitStartBattleHasClick:
                mask.gameObject.SetActive(true);
                Trusteeship.gameObject.SetActive(false);
                fightLab.text = LabelDescManager.GetStr("MultiPlayerHeroPlafab_SetButtonString_zb");
                fightBtn.GetComponent<UIButton>().isEnabled = false;
                foreach (FairAernaHeroPosition item in position)
                {
                    if (item.heroId > 0 && item.heroId <= matchHero)
                    {
                        item.lockSpr.gameObject.SetActive(true);
                        item.mubiaoSpr.gameObject.SetActive(false);
                        item.GetComponent<BoxCollider>().enabled = false;
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Redraws the player's side. Every slot is reset through `InitHero` and numbered, then each
    /// troop seat is drawn with the hero variant whose color is the arena's `tHeroColor`. The life
    /// label is a localized prefix followed by `tLife`, and it is set on both the empty path and
    /// the filled path.
    /// </summary>
    public void Init()
    {
        userName.text = Singleton<UserDataManager>.Instance.mUserAttr.tNickName;

        foreach (FairAernaHeroPosition item in position)
        {
            item.InitHero();
        }
        for (int i = 0; i < position.Length; i++)
        {
            position[i].seatId = i + 1;
        }

        // With no seats, the positions keep the state InitHero gave them.
        if (Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaTroopSeatList.Count == 0)
        {
            lifeNum.text = LabelDescManager.GetStr("Resources_PopView_Lobby@HeroPop_Right_HeroDetailList_Background_position_Label2") + Singleton<UserDataManager>.Instance.mFairArenaDataManager.tLife.ToString();
            return;
        }
        for (int i = 0; i < position.Length; i++)
        {
            position[i].UpdateHero(null, null);
        }

        foreach (FairArenaTroopSeat item in Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaTroopSeatList)
        {
            HeroColorTypeEnum color = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaProData.tHeroColor;
            // `List.Find` returns null when the hero has no variant of that color, and that null
            // goes to `UpdateHero` as the info.
            HeroPro info = item.mHeroNamePro.mHeroProList.Find(o => o.tColorType == color);
            position[item.tSeatId - 1].UpdateHero(info, item);
        }

        lifeNum.text = LabelDescManager.GetStr("Resources_PopView_Lobby@HeroPop_Right_HeroDetailList_Background_position_Label2") + Singleton<UserDataManager>.Instance.mFairArenaDataManager.tLife.ToString();
    }

    /// <summary>
    /// With no opponent troop the panel returns to its pre-match state. Otherwise the slots are
    /// reset and only the first `tMatchNeedHero` entries are drawn, counted in list order rather
    /// than by seat. For example, with a need of 3 and five entries, the first three are placed at
    /// their `tSeatId` - 1 slots and the last two are skipped.
    /// </summary>
    public void InitEnemy()
    {
        if (Singleton<UserDataManager>.Instance.mFairArenaDataManager.mEnemyFairArenaTroopSeatList.Count == 0)
        {
            foreach (FairAernaHeroPosition item in ePosition)
            {
                item.InitHero();
            }
            enemyName.text = string.Empty;
            // With no opponent, the match button is back in place of the fight button.
            fightBtn.SetActive(false);
            eLineUpSetBun.SetActive(true);
        }
        else
        {
            foreach (FairAernaHeroPosition item in ePosition)
            {
                item.InitHero();
            }
            fightBtn.SetActive(true);
            eLineUpSetBun.SetActive(false);
            enemyName.text = Singleton<UserDataManager>.Instance.mFairArenaDataManager.tEnemyNickName;
            int matchHero = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaProData.tMatchNeedHero;
            int i = 0;
            //大于matchHero不显示英雄
            foreach (FairArenaTroopSeat item in Singleton<UserDataManager>.Instance.mFairArenaDataManager.mEnemyFairArenaTroopSeatList)
            {
                if (i < matchHero)
                {
                    HeroColorTypeEnum color = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaProData.tHeroColor;
                    HeroPro info = item.mHeroNamePro.mHeroProList.Find(o => o.tColorType == color);
                    ePosition[item.tSeatId - 1].UpdateHero(info, item);
                }
                i++;
            }
        }
    }

    /// <summary>
    /// The listener is attached only while the panel is active. Opcodes that arrive while
    /// `LineUpSetting` has it hidden are missed, which is why the lineup panel's `Back` reruns all
    /// three redraws.
    /// </summary>
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// Maps server opcodes to redraws. `FAIR_ARENA_ENTER_BATTLE` records the opponent's name and id
    /// in `GlobalModule` and then loads the "Fighting" scene. The lineup panel handles that opcode
    /// the same way while it is open.
    /// </summary>
    void OnReceive(Opcodes obj)
    {
        switch (obj)
        {
            case Opcodes.FAIL_ARENA_TROOP_UP_DOWN:
                Init();
                break;
            case Opcodes.FAIR_ARENA_ENEMY_TROOP_INIT:
                InitEnemy();
                break;
            case Opcodes.FAIR_ARENA_STATUS_INIT:
                InitStatus();
                break;
            case Opcodes.FAIR_ARENA_ENTER_BATTLE:
                {
                    GlobalModule.Instance.playerFightingWith = FightingWith.FairArena;
                    GlobalModule.Instance.fightingTargetUserNickName = Singleton<UserDataManager>.Instance.mFairArenaDataManager.tEnemyNickName;
                    GlobalModule.Instance.fightingTargetUserId = Singleton<UserDataManager>.Instance.mFairArenaDataManager.tEnemyUserId;
                    GlobalModule.Instance.LoadLevel("Fighting");
                    break;
                }
            case Opcodes.FAIR_ARENA_MATCH://发送上阵方案成功后打开云彩匹配界面
                {
                    //云彩匹配界面
                    CloudOpen();
                    maskPanel.SetActive(true);
                    countDown.gameObject.SetActive(true);
                    // Restarted by name so only one countdown loop runs. It keeps running until it
                    // is stopped or the GameObject is deactivated.
                    StopCoroutine("CdCountDown");
                    StartCoroutine("CdCountDown");
                    break;
                }
            case Opcodes.FAIR_ARENA_NOT_MATCH_USER:
                {
                    //云彩匹配界面
                    CloudOpen();
                    break;
                }
            case Opcodes.FAIR_ARENA_MATCH_CANCEL:
                {
                    CloudOpen();
                    //关闭云彩匹配界面
                    break;
                }
            case Opcodes.FAIR_ARENA_BUY_LIFE:
                {
                    // After a purchase or a finished battle, status, troop and opponent are all
                    // redrawn, with status first so later reads see the new `mStatusEnum`.
                    InitStatus();
                    Init();
                    InitEnemy();
                    break;
                }
            case Opcodes.ARENA_BATTLE_OVER:
                {
                    InitStatus();
                    Init();
                    InitEnemy();
                    break;
                }
            case Opcodes.FAIR_ARENA_ALL_BATTLE_REPORT_CHANGE:
                {
                    tipsSpr.SetActive(true);
                    break;
                }
            case Opcodes.FAIR_ARENA_PERSON_BATTLE_REPORT_CHANGE:
                {
                    tipsSpr.SetActive(true);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Stops a pending `WaitFor`, so that its one-second delay cannot show the search widgets again
    /// after the cloud starts playing back. The tween then plays in reverse, and the search sprite,
    /// exit button and label are hidden at once.
    /// </summary>
    void CloudOpen()
    {
        StopCoroutine("WaitFor");
        UIPlayTween tween = cloud.GetComponent<UIPlayTween>();
        tween.playDirection = AnimationOrTween.Direction.Reverse;
        tween.Play(true);
        searchSpr.gameObject.SetActive(false);
        exitBtn.gameObject.SetActive(false);
        searchLab.gameObject.SetActive(false);
    }

    /// <summary>
    /// Restarts `WaitFor` and plays the cloud tween forward. The search sprite, exit button and
    /// label become visible once the one-second wait ends.
    /// </summary>
    void CloudClose()
    {
        StopCoroutine("WaitFor");
        StartCoroutine("WaitFor");
        UIPlayTween tween = cloud.GetComponent<UIPlayTween>();
        tween.playDirection = AnimationOrTween.Direction.Forward;
        tween.Play(true);
    }

    IEnumerator WaitFor()
    {
        yield return new WaitForSeconds(1);
        searchSpr.gameObject.SetActive(true);
        exitBtn.gameObject.SetActive(true);
        searchLab.gameObject.SetActive(true);
    }

    /// <summary>
    /// Refreshes the label immediately and then once per second, with no end condition. It ends
    /// only through `StopCoroutine` or deactivation of the GameObject.
    /// </summary>
    IEnumerator CdCountDown()
    {
        while (true)
        {
            CountDownStr();
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Turns `tStartBattleCountDown` into a second count with `TimeManager.GetFitureSyn` and
    /// formats it as "mm:ss". It writes the result to `countDown` and also returns it.
    /// </summary>
    public string CountDownStr()
    {
        string str = string.Empty;
        int countDownSec = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mFairArenaDataManager.tStartBattleCountDown);
        str = TimeManager.GetTimeString(countDownSec, "mm:ss");

        countDown.text = str;

        return str;
    }
}
