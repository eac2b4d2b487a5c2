/*
 * Drives the fair arena screens end to end. Each test opens a scene, advances frames so requests
 * go out and replies arrive, clicks widgets, and reads labels, sprites and active flags together
 * with the data managers and the requests GameServer records. Rows collects visible list entries,
 * and OpenRank and OpenRewards wrap the frame counts the ranking screen and its reward popup need.
 * The tests cover the daily ranking and its rewards, battle reports, the shop with purchase limits
 * and the paged hall of fame, with expected names, prices and ranks taken from the data the scenes
 * load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FairArenaRankTests
{
    /// <summary>
    /// Reads the singleton on each access, so it reaches the current manager.
    /// </summary>
    static FairArenaDataManager Fair { get { return Singleton<UserDataManager>.Instance.mFairArenaDataManager; } }

    /// <summary>
    /// Collects T from the grid's direct children in transform order, skipping inactive children so
    /// hidden rows are not counted.
    /// </summary>
    static List<T> Rows<T>(Component grid) where T : Component
    {
        List<T> rows = new List<T>();
        foreach (Transform t in grid.transform)
        {
            if (t.gameObject.activeSelf) rows.Add(t.GetComponent<T>());
        }
        return rows;
    }

    /// <summary>
    /// Reads the int at byte offset 2 of the latest recorded request, which carries ids and page
    /// numbers.
    /// </summary>
    static int LastRequestInt() { return BitConverter.ToInt32(GameServer.Requests[GameServer.Requests.Count - 1], 2); }

    /// <summary>
    /// Runs three frames: the first sends the ranking request and the next two deliver the reply
    /// and build the rows, as the first test checks step by step.
    /// </summary>
    static FairArenaRank OpenRank()
    {
        FairArenaRank rank = Scenes.Open("FairArenaRank").GetComponent<FairArenaRank>();
        Host.Frames(3);
        return rank;
    }

    /// <summary>
    /// Two frames after the click let the popup spawn as a clone under FairArenaRank and fill its
    /// grid.
    /// </summary>
    static List<FairReward> OpenRewards(FairArenaRank rank)
    {
        Host.Click(rank.rewardBtn);
        Host.Frames(2);
        return Rows<FairReward>(Host.Find("FairArenaRank/FairRewardPanel(Clone)").GetComponent<FairRewardManager>().grid);
    }

    [Fact]
    public void RankingRowsThenRewardPopupClaimsAndCloseShowsTheLobby()
    {
        FairArenaRank rank = Scenes.Open("FairArenaRank").GetComponent<FairArenaRank>();
        Host.Frame();
        // Only the ranking request goes out on the first frame; the rows appear two frames later.
        Assert.Equal(new[] { Opcodes.FAIR_ARENA_TODAY_RANK_GET }, Host.Sent());
        Host.Frames(2);
        List<FairRankItem> rows = Rows<FairRankItem>(rank.grid);
        Assert.Equal(5, rows.Count);
        // Places 1 to 3 use cup sprites and hide the number label; from place 4 on, the label
        // shows the rank instead.
        Assert.True(rows[0].cupSpr.gameObject.activeSelf && !rows[0].rankLab.gameObject.activeSelf);
        Assert.Equal("ui_no3_icon", rows[2].cupSpr.spriteName);
        Assert.False(rows[3].cupSpr.gameObject.activeSelf);
        Assert.Equal("4", rows[3].rankLab.text);
        // The own-user marker is shown on the first row only.
        Assert.Equal(new[] { true, false, false, false, false }, rows.ConvertAll(r => r.userSpr.gameObject.activeSelf));
        // The reward hint is visible until the popup opens.
        Assert.True(rank.rewardSpr.activeSelf);

        List<FairReward> rewards = OpenRewards(rank);
        Assert.False(rank.rewardSpr.activeSelf);
        Assert.Equal(new[] { "Champion", "Podium", "Top ten" }, rewards.ConvertAll(r => r.nameLab.text));
        // A single-rank reward reads "Rank 1", and a range reads "Rank 2-4".
        Assert.Equal(new[] { "Rank 1", "Rank 2-4" }, new[] { rewards[0].LvLimitLab.text, rewards[1].LvLimitLab.text });
        List<GoodsScript> goods = Rows<GoodsScript>(rewards[0].grid);
        Assert.Equal(new[] { "item2002", "item2003" }, goods.ConvertAll(g => g.icon.spriteName));
        Assert.Equal(new[] { "3", "400" }, goods.ConvertAll(g => g.numLab.text));
        Assert.Equal(new[] { true, false, false }, rewards.ConvertAll(r => r.canGetLight.activeSelf));

        // Clicking the claimable row sends the claim as the second request. The reply is expected
        // to set the tip, hide both the light and the done sprite, and set tIsGetTodayRankReward
        // to 1.
        Host.Click(rewards[0].gameObject);
        Host.Frames(2);
        Assert.Equal(Opcodes.FAIR_ARENA_TODAY_GET_RANK_REWARD, Host.Sent()[1]);
        Assert.Equal("This reward has already been claimed.", GlobalModule.Instance.tipLabel.text);
        Assert.False(rewards[0].canGetLight.activeSelf || rewards[0].DoneSprite.gameObject.activeSelf);
        Assert.Equal(1, Fair.tIsGetTodayRankReward);

        // Closing shows the lobby's mainConquer again and destroys the ranking screen, after which
        // Host.Find throws ArgumentException.
        Host.Click(rank.closeBtn);
        Host.Frames(2);
        Assert.True(FairArenaManager.Instance.mainConquer.activeSelf);
        Assert.Throws<ArgumentException>(() => Host.Find("FairArenaRank"));
    }

    [Fact]
    public void TheClaimReplyClearsOnlyTheClickedRow()
    {
        FairArenaRank rank = OpenRank();
        FairArenaRankRewardPro champion = Singleton<UserDataManager>.Instance.downLoadDataManager.mFairArenaRankRewardPro[0];
        // A reward covering ranks 1 to 100 that shares the champion's rule makes two rows
        // claimable at once.
        Singleton<UserDataManager>.Instance.downLoadDataManager.mFairArenaRankRewardPro.Add(new FairArenaRankRewardPro
        {
            tId = 7, tRankMin = 1, tRankMax = 100, tTitle = "Top hundred", mRuleRewardPro = champion.mRuleRewardPro,
        });
        List<FairReward> rewards = OpenRewards(rank);
        Assert.True(rewards[0].canGetLight.activeSelf && rewards[3].canGetLight.activeSelf);
        Host.Click(rewards[3].gameObject);
        Host.Frames(2);
        // Only row 3 loses its light after its claim reply; row 0 keeps both its light and its
        // done sprite.
        Assert.False(rewards[3].canGetLight.activeSelf || rewards[3].DoneSprite.gameObject.activeSelf);
        Assert.True(rewards[0].canGetLight.activeSelf && rewards[0].DoneSprite.gameObject.activeSelf);
    }

    /// <summary>
    /// Ranks 1 and 9999 print as numbers, while 0 and 10000 print Unranked.
    /// </summary>
    [Theory]
    [InlineData(1, "1")]
    [InlineData(9999, "9999")]
    [InlineData(0, "Unranked")]
    [InlineData(10000, "Unranked")]
    public void OwnRankLabelShowsRanksOneTo9999(int ownRank, string label)
    {
        FairArenaRank rank = OpenRank();
        // Set before the popup opens, so the popup reads the new value when it opens.
        Fair.tTodaySelfScoreRank = ownRank;
        OpenRewards(rank);
        Assert.Equal(label, Host.Find("FairArenaRank/FairRewardPanel(Clone)").GetComponent<FairRewardManager>().selfRankLab.text);
    }

    static List<int> Ids(List<FairArenaBattleReport> list) { return list.ConvertAll(r => r.tId); }

    [Fact]
    public void ReportsMergeSortCapAndFormatAndLeaveTheListsAsPushed()
    {
        FairReportManager report = Scenes.Open("FairReportManager").GetComponent<FairReportManager>();
        Host.Frames(3);
        // all: 1..4 (5 has no format), +8, 9, 12, capped at 6 from the front; personal: 6, 11, 7, 10 capped at 3
        Assert.Equal(new[] { 2, 3, 4, 8, 9, 12 }, Ids(Fair.mTotalFairArenaBattleReportList));
        Assert.Equal(new[] { 11, 7, 10 }, Ids(Fair.mPersonFairArenaBattleReportList));
        // The label has one line per kept total report, with names and counts wrapped in NGUI
        // colour tags. A notice without names prints as plain text.
        Assert.Equal("[00FF00]Cid[-] won [00FF00]3[-] fights in a row\nServer maintenance at noon\n[00FF00]Dee[-] beat [00FF00]Eve[-]\n"
            + "[00FF00]Me[-] won [00FF00]2[-] fights in a row\n[00FF00]Bob[-] beat [00FF00]Ann[-]\n[00FF00]Ann[-] won [00FF00]5[-] fights in a row\n",
            report.allReportlab.text);
        // The personal label stays empty until its toggle is clicked.
        Assert.Equal("", report.PerReportLab.text);
        Host.Click(report.preToggle);
        Assert.Equal("[00FF00]Ann[-] beat [00FF00]Me[-]\n[00FF00]Me[-] won [00FF00]2[-] fights in a row\n[00FF00]Me[-] beat [00FF00]Bob[-]\n",
            report.PerReportLab.text);
        // Rendering leaves the stored list order as it was.
        Assert.Equal(new[] { 2, 3, 4, 8, 9, 12 }, Ids(Fair.mTotalFairArenaBattleReportList));
    }

    [Fact]
    public void CreateTempBattleEffectMakesTwelvePlaceholderReportsPerFormat()
    {
        Scenes.Open("FairReportManager");
        List<NoticeFormatPro> formats = Singleton<UserDataManager>.Instance.downLoadDataManager.mNoticeFormatProList;
        List<FairArenaBattleReport> list = new List<FairArenaBattleReport> { new FairArenaBattleReport { tId = 99 } };
        int now = TimeManager.GetEpochSyn();
        // The existing item 99 is discarded and the list ends with 36 new reports, twelve per
        // format. Their ids run 1 to 36, the format cycles by i % 3, the values are "0" to "9" and
        // the times fall within 1000 seconds of now.
        Fair.CreateTempBattleEffect(list);
        Assert.Equal(36, list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            Assert.Equal(i + 1, list[i].tId);
            Assert.Same(formats[i % 3], list[i].mNoticeFormatPro);
            Assert.Equal(new[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" }, list[i].tValue);
            Assert.InRange(list[i].tTime, now, now + 1000);
        }
    }

    [Fact]
    public void ShopShowsBalanceTabsDetailAndBuys()
    {
        FairArenaStoreManager store = Scenes.Open("FairArenaStoreManager").GetComponent<FairArenaStoreManager>();
        Host.Frames(2);
        // The balance of 800 shows after two frames but only three gem rows exist yet; one more
        // frame brings all five, so rows are added over several frames.
        Assert.Equal("800", store.conquerlab.text);
        Assert.Equal(3, Rows<StoreItem>(store.gemGrid).Count);
        Host.Frame();
        List<StoreItem> gems = Rows<StoreItem>(store.gemGrid);
        Assert.Equal(new[] { "Sapphire", "Topaz", "Ruby", "Diamond", "Emerald" }, gems.ConvertAll(g => g.goodsName.text));
        Assert.Equal(new[] { "120", "Left to buy: 3" }, new[] { gems[2].money.text, gems[2].buyLimt.text });
        // The gem tab is already active, so Host.Click reports false, and the prop grid stays
        // empty until its own tab is opened.
        Assert.False(Host.Click(store.gemBtn));
        Assert.Empty(Rows<StoreItem>(store.propGrid));
        Host.Click(store.propBtn);
        Host.Frames(2);
        // Switching tabs back and forth must not duplicate the prop rows.
        Host.Click(store.gemBtn);
        Host.Click(store.propBtn);
        Host.Frames(2);
        Assert.Equal(new[] { "Arena Chest", "Life Potion" }, Rows<StoreItem>(store.propGrid).ConvertAll(g => g.goodsName.text));

        Host.Click(gems[0].detialBtn);
        MallTips tips = store.detialPanel.GetComponent<MallTips>();
        Assert.True(store.detialPanel.activeSelf);
        Assert.Equal(new[] { "Sapphire", "gem3002" }, new[] { tips.goodsName.text, tips.goodsSpr.spriteName });

        // Clicking the row opens the confirm panel at price 150, and ok sends the buy request for
        // id 12. The reply takes the balance from 800 to 650, logs one purchase and closes the
        // panel.
        Host.Click(gems[0].gameObject);
        Host.Frame();
        BuyManager buy = Host.Find("BuyEnsurePanel(Clone)").GetComponent<BuyManager>();
        Assert.Equal(new[] { "Sapphire", "150" }, new[] { buy.goodsName.text, buy.money.text });
        Host.Click(buy.okBtn);
        Assert.Equal(Opcodes.FAIR_ARENA_SHOP_BUY, Host.Sent()[0]);
        Assert.Equal(12, LastRequestInt());
        Host.Frames(2);
        Assert.Equal("650", store.conquerlab.text);
        Assert.Equal(1, Singleton<UserDataManager>.Instance.mFairShopDataManager.mBuyLogMap[12]);
        Assert.Throws<ArgumentException>(() => Host.Find("BuyEnsurePanel(Clone)"));
    }

    /// <summary>
    /// Left to buy is the limit minus the bought count, and a missing log entry counts as zero, so
    /// a limit of 3 with no entry shows 3. At zero or below, even -1, the row is drawn at half
    /// alpha, its detail collider is off and Host.Click reports false.
    /// </summary>
    [Theory]
    [InlineData(5, 2, "Left to buy: 3", true)]
    [InlineData(3, -1, "Left to buy: 3", true)]
    [InlineData(1, 1, "Left to buy: 0", false)]
    [InlineData(2, 3, "Left to buy: -1", false)]
    public void PurchasesLeftAndSoldOut(int limit, int bought, string left, bool open)
    {
        FairArenaStoreManager store = Scenes.Open("FairArenaStoreManager").GetComponent<FairArenaStoreManager>();
        Host.Frames(3);
        FairShopPro pro = Singleton<UserDataManager>.Instance.downLoadDataManager.mFairShopProList[0];
        pro.tBuyLimit = limit;
        // A bought value of -1 removes the log entry instead of storing a count.
        if (bought >= 0) Singleton<UserDataManager>.Instance.mFairShopDataManager.mBuyLogMap[pro.tId] = bought;
        else Singleton<UserDataManager>.Instance.mFairShopDataManager.mBuyLogMap.Remove(pro.tId);
        // A new row is built from the edited table entry, because the existing rows were built
        // before the edit.
        StoreItem item = NGUITools.AddChild(store.gemGrid.gameObject, store.prefab).GetComponent<StoreItem>();
        item.Init(pro);
        Host.Frame();
        Assert.Equal(left, item.buyLimt.text);
        Assert.Equal(open ? 1f : 0.5f, item.GetComponent<UIWidget>().alpha);
        Assert.Equal(open, item.detialBtn.GetComponent<BoxCollider>().enabled);
        Assert.Equal(open, Host.Click(item.gameObject));
    }

    [Fact]
    public void ShopTabsFilterByLabelHighestIndexFirstAndShowGoodsTypePicksTheRow()
    {
        Scenes.Open("FairArenaStoreManager");
        FairShopDataManager shop = Singleton<UserDataManager>.Instance.mFairShopDataManager;
        DownLoadDataManger tables = Singleton<UserDataManager>.Instance.downLoadDataManager;
        // Rows are filtered by tLabel and ordered by tIndex, highest first.
        Assert.Equal(new[] { 9, 7, 5, 3, 1 }, shop.ShopType(1).ConvertAll(p => p.tIndex));
        Assert.Equal(new[] { 4, 2 }, shop.ShopType(2).ConvertAll(p => p.tIndex));
        tables.mFairShopProList.Add(new FairShopPro { tId = 31, tLabel = 3, tIndex = 8 });
        // Even after a label-3 row is added, label 3 is expected to yield nothing.
        Assert.Empty(shop.ShopType(3));
        // The new label-2 row with index 6 is placed by its index, not by the order it was added.
        tables.mFairShopProList.Add(new FairShopPro { tId = 23, tLabel = 2, tIndex = 6 });
        Assert.Equal(new[] { 6, 4, 2 }, shop.ShopType(2).ConvertAll(p => p.tIndex));

        // Each call sets the gem or item field that the row points to, and the later item call
        // keeps the earlier gem.
        shop.ShowGoodsType(tables.mFairShopProList[0]);
        shop.ShowGoodsType(tables.mFairShopProList[5]);
        Assert.Equal(new[] { "Ruby", "Life Potion" }, new[] { shop.mGemPro.tName, shop.mItemPro.tName });
    }

    [Fact]
    public void HallShowsPagesTopThreeInstructionsAndCloses()
    {
        HallOfFameManager hall = Scenes.Open("HallOfFameManager").GetComponent<HallOfFameManager>();
        Host.Frame();
        Assert.Equal(new[] { Opcodes.FAIR_ARENA_GET_HALL_RANK }, Host.Sent());
        // The first request asks for page 0, which shows Season 1.
        Assert.Equal(0, LastRequestInt());
        Host.Frames(2);
        Assert.Equal(new[] { "Cid", "Dee", "Eve" }, hall.topThree.ConvertAll(t => t.nameLab.text));
        Assert.Equal(5, Rows<FairRankItem>(hall.grid).Count);
        Assert.Equal("Season 1", hall.jieNum.text);
        // Two clicks on next request pages 2 and 3.
        Host.Click(hall.nextPage);
        Host.Click(hall.nextPage);
        Host.Frames(2);
        Assert.Equal(new[] { 2, 3 }, new[] { BitConverter.ToInt32(GameServer.Requests[1], 2), LastRequestInt() });
        Assert.Equal("Season 3", hall.jieNum.text);
        Assert.Empty(Rows<FairRankItem>(hall.grid));
        // Season 3 has no list rows and only two top entries; the empty third slot shows no name
        // and a black texture, while filled slots are white.
        Assert.Equal("", hall.topThree[2].nameLab.text);
        Assert.Equal(new Color(0, 0, 0), hall.topThree[2].UserTex.color);
        Assert.Equal(new Color(255, 255, 255), hall.topThree[1].UserTex.color);

        Host.Click(hall.InstructionBtn);
        Assert.True(hall.InstruCtion.activeSelf);
        Host.Click(hall.CloseInstr);
        Assert.False(hall.InstruCtion.activeSelf);
        // Back destroys the hall and opens the multi-fighting panel; Host.Find would throw if that
        // panel were absent.
        Host.Click(hall.backBtn);
        Host.Frames(2);
        Assert.Throws<ArgumentException>(() => Host.Find("HallOfFameManager"));
        Host.Find("MutiFightingInPanel(Clone)");
    }

    /// <summary>
    /// Pages run from 1 to 3. Previous on page 1 and next on page 3 show a tip and send nothing,
    /// while the other moves send the new page number.
    /// </summary>
    [Theory]
    [InlineData(1, false, 0, "This is the first page.")]
    [InlineData(1, true, 2, null)]
    [InlineData(3, true, 0, "This is the last page.")]
    [InlineData(3, false, 2, null)]
    public void HallPagesStayWithinOneToMax(int page, bool next, int asked, string tip)
    {
        HallOfFameManager hall = Scenes.Open("HallOfFameManager").GetComponent<HallOfFameManager>();
        Host.Frames(3);
        // Reaches the start page by clicking next page - 1 times, with two frames after each
        // click.
        for (int i = 1; i < page; i++) { Host.Click(hall.nextPage); Host.Frames(2); }
        int sent = GameServer.Requests.Count;
        Host.Click(next ? hall.nextPage : hall.lastPage);
        Host.Frames(2);
        Assert.Equal(asked == 0 ? sent : sent + 1, GameServer.Requests.Count);
        if (asked != 0) Assert.Equal(asked, LastRequestInt());
        Assert.Equal(tip != null, GlobalModule.Instance.tipObj.activeSelf);
        if (tip != null) Assert.Equal(tip, GlobalModule.Instance.tipLabel.text);
    }
}
