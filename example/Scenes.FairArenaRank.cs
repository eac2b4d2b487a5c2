using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The fair-arena lobby behind a panel that hides its main view (the panel's close shows it again).</summary>
    static FairArenaManager RankLobbyBehind()
    {
        FairArenaManager lobby = Host.Build(typeof(FairArenaManager), "FairArenaManager").GetComponent<FairArenaManager>();
        lobby.help.SetActive(false);
        lobby.mainConquer.SetActive(false);
        return lobby;
    }

    static RewardGoodPro RankGoods(int num, int id)
    {
        DownLoadDataManger tables = Singleton<UserDataManager>.Instance.downLoadDataManager;
        if (id > 3000) return new RewardGoodPro(num, tables.mGemProList[id]);
        return new RewardGoodPro(num, tables.mItemProList[id]);
    }

    static void RankGoodsTables()
    {
        DownLoadDataManger tables = Singleton<UserDataManager>.Instance.downLoadDataManager;
        string[] items = { "Life Potion", "Arena Chest", "Gold Pouch" };
        for (int i = 0; i < items.Length; i++)
            tables.mItemProList[2001 + i] = new ItemPro { tId = 2001 + i, tName = items[i], tImg = "item" + (2001 + i) };
        string[] gems = { "Ruby", "Sapphire", "Emerald", "Topaz", "Diamond" };
        for (int i = 0; i < gems.Length; i++)
            tables.mGemProList[3001 + i] = new GemPro { tId = 3001 + i, tName = gems[i], tImg = "gem" + (3001 + i) };
    }

    /// <summary>Today's ranking over the lobby: its rows, and the reward popup with one row per rank band.</summary>
    public static GameObject FairArenaRank()
    {
        SampleUser();
        RankGoodsTables();
        DownLoadDataManger tables = Singleton<UserDataManager>.Instance.downLoadDataManager;
        int[][] bands = { new[] { 7, 1, 2 }, new[] { 7, 2, 4 }, new[] { 7, 4, 11 }, new[] { 8, 1, 51 } };
        string[] titles = { "Champion", "Podium", "Top ten", "Yesterday" };
        for (int i = 0; i < bands.Length; i++)
        {
            RuleRewardPro rule = new RuleRewardPro();
            rule.mRewardGoodProList.Add(RankGoods(3 - Math.Min(i, 2), 2002));
            rule.mRewardGoodProList.Add(RankGoods(100 * (4 - i), 2003));
            tables.mFairArenaRankRewardPro.Add(new FairArenaRankRewardPro
            {
                tId = bands[i][0], tRankMin = bands[i][1], tRankMax = bands[i][2], tTitle = titles[i],
                tDescForSelf = "For ranks " + bands[i][1] + " to " + (bands[i][2] - 1), mRuleRewardPro = rule,
            });
        }

        RankLobbyBehind();
        GameObject panel = Host.Build(typeof(FairArenaRank), "FairArenaRank", null, false);
        FairArenaRank rank = panel.GetComponent<FairArenaRank>();
        rank.prefab = RankSwap(rank.prefab, FairRankRow());
        FairRewardManager popup = Host.PopView("PopView/Lobby/FairRewardPanel", typeof(FairRewardManager)).GetComponent<FairRewardManager>();
        FairReward row = Host.Prefab(typeof(FairReward), "FairReward").GetComponent<FairReward>();
        RankSwap(row.mFairRewardManager.gameObject, null);
        row.mFairRewardManager = null;
        row.goods = RankSwap(row.goods.gameObject, Host.Prefab(typeof(GoodsScript), "goods")).GetComponent<GoodsScript>();
        popup.prefab = RankSwap(popup.prefab, row.gameObject);
        panel.SetActive(true);

        // the lobby's user data: not claimed yet
        Host.Push(Opcodes.FAIR_ARENA_USER_INIT, 0, 3, 0, 0);
        // own rank 1, today's reward id 7; rows: rank, user id, score, name, level, power, head
        Host.Answer(Opcodes.FAIR_ARENA_TODAY_RANK_GET, 1, 7, 5,
            1, 1001, 980, "Me", 30, 9000, 101, 2, 1002, 940, "Ann", 28, 7000, 102,
            3, 1003, 900, "Bob", 25, 8000, 103, 4, 1004, 870, "Cid", 20, 6000, 104,
            5, 1005, 820, "Dee", 19, 5000, 105);
        Host.Answer(Opcodes.FAIR_ARENA_TODAY_GET_RANK_REWARD, 0, 3, 0, 1);
        return panel;
    }

    /// <summary>The prefab that stands where the built scene has an empty child (which goes).</summary>
    static GameObject RankSwap(GameObject child, GameObject prefab)
    {
        UnityEngine.Object.Destroy(child);
        return prefab;
    }

    /// <summary>A ranking row prefab (FairRankItem) with its cup hidden.</summary>
    static GameObject FairRankRow()
    {
        GameObject row = Host.Prefab(typeof(FairRankItem), "FairRankItem");
        row.GetComponent<FairRankItem>().cupSpr.gameObject.SetActive(false);
        return row;
    }

    /// <summary>A battle report pushed to the client: id, format id, two unused ints, time, values, two unused ints.</summary>
    static object[] RankReport(int id, int format, params string[] values)
    {
        List<object> body = new List<object> { id, format, 0, 0, 1700000000 + id, values.Length };
        body.AddRange(values);
        body.Add(0);
        body.Add(0);
        return body.ToArray();
    }

    static object[] RankReports(params object[][] reports)
    {
        List<object> body = new List<object> { reports.Length };
        foreach (object[] r in reports) body.AddRange(r);
        return body.ToArray();
    }

    /// <summary>The battle reports: the all tab (merged, sorted by id, capped at 6) and the personal tab (cap 3).</summary>
    public static GameObject FairReportManager()
    {
        SampleUser();
        DownLoadDataManger tables = Singleton<UserDataManager>.Instance.downLoadDataManager;
        tables.mNoticeFormatProList.Add(new NoticeFormatPro { tId = 1, tFillNum = 2, tStrForMat = "{0} beat {1}" });
        tables.mNoticeFormatProList.Add(new NoticeFormatPro { tId = 2, tFillNum = 2, tStrForMat = "{0} won {1} fights in a row" });
        tables.mNoticeFormatProList.Add(new NoticeFormatPro { tId = 3, tIsUseServer = true });
        tables.mIntBaseProDic[IntBaseProEnum.IntBaseProEnumAllBattleReportShowNum] = 6;
        tables.mIntBaseProDic[IntBaseProEnum.IntBaseProEnumPersonBattleReportShowNum] = 3;

        GameObject panel = Host.Build(typeof(FairReportManager), "FairReportManager", null, false);
        FairReportManager report = panel.GetComponent<FairReportManager>();
        report.allToggle.AddComponent<UIToggle>().group = 2;
        report.preToggle.AddComponent<UIToggle>().group = 2;
        report.allToggle.GetComponent<UIToggle>().value = true;
        panel.SetActive(true);

        Host.Push(Opcodes.FAIR_ARENA_ALL_BATTLE_REPORT_INIT, RankReports(RankReport(1, 1, "Ann", "Bob"), RankReport(2, 2, "Cid", "3"),
            RankReport(3, 3, "Server maintenance at noon"), RankReport(4, 1, "Dee", "Eve"), RankReport(5, 9, "unknown format")));
        Host.Push(Opcodes.FAIR_ARENA_ALL_BATTLE_REPORT_CHANGE, RankReports(RankReport(8, 1, "Bob", "Ann"), RankReport(9, 2, "Ann", "5"),
            RankReport(12, 1, "Eve", "Cid")));
        Host.Push(Opcodes.FAIR_ARENA_PERSON_BATTLE_REPORT_INIT, RankReports(RankReport(6, 1, "Me", "Cid"), RankReport(11, 1, "Ann", "Me"),
            RankReport(7, 2, "Me", "2"), RankReport(10, 1, "Me", "Bob")));
        return panel;
    }

    /// <summary>The fair-arena shop over the lobby: gems and items, the buy log, the detail view and the buy popup,
    /// and a server that answers a purchase with the new point balance and buy count.</summary>
    public static GameObject FairArenaStoreManager()
    {
        SampleUser();
        RankGoodsTables();
        UserDataManager user = Singleton<UserDataManager>.Instance;
        user.mUserAttr.SetAttr(AttrType.ATTR_FAIR_ARENA_POINT, 800);
        // id, tab (1 gems, 2 items), tIndex, price, limit, goods id
        int[][] shop =
        {
            new[] { 11, 1, 5, 120, 5, 3001 }, new[] { 12, 1, 9, 150, 3, 3002 }, new[] { 13, 1, 1, 80, 1, 3003 },
            new[] { 14, 1, 7, 100, 2, 3004 }, new[] { 15, 1, 3, 300, 1, 3005 },
            new[] { 21, 2, 2, 50, 10, 2001 }, new[] { 22, 2, 4, 200, 2, 2002 },
        };
        foreach (int[] s in shop)
        {
            user.downLoadDataManager.mFairShopProList.Add(new FairShopPro
            {
                tId = s[0], tLabel = s[1], tIndex = s[2], tPrice = s[3], tBuyLimit = s[4],
                tGoodsType = s[1] == 1 ? TableType.TABLE_TYPE_GEM : TableType.TABLE_TYPE_NORMA_ITEM, tGoodsId = s[5],
                mRewardGoodPro = RankGoods(s[1], s[5]),
            });
        }

        RankLobbyBehind();
        GameObject panel = Host.Build(typeof(FairArenaStoreManager), "FairArenaStoreManager", null, false);
        FairArenaStoreManager store = panel.GetComponent<FairArenaStoreManager>();
        store.gemGrid.transform.parent = store.mScrollView.transform;
        store.propGrid.transform.parent = store.mScrollView.transform;
        store.gemBtn.AddComponent<BoxCollider>();
        store.propBtn.AddComponent<BoxCollider>();
        store.detialPanel = RankSwap(store.detialPanel, Host.Build(typeof(MallTips), "detialPanel", panel.transform, false));
        GameObject item = Host.Prefab(typeof(StoreItem), "StoreItem");
        item.AddComponent<BoxCollider>();
        item.AddComponent<UIWidget>();
        StoreItem entry = item.GetComponent<StoreItem>();
        entry.detialBtn.AddComponent<BoxCollider>();
        // the whole entry is its buy button; the detail view is the store's (set on each copy)
        entry.buySureBtn = RankSwap(entry.buySureBtn, item);
        entry.detialPanel = RankSwap(entry.detialPanel, null);
        store.prefab = RankSwap(store.prefab, item);
        Host.PopView("PopView/Lobby/BuyEnsurePanel", typeof(BuyManager));
        panel.SetActive(true);

        Host.Push(Opcodes.FAIR_ARENA_SHOP_LOG_INIT, 2, 13, 1, 11, 2);
        GameServer.OnRequest += packet =>
        {
            if ((Opcodes)BitConverter.ToInt16(packet, 0) != Opcodes.FAIR_ARENA_SHOP_BUY) return;
            int id = BitConverter.ToInt32(packet, 2);
            FairShopPro pro = user.downLoadDataManager.mFairShopProList.Find(o => o.tId == id);
            int bought;
            user.mFairShopDataManager.mBuyLogMap.TryGetValue(id, out bought);
            Host.Push(Opcodes.USER_ATTR_CHANGE, 1, AttrType.ATTR_FAIR_ARENA_POINT, user.mUserAttr.GetAttr(AttrType.ATTR_FAIR_ARENA_POINT) - pro.tPrice);
            Host.Push(Opcodes.FAIR_ARENA_SHOP_BUY, id, bought + 1);
        };
        return panel;
    }

    /// <summary>The hall of fame: three pages of past champions (the server answers the page asked, 0 as page 1),
    /// the instructions, and the multi-fight lobby that its close opens.</summary>
    public static GameObject HallOfFameManager()
    {
        SampleUser();
        GameObject panel = Host.Build(typeof(HallOfFameManager), "HallOfFameManager", null, false);
        HallOfFameManager hall = panel.GetComponent<HallOfFameManager>();
        for (int i = 0; i < 3; i++) hall.topThree.Add(Host.Build<HallTopThree>("topThree" + i, panel.transform));
        hall.prefab = RankSwap(hall.prefab, FairRankRow());
        hall.CloseInstr.transform.parent = hall.InstruCtion.transform;
        hall.InstruCtion.SetActive(false);
        Host.PopView("PopView/Lobby/MutiFightingInPanel", typeof(UIPanel));
        panel.SetActive(true);

        string[] names = { "Ann", "Bob", "Me", "Cid", "Dee", "Eve", "Fay", "Gus", "Hal", "Ivy", "Jon", "Kim" };
        int[] perPage = { 8, 5, 2 };
        GameServer.OnRequest += packet =>
        {
            if ((Opcodes)BitConverter.ToInt16(packet, 0) != Opcodes.FAIR_ARENA_GET_HALL_RANK) return;
            int page = Math.Max(1, BitConverter.ToInt32(packet, 2));
            // max page, this page, rows: user id, name, rank, score, head hero, level, power, one more int
            List<object> body = new List<object> { perPage.Length, page, perPage[page - 1] };
            for (int i = 0; i < perPage[page - 1]; i++)
            {
                int n = (i + page * 3) % names.Length;
                body.AddRange(new object[] { 1000 + n, names[n], i + 1, 2000 - 37 * i, 101 + n % 6, 20 + n, 5000 + n, 0 });
            }
            Host.Push(Opcodes.FAIR_ARENA_GET_HALL_RANK, body.ToArray());
        };
        return panel;
    }
}
