using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The fair arena lobby in the daily format (entry level 25, the player is 30) with the reward marker lit (rank 3
    /// of band 1-3, today's fight window over) and the report marker lit by a pushed report change; enter, rank, shop,
    /// report and help work.
    /// </summary>
    public static GameObject FairArenaManager()
    {
        FairArenaSample();
        DownLoadDataManger tables = Singleton<UserDataManager>.Instance.downLoadDataManager;
        tables.mIntBaseProDic[IntBaseProEnum.IntBaseProEnumAllBattleReportShowNum] = 20;
        tables.mIntBaseProDic[IntBaseProEnum.IntBaseProEnumPersonBattleReportShowNum] = 10;
        tables.mNoticeFormatProList.Add(new NoticeFormatPro { tId = 1, tFillNum = 2, tStrForMat = "{0} beat {1}" });
        GameObject panel = Host.Build(typeof(global::FairArenaManager), "FairArenaPanel", null, false);
        WireFairLobby(panel);
        panel.SetActive(true);
        Host.Push(Opcodes.FAIR_ARENA_ALL_BATTLE_REPORT_CHANGE, 1, 1, 1, 0, 0, TimeManager.GetEpochSyn() - 60, 2, "Ann", "Bob", 0, 0);
        return panel;
    }

    /// <summary>
    /// The entry screen: three heroes seated (purple forms), 3 lives, two lives for sale (50 and 100 gold). The server
    /// answers the 1st match with a search (exitBtn cancels it), the 2nd with no opponent, the 3rd on with "Rival"
    /// and the start countdown; the fight is answered with the enter-battle packet and, after it, the result.
    /// </summary>
    public static GameObject FairArenaEnterManager()
    {
        FairArenaSample();
        GameObject panel = Host.Build(typeof(global::FairArenaEnterManager), "FairArenaEnterPanel", null, false);
        WireFairEnter(panel);
        panel.SetActive(true);

        int now = TimeManager.GetEpochSyn();
        byte[] match = Host.Packet(Opcodes.FAIR_ARENA_MATCH), free = FairStatus(FairArenaViewStatusEnum.FairArenaViewStatusEnumFree, 0);
        byte[] waitMatch = FairStatus(FairArenaViewStatusEnum.FairArenaViewStatusEnumWaitMatch, now + 30);
        GameServer.Answer((short)Opcodes.FAIR_ARENA_MATCH, match, waitMatch);
        GameServer.Answer((short)Opcodes.FAIR_ARENA_MATCH, match, waitMatch, Host.Packet(Opcodes.FAIR_ARENA_NOT_MATCH_USER), free);
        GameServer.Answer((short)Opcodes.FAIR_ARENA_MATCH, match, FairEnemy(2002, "Rival", 107, 108, 109, 112, 113),
            FairStatus(FairArenaViewStatusEnum.FairArenaViewStatusEnumWaitStartBattleNotClick, now + 60));
        GameServer.Answer((short)Opcodes.FAIR_ARENA_MATCH_CANCEL, Host.Packet(Opcodes.FAIR_ARENA_MATCH_CANCEL), free);
        GameServer.Answer((short)Opcodes.FAIR_ARENA_BUY_LIFE, Host.Packet(Opcodes.USER_ATTR_CHANGE, 1, AttrType.ATTR_GOLD, 950),
            Host.Packet(Opcodes.FAIR_ARENA_BUY_LIFE, 0, 4, 1, 0));
        GameServer.Answer((short)Opcodes.FAIR_ARENA_BUY_LIFE, Host.Packet(Opcodes.USER_ATTR_CHANGE, 1, AttrType.ATTR_GOLD, 850),
            Host.Packet(Opcodes.FAIR_ARENA_BUY_LIFE, 0, 5, 2, 0));
        GameServer.Answer((short)Opcodes.FAIR_ARENA_START_BATTLE, Host.Packet(Opcodes.FAIR_ARENA_ENTER_BATTLE), free, FairEnemy(0, ""),
            Host.Packet(Opcodes.FAIR_ARENA_USER_INIT, 0, 2, 0, 0),
            Host.Packet(Opcodes.ARENA_BATTLE_OVER, 1, 30, 2, TableType.TABLE_TYPE_ATTR, AttrType.ATTR_SILVER, 500, 0, TableType.TABLE_TYPE_NORMA_ITEM, 999, 1, 0));
        return panel;
    }

    /// <summary>
    /// The line-up panel as the entry screen opens it: seat 1 selected, heroes 101..118 on two pages (the seated ones
    /// locked); a skill slot lists the offers of its seat (hero 105's skill is used up), a hero card opens its
    /// details, whose put-on button seats it.
    /// </summary>
    public static GameObject FairArenaLineUpPanel()
    {
        GameObject enter = FairArenaEnterManager();
        Host.Frame();
        Host.Click(enter.GetComponent<global::FairArenaEnterManager>().LineUpSetBun);
        return global::FairArenaLineUpPanel.Instance.gameObject;
    }

    static readonly string[] FairHeroNames = { "Guan", "Zhang", "Zhao", "Ma", "Huang", "Zhuge", "Pang", "Xu", "Dian",
        "Xiahou", "Zhou", "Lu", "Gan", "Tai", "Sun", "Lv", "Diao", "Yuan", "Dong", "Hua" };

    /// <summary>The server's troop: slot (tId) → hero-name id and the hero-name ids of its two skills (0 = none).</summary>
    static SortedDictionary<int, int[]> fairTroop;

    /// <summary>The formation seat the server gives each troop slot.</summary>
    static readonly int[] FairGridSeat = { 0, 5, 4, 6, 2, 8 };

    /// <summary>
    /// Tables and the server's fair arena state: heroes 101..120 with a purple form and a skill each (119 locked, 120
    /// barred from the arena, 103 and 104 exclude each other), skill row 0 the empty slot, life prices, reward bands
    /// of list 7; the popups; then the pushed enter, rule, user, troop, status and rank packets.
    /// </summary>
    static void FairArenaSample()
    {
        SampleUser();
        DownLoadDataManger tables = Singleton<UserDataManager>.Instance.downLoadDataManager;
        tables.skillProList[0] = new SkillPro { tId = 0, tImg = "0000", tSkillName = "", tDesc = "" };
        for (int id = 101; id <= 120; id++)
        {
            HeroNamePro name = tables.mHeroNameProList[id] = new HeroNamePro { tId = id, tIsUseInFairArena = id == 120 ? 0 : 1, tFairArenaSkillNum = 2 };
            SkillPro skill = tables.skillProList[1000 + id] = new SkillPro
            {
                tId = 1000 + id, tImg = "skill" + id, tSkillName = FairHeroNames[id - 101] + "'s charge", tDesc = "Strikes the front row.",
            };
            HeroPro hero;
            if (!tables.heroProList.TryGetValue(id, out hero))
            {
                hero = tables.heroProList[id] = new HeroPro { tId = id, tName = FairHeroNames[id - 101], tImgName = "head" + id, tColorTypeImg = "frame0" };
            }
            hero.mSkillPro = skill;
            hero.mHeroNamePro = name;
            name.mHeroProList.Add(tables.heroProList[id * 10 + 3] = new HeroPro
            {
                tId = id * 10 + 3, tName = hero.tName, tImgName = hero.tImgName, tColorTypeImg = "frame3", tRankerTypeImg = "kind" + id % 3,
                tColorType = HeroColorTypeEnum.HeroColorTypeEnumPurple, mSkillPro = skill, mHeroNamePro = name,
            });
            name.mHeroProList.Add(hero);
            Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mIllustrationsDataDic[id] =
                new IllustrationsData { tIsOpen = id == 119 ? 0 : 1, tHeroNameProId = id, mHeroNamePro = name };
        }
        tables.mHeroNameProList[103].mFairArenaExcludeDic[104] = tables.mHeroNameProList[104];
        tables.mHeroNameProList[104].mFairArenaExcludeDic[103] = tables.mHeroNameProList[103];
        tables.mNumPriceProList.Add(new NumPricePro { tType = NumPriceProTypeEnum.NumPriceProTypeEnumFairArenaNum, tNum = 1, tCostGold = 50 });
        tables.mNumPriceProList.Add(new NumPricePro { tType = NumPriceProTypeEnum.NumPriceProTypeEnumFairArenaNum, tNum = 2, tCostGold = 100 });
        tables.mShowRewardGoodsProDic[ShowRewardGoodsEnum.ShowRewardGoodsEnumFairArenaScore] = new ShowRewardGoodsPro
        {
            tId = ShowRewardGoodsEnum.ShowRewardGoodsEnumFairArenaScore, tName = "Arena points", tImg = "jifen", tTableType = TableType.TABLE_TYPE_ATTR,
        };
        tables.mUserAttrProList[AttrType.ATTR_SILVER] = new UserAttrPro { tId = AttrType.ATTR_SILVER, tName = "Silver", tImg = "yinbi" };
        tables.mFairArenaRankRewardPro.Add(new FairArenaRankRewardPro { tId = 7, tTitle = "Top 3", tRankMin = 1, tRankMax = 4 });
        tables.mFairArenaRankRewardPro.Add(new FairArenaRankRewardPro { tId = 7, tTitle = "4th-10th", tRankMin = 4, tRankMax = 11 });

        WireFairLobby(Host.PopView("PopView/Lobby/FairArenaPanel", typeof(global::FairArenaManager)));
        WireFairEnter(Host.PopView("PopView/Lobby/FairArenaEnterPanel", typeof(global::FairArenaEnterManager)));
        WireFairLineUp(Host.PopView("PopView/Lobby/FairArenaLineUpPanel", typeof(global::FairArenaLineUpPanel)));
        Host.PopView("PopView/Lobby/HeroInfromation", typeof(heroInformation));
        Host.PopView("PopView/Lobby/FairArenaRankPanel", typeof(FairArenaRank));
        Host.PopView("PopView/Lobby/FairArenaReportPanel", typeof(FairReportManager));
        FairArenaStoreManager store = Host.PopView("PopView/Lobby/FairArenaStorePanel", typeof(FairArenaStoreManager)).GetComponent<FairArenaStoreManager>();
        store.gemBtn.AddComponent<BoxCollider>();
        store.propBtn.AddComponent<BoxCollider>();

        int now = TimeManager.GetEpochSyn();
        Host.Push(Opcodes.FAIR_ARENA_ENTER_INIT, FairArenaProTypeEnum.FairArenaProTypeEnumDaily, 25, 12, 50, 1, 50, 10);
        Host.Push(Opcodes.FAIR_ARENA_PRO_INIT, now - 7200, now - 3600, HeroColorTypeEnum.HeroColorTypeEnumPurple, 5, 60, 3, 3, 30);
        Host.Push(Opcodes.FAIR_ARENA_USER_INIT, 0, 3, 0, 0);
        fairTroop = new SortedDictionary<int, int[]> { { 1, new[] { 110, 105, 0 } }, { 2, new[] { 111, 105, 103 } }, { 3, new[] { 103, 0, 0 } } };
        Host.Push(Opcodes.FAIR_ARENA_TROOP_INIT, FairTroopBody(fairTroop.Keys));
        GameServer.Push(FairStatus(FairArenaViewStatusEnum.FairArenaViewStatusEnumFree, 0));
        Host.Push(Opcodes.FAIR_ARENA_TODAY_RANK_GET, 3, 7, 0);
        GameServer.OnRequest += FairArenaServer;
    }

    static byte[] FairStatus(FairArenaViewStatusEnum view, int startBattleTime)
    {
        return Host.Packet(Opcodes.FAIR_ARENA_STATUS_INIT, view, startBattleTime, FairArenaOpenStatus.FairArenaOpenStatusNone);
    }

    /// <summary>A troop body: count, then per slot its id, seat, hero-name id and two skills (skill id, hero-name id).</summary>
    static object[] FairTroopBody(ICollection<int> slots)
    {
        List<object> body = new List<object> { slots.Count };
        foreach (int slot in slots)
        {
            int[] t = fairTroop[slot];
            body.AddRange(new object[] { slot, FairGridSeat[slot], t[0], 2, t[1] == 0 ? 0 : 1000 + t[1], t[1], t[2] == 0 ? 0 : 1000 + t[2], t[2] });
        }
        return body.ToArray();
    }

    static byte[] FairEnemy(int userId, string nickName, params int[] heroes)
    {
        List<object> body = new List<object> { userId, nickName, heroes.Length };
        for (int i = 0; i < heroes.Length; i++) body.AddRange(new object[] { i + 1, FairGridSeat[i + 1], heroes[i], 2, 0, 0, 0, 0 });
        return Host.Packet(Opcodes.FAIR_ARENA_ENEMY_TROOP_INIT, body.ToArray());
    }

    /// <summary>The server's side of the line-up: a hero put on or taken off is answered with the whole troop, a
    /// skill change with the changed seat.</summary>
    static void FairArenaServer(byte[] packet)
    {
        Opcodes op = (Opcodes)BitConverter.ToInt16(packet, 0);
        Func<int, int> arg = i => BitConverter.ToInt32(packet, 2 + 4 * i);
        if (op == Opcodes.FAIL_ARENA_TROOP_UP_DOWN)
        {
            if (arg(1) == 0) fairTroop.Remove(arg(0));
            else fairTroop[arg(0)] = new[] { arg(1), 0, 0 };
            Host.Push(op, FairTroopBody(fairTroop.Keys));
        }
        else if (op == Opcodes.FAIL_ARENA_TROOP_SKILL_CHANGE && fairTroop.ContainsKey(arg(0)))
        {
            fairTroop[arg(0)][arg(2)] = arg(1);
            Host.Push(op, FairTroopBody(new[] { arg(0) }));
        }
    }

    /// <summary>The lobby as its prefab holds it: the format blocks and buttons in the main view, the markers on their
    /// buttons, the help view following the instructions toggle.</summary>
    static void WireFairLobby(GameObject go)
    {
        global::FairArenaManager m = go.GetComponent<global::FairArenaManager>();
        foreach (GameObject o in new[] { m.dailyLimit, m.sundaylimit, m.enterFight, m.rankBtn, m.shopBtn, m.reportBtn, m.instructionsBtn.gameObject })
        {
            o.transform.parent = m.mainConquer.transform;
        }
        m.enterLv.transform.parent = m.dailyLimit.transform;
        m.rankLimtlab.transform.parent = m.sundaylimit.transform;
        m.nowRank.transform.parent = m.sundaylimit.transform;
        m.rewardSpr.transform.parent = m.rankBtn.transform;
        m.tipsSpr.transform.parent = m.reportBtn.transform;
        foreach (Component c in new Component[] { m.closeHelp.transform, m.backGround.transform, m.instructions }) c.transform.parent = m.help.transform;
        foreach (GameObject o in new[] { m.dailyLimit, m.sundaylimit, m.rewardSpr, m.tipsSpr, m.help }) o.SetActive(false);
        FairToggledObject toggled = go.AddComponent<FairToggledObject>();
        toggled.toggle = m.instructionsBtn;
        toggled.target = m.help;
    }

    /// <summary>Shows an object while a toggle is on, as NGUI's toggled-objects component does in a scene.</summary>
    public class FairToggledObject : MonoBehaviour
    {
        public UIToggle toggle;
        public GameObject target;

        void Update()
        {
            target.SetActive(toggle.value);
        }
    }

    /// <summary>The entry screen as its prefab holds it: seats with colliders, buttons, the cloud's tween (open =
    /// scale 0), the search, countdown and mask objects hidden.</summary>
    static void WireFairEnter(GameObject go)
    {
        global::FairArenaEnterManager e = go.GetComponent<global::FairArenaEnterManager>();
        foreach (FairAernaHeroPosition[] seats in new[] { e.position, e.ePosition })
        {
            foreach (FairAernaHeroPosition p in seats)
            {
                p.gameObject.AddComponent<BoxCollider>();
                p.lockSpr.gameObject.SetActive(false);
                p.mubiaoSpr.gameObject.SetActive(false);
            }
        }
        foreach (GameObject b in new[] { e.eLineUpSetBun, e.fightBtn })
        {
            b.AddComponent<UIButton>();
            b.AddComponent<BoxCollider>();
        }
        e.fightLab.transform.parent = e.fightBtn.transform;
        e.lifeNum.transform.parent = e.AddLifeBtn.transform;
        e.tipsSpr.transform.parent = e.reportBtn.transform;
        e.cloud.transform.localScale = Vector3.zero;
        TweenScale tween = e.cloud.AddComponent<TweenScale>();
        tween.from = Vector3.zero;
        tween.enabled = false;
        e.cloud.AddComponent<UIPlayTween>();
        foreach (GameObject o in new[] { e.MatchEffect, e.searchSpr.gameObject, e.searchLab.gameObject, e.exitBtn, e.countDown.gameObject, e.maskPanel, e.mask, e.tipsSpr })
        {
            o.SetActive(false);
        }
    }

    /// <summary>The line-up panel as its prefab holds it: five seats (ids 1..5) with skill buttons, the hero card and
    /// skill item prefabs, the two tabs in one group, the skill description hidden.</summary>
    static void WireFairLineUp(GameObject go)
    {
        global::FairArenaLineUpPanel l = go.GetComponent<global::FairArenaLineUpPanel>();
        UnityEngine.Object.Destroy(l.heroPrefab);
        UnityEngine.Object.Destroy(l.skillPrefab);
        l.heroPrefab = Host.Prefab(typeof(ConquerHero), "heroCard");
        l.heroPrefab.AddComponent<BoxCollider>();
        l.skillPrefab = Host.Prefab(typeof(FairArenaSkill), "skillItem");
        l.skillPrefab.AddComponent<UISprite>();
        l.skillPrefab.AddComponent<BoxCollider>();
        foreach (UIToggle tab in new[] { l.heroHome, l.heroSkill })
        {
            tab.gameObject.AddComponent<UISprite>();
            tab.gameObject.AddComponent<BoxCollider>();
            tab.group = 5;
        }
        l.heroHome.value = true;
        GameObject seats = new GameObject("seats");
        seats.transform.parent = go.transform;
        for (int i = 1; i <= 5; i++)
        {
            SelectFightHero seat = Host.Build(typeof(SelectFightHero), "seat" + i, seats.transform).GetComponent<SelectFightHero>();
            seat.heroSeatId = i;
            seat.gameObject.AddComponent<BoxCollider>();
            seat.kuang.name = "SelectSpr";
            seat.lockSpr.SetActive(false);
            foreach (GameObject s in new[] { seat.skill1, seat.skill2 })
            {
                s.AddComponent<UISprite>();
                s.AddComponent<UIButton>();
                s.AddComponent<BoxCollider>();
            }
            l.fightHero.Add(seat);
        }
        UnityEngine.Object.Destroy(l.skillInstruction);
        l.skillInstruction = Host.Build(typeof(SkillInstruction), "skillInstruction", go.transform, false);
        l.countDownLab.gameObject.SetActive(false);
    }
}
