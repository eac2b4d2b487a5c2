/*
 * Lineup editor opened by `FairArenaEnterManager.LineUpSetting`. The hero tab pages through
 * eligible heroes; clicking one puts it into the selected `fightHero` slot and sends a troop
 * up/down packet. The skill tab, reached through the public `InitHeroSkill`, pages through skill
 * offers for one seat. Page numbers change only through the `NowPage` and `NowSkillPage` setters,
 * which check the range and redraw. Grid items are pooled in `heroTmpList` and `fairSkillList` and
 * reused on each redraw. `Back` closes the panel and refreshes the lobby panel it hid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


public class FairArenaLineUpPanel : MonoBehaviour
{
    public UIGrid heroGrid;

    public GameObject lastPage;
    public GameObject nextpage;
    public GameObject lastSkillPage;
    public GameObject nextSkillPage;
    public GameObject backBtn;

    public GameObject heroPrefab;

    public UIToggle heroHome;
    public UIToggle heroSkill;

    public UILabel PageNum;
    public UILabel PageSkillNum;

    /// <summary>
    /// Set in `Awake` and cleared in `OnDestroy`, pointing at the open lineup panel.
    /// </summary>
    public static FairArenaLineUpPanel Instance;

    /// <summary>
    /// The hero items shown on the current page, rebuilt by every `InitHeroHome`. `heroTmpList` is
    /// the pool of all created items, hidden ones included.
    /// </summary>
    public List<ConquerHero> heroList = new List<ConquerHero>();
    private List<ConquerHero> heroTmpList = new List<ConquerHero>();
    /// <summary>
    /// Troop slots, indexed by `tId` - 1 in `Init`. The lobby panel locks the first
    /// `tMatchNeedHero` of them outside the free status.
    /// </summary>
    public List<SelectFightHero> fightHero = new List<SelectFightHero>();
    private List<FairArenaSkill> fairSkillList = new List<FairArenaSkill>();

    public UIGrid skillGrid;
    public GameObject skillPrefab;
    public GameObject skillInstruction;
    public GameObject skill;

    private HeroPro mHero;
    /// <summary>
    /// Passed unchanged to each `FairArenaSkill.Init`.
    /// </summary>
    private int skillSeatId;

    /// <summary>
    /// Page size shared by both grids. For example, 33 heroes give 3 pages of 16, 16 and 1.
    /// </summary>
    private int OnePageNum = 16;

    /// <summary>
    /// The troop seat whose skills are listed, and whose excluded heroes `AllHero` removes. It
    /// starts at 1 and is changed by the public `InitHeroSkill`.
    /// </summary>
    public int heroSeatId = 1;

    public UILabel countDownLab;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// 页码
    /// </summary>
    private int nowPage;
    private int nowSkillPage;

    // Use this for initialization
    void Start()
    {
        // The skill tab cannot be clicked. It is reached only through InitHeroSkill(seatId, skill,
        // skillSeatId).
        heroSkill.gameObject.GetComponent<BoxCollider>().enabled = false;
        //上、下按钮
        UIEventListener.Get(lastPage).onClick += MinPage;
        UIEventListener.Get(nextpage).onClick += AddPage;
        UIEventListener.Get(lastSkillPage).onClick += SkillPage;
        UIEventListener.Get(nextSkillPage).onClick += SkillPage;
        //Begin+onclick事件，关闭当前页 返回初始页
        UIEventListener.Get(backBtn).onClick += Back;
        UIEventListener.Get(heroHome.gameObject).onClick += ShowHeroHome;

        // Acts only at index 0, so the first slot is clicked once. With an empty `fightHero` list
        // nothing is selected.
        for (int i = 0; i < fightHero.Count; i++)
        {
            if (i == 0)
            {
                fightHero[0].BtnOnClick(fightHero[0].gameObject);//初始化选中第一个英雄头框
            }
        }

        // `StartCoroutine` runs `InitWait` up to its yield at once, so both page setters run
        // before `Init`. The hero grid is drawn again one frame later.
        StartCoroutine("InitWait");
        Init();

        FairArenaViewStatusEnum mStatusEnum = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaViewStatusEnum;
        if (mStatusEnum == FairArenaViewStatusEnum.FairArenaViewStatusEnumWaitStartBattleNotClick)
        {
            countDownLab.gameObject.SetActive(true);
            StopCoroutine("CdCountDown");
            StartCoroutine("CdCountDown");
        }
    }

    /// <summary>
    /// Redraws only when the click leaves the hero tab on.
    /// </summary>
    private void ShowHeroHome(GameObject go)
    {
        if (heroHome.value)
        {
            InitHeroHome();
        }
    }


    /// <summary>
    /// Closes this panel and reactivates the lobby panel that `LineUpSetting` hid. That panel
    /// missed packets while it was inactive, so its troop, opponent and status are redrawn.
    /// </summary>
    private void Back(GameObject go)
    {
        PopViewManager.ClosePopPanel(gameObject);
        FairArenaEnterManager.instance.gameObject.SetActive(true);
        FairArenaEnterManager.instance.Init();
        FairArenaEnterManager.instance.InitEnemy();
        FairArenaEnterManager.instance.InitStatus();
    }

    /// <summary>
    /// Goes through the `NowPage` setter, which rejects pages outside range with a tip and redraws
    /// on success.
    /// </summary>
    void AddPage(GameObject go)
    {
        NowPage++;
    }

    void MinPage(GameObject go)
    {
        NowPage--;
    }

    /// <summary>
    /// One handler serves both skill page buttons and tells them apart by the clicked object.
    /// </summary>
    void SkillPage(GameObject go)
    {
        if (go == lastSkillPage)
        {
            --NowSkillPage;
        }
        if (go == nextSkillPage)
        {
            ++NowSkillPage;
        }
    }

    IEnumerator InitWait()
    {
        NowPage = 0;
        NowSkillPage = 0;
        yield return null;
        InitHeroHome();
    }

    /// <summary>
    /// Clears every slot, then fills slot `tId` - 1 for each troop seat with the `tHeroColor`
    /// variant and that seat's skills.
    /// </summary>
    private void Init()
    {

        foreach (SelectFightHero item in fightHero)
        {
            item.Init(null);
        }
        foreach (FairArenaTroopSeat item in Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaTroopSeatList)
        {
            HeroColorTypeEnum color = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaProData.tHeroColor;
            HeroPro info = item.mHeroNamePro.mHeroProList.Find(o => o.tColorType == color);
            fightHero[item.tId - 1].Init(info);
            fightHero[item.tId - 1].InitSkill(item);
        }

    }

    /// <summary>
    /// Callback given to each hero item. Every slot whose frame sprite name is non-empty takes the
    /// hero, then the locks and the grid are redrawn and the slot's seat is sent with the hero's
    /// id. Each such slot sends its own packet.
    /// </summary>
    private void SelectedHero(HeroPro hero)
    {
        mHero = hero;

        foreach (SelectFightHero item in fightHero)
        {
            if (item.kuang.spriteName != string.Empty)
            {
                item.Init(hero);
                //更新英雄锁 
                LockHero();
                InitHeroHome();
                //发送上阵消息
                Singleton<SendPacket>.Instance.FAIL_ARENA_TROOP_UP_DOWN(item.heroSeatId, hero.mHeroNamePro.tId);
            }
        }
    }


    //已上阵英雄锁
    private void LockHero()
    {
        foreach (SelectFightHero item in fightHero)
        {
            foreach (ConquerHero i in heroList)
            {
                if (item.heroHead.spriteName == i.HeroHeadPic.spriteName)
                {
                    i.lockSpr.gameObject.SetActive(true);
                    i.gameObject.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// 底部栏所有英雄
    /// </summary>
    private List<IllustrationsData> AllHero
    {
        get
        {
            FairArenaTroopSeat mFairArenaTroopSeat = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaTroopSeatList.Find(o => o.tId == heroSeatId);
            List<IllustrationsData> heroIllustrationsList = new List<IllustrationsData>(Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mIllustrationsDataDic.Values);
            //英雄未解锁或无法上阵竞技场的移除
            foreach (KeyValuePair<int, IllustrationsData> kv in Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mIllustrationsDataDic)
            {
                if (kv.Value.tIsOpen == 0 || kv.Value.mHeroNamePro.tIsUseInFairArena == 0)
                {
                    heroIllustrationsList.Remove(kv.Value);
                }
            }
            Dictionary<int, IllustrationsData> dic = new Dictionary<int, IllustrationsData>();
            if (mFairArenaTroopSeat != null)
            {
                foreach (FairSkill item in mFairArenaTroopSeat.mFairSkillList)
                {
                    if (item.mHeroNamePro == null)
                    {
                        continue;
                    }
                    foreach (int excludeId in item.mHeroNamePro.mFairArenaExcludeDic.Keys)
                    {
                        IllustrationsData ill = heroIllustrationsList.Find(o => o.mHeroNamePro.tId == excludeId);
                        heroIllustrationsList.Remove(ill);
                    }
                }
            }

            return heroIllustrationsList;
        }
    }

    /// <summary>
    /// Copies the data manager's offers for the given seat into a new list on each call.
    /// </summary>
    private List<FairArenaSkillOffer> AllSkill(int id)
    {
        List<FairArenaSkillOffer> mAllSkillList = new List<FairArenaSkillOffer>();
        foreach (FairArenaSkillOffer item in Singleton<UserDataManager>.Instance.mFairArenaDataManager.GetFairArenaSkillOfferList(id))
        {
            mAllSkillList.Add(item);
        }
        return mAllSkillList;
    }

    /// <summary>
    /// 所有英雄页数
    /// </summary> 
    private int AllPageNum
    {
        get
        {

            return Mathf.CeilToInt(AllHero.Count * 1.0f / OnePageNum);

        }
    }

    /// <summary>
    /// Same rounding over the offer count of `heroSeatId`.
    /// </summary>
    private int AllSkillPageNum()
    {
        return Mathf.CeilToInt(AllSkill(heroSeatId).Count * 1.0f / OnePageNum);
    }

    /// <summary>
    /// 当前页值
    /// </summary>
    private int NowSkillPage
    {
        get
        {
            return nowSkillPage;
        }
        set
        {
            if (heroHome.value)
            {
                return;
            }

            if (AllSkill(heroSeatId).Count == 0)
            {
                nowSkillPage = 0;
                PageSkillNum.text = string.Format(LabelDescManager.GetStr("SelectHeroManager_Page"), 0, 0);
                InitHeroSkill();
                return;
            }

            if (Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaTroopSeatList.Count == 0)
            {
                return;
            }

            if (value < 0)
            {
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("SelectHeroManager_HomePage"));
                return;
            }

            //当超出总页数时
            if (value >= AllSkillPageNum())
            {
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("SelectHeroManager_LastPage"));
                return;
            }

            nowSkillPage = value;

            PageSkillNum.text = string.Format(LabelDescManager.GetStr("SelectHeroManager_Page"), nowSkillPage + 1, AllSkillPageNum());
            InitHeroSkill();
        }
    }

    /// <summary>
    /// Ignored unless the hero tab is on. With no heroes, the label shows 0 of 0 while `nowPage`
    /// and the grid stay as they were. For example, 40 heroes make 3 pages: setting 2 shows page 3
    /// of 3, and setting 3 is rejected.
    /// </summary>
    private int NowPage
    {
        get
        {
            return nowPage;
        }
        set
        {
            int allPageNum = AllPageNum;

            if (!heroHome.value)
            {
                return;
            }

            if (AllHero.Count == 0)
            {
                PageNum.text = string.Format(LabelDescManager.GetStr("SelectHeroManager_Page"), 0, 0);
                return;
            }

            if (value < 0)
            {
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("SelectHeroManager_HomePage"));
                return;
            }

            //当超出总页数时
            if (value >= allPageNum)
            {
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("SelectHeroManager_LastPage"));
                return;
            }

            nowPage = value;

            PageNum.text = string.Format(LabelDescManager.GetStr("SelectHeroManager_Page"), nowPage + 1, allPageNum);
            InitHeroHome();
        }
    }

    /// <summary>
    /// 底部栏当页英雄
    /// </summary>
    /// <returns></returns>
    private List<IllustrationsData> ThisPageHero
    {
        get
        {
            List<IllustrationsData> allHero = AllHero;

            return allHero.GetRange(NowPage * OnePageNum <= allHero.Count ? NowPage * OnePageNum : allHero.Count,
                allHero.Count - (NowPage * OnePageNum) > OnePageNum ? OnePageNum : allHero.Count - (NowPage * OnePageNum));
        }
    }

    /// <summary>
    /// Same slice over the offers of `heroSeatId`. For example, 20 offers on page 1 give start 16
    /// and length 4.
    /// </summary>
    private List<FairArenaSkillOffer> ThisPageHeroSkill
    {
        get
        {
            List<FairArenaSkillOffer> allSkill = AllSkill(heroSeatId);
            return allSkill.GetRange(NowSkillPage * OnePageNum <= allSkill.Count ? NowSkillPage * OnePageNum : allSkill.Count,
                allSkill.Count - (NowSkillPage * OnePageNum) > OnePageNum ? OnePageNum : allSkill.Count - (NowSkillPage * OnePageNum));
        }
    }

    /// <summary>
    /// Reuses pooled items, creating a child scaled to 0.6 only when the pool is shorter than the
    /// page. Surplus items are hidden, and `repositionNow` makes the grid lay them out again.
    /// `LockHero` runs after each item's `Init`, so every shown item gets its lock state.
    /// </summary>
    public void InitHeroHome()
    {

        heroList.Clear();
        int i = 0;
        foreach (IllustrationsData item in ThisPageHero)
        {
            ConquerHero currHero = null;
            if (heroTmpList.Count <= i)
            {
                GameObject prefab = NGUITools.AddChild(heroGrid.gameObject, heroPrefab);
                prefab.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
                heroList.Add(prefab.GetComponent<ConquerHero>());
                currHero = prefab.GetComponent<ConquerHero>();
                heroTmpList.Add(currHero);
            }
            else
            {
                currHero = heroTmpList[i];
                currHero.gameObject.SetActive(true);
                heroList.Add(currHero);
            }
            i++;

            //载入当前英雄Hero信息
            currHero.Init(item, SelectedHero);
            LockHero();
        }

        for (; i < heroTmpList.Count; i++)
        {
            heroTmpList[i].gameObject.SetActive(false);
        }

        heroGrid.repositionNow = true;
    }

    /// <summary>
    /// Entry point to the skill tab, used from outside this panel. It stores the seat, skill object
    /// and skill seat, then dims the hero tab to 0.4 alpha.
    /// </summary>
    public void InitHeroSkill(int seatId, GameObject skill, int skillSeatId)
    {
        this.heroSeatId = seatId;
        this.skill = skill;
        this.skillSeatId = skillSeatId;

        // Switches to the skill tab. NowSkillPage = 0 redraws the skill grid (empty when the seat
        // has no offers) unless the troop list is empty.
        heroSkill.value = true;
        heroHome.gameObject.GetComponent<UIWidget>().alpha = 0.4f;
        heroSkill.gameObject.GetComponent<UIWidget>().alpha = 1f;
        NowSkillPage = 0;
    }

    /// <summary>
    /// Same pooling as the hero grid, without scaling. New and reused items are both activated
    /// before `Init`, and any leftover items are hidden.
    /// </summary>
    private void InitHeroSkill()
    {
        int i = 0;
        foreach (FairArenaSkillOffer item in ThisPageHeroSkill)
        {
            if (fairSkillList.Count <= i)
            {
                GameObject prefab = NGUITools.AddChild(skillGrid.gameObject, skillPrefab);
                fairSkillList.Add(prefab.GetComponent<FairArenaSkill>());
            }
            fairSkillList[i].gameObject.SetActive(true);
            fairSkillList[i].Init(item, heroSeatId, skillSeatId);
            i++;
        }

        for (int j = i; j < fairSkillList.Count; j++)
        {
            fairSkillList[j].gameObject.SetActive(false);
        }
        skillGrid.repositionNow = true;
    }

    /// <summary>
    /// Listens only while active, so skill changes and battle entry are handled only while this
    /// panel is shown.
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
    /// A skill change redraws the current skill page. Battle entry records the opponent in
    /// `GlobalModule` and loads "Fighting", as the lobby panel does.
    /// </summary>
    void OnReceive(Opcodes obj)
    {
        switch (obj)
        {
            case Opcodes.FAIL_ARENA_TROOP_SKILL_CHANGE:
                InitHeroSkill();
                break;
            case Opcodes.FAIR_ARENA_ENTER_BATTLE:
                {
                    GlobalModule.Instance.playerFightingWith = FightingWith.FairArena;
                    GlobalModule.Instance.fightingTargetUserNickName = Singleton<UserDataManager>.Instance.mFairArenaDataManager.tEnemyNickName;
                    GlobalModule.Instance.fightingTargetUserId = Singleton<UserDataManager>.Instance.mFairArenaDataManager.tEnemyUserId;
                    GlobalModule.Instance.LoadLevel("Fighting");
                    break;
                 }
            default:
                break;
        }
    }

    /// <summary>
    /// Started in `Start` only in the not-clicked wait status. It refreshes once per second until
    /// the object is destroyed or disabled.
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
    /// Same conversion as the lobby panel's countdown, written to `countDownLab`.
    /// </summary>
    string CountDownStr()
    {
        string str = string.Empty;
        int countDownSec = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mFairArenaDataManager.tStartBattleCountDown);
        str = TimeManager.GetTimeString(countDownSec, "mm:ss");

        countDownLab.text = str;

        return str;
    }
}
