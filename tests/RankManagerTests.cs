/*
 * Tests drive the ranking panel through scene opening, tab clicks, row clicks and closing, and
 * they feed hand-built packets straight into the sort-data parser. Every test reads and changes
 * process-wide state: the UserDataManager singleton's sort data, the Host frame pump and its log
 * of sent opcodes, and GlobalModule widgets. The assembly attribute below therefore runs tests one
 * at a time. Packet bodies are built with SendPacket.ToBytes from plain objects. Parse also checks
 * that the parser consumed the whole stream, so a field read out of step fails the test even when
 * the list contents look right.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RankManagerTests
{
    /// <summary>
    /// Returns component T of each direct child of the grid, in child order; a child without T adds
    /// a null entry rather than being skipped.
    /// </summary>
    static List<T> Rows<T>(UIGrid grid) where T : Component
    {
        List<T> rows = new List<T>();
        foreach (Transform t in grid.transform) rows.Add(t.GetComponent<T>());
        return rows;
    }

    /// <summary>
    /// Runs ten frames after opening so the initial request has been answered and the first tab's
    /// rows are built.
    /// </summary>
    static RankManager Open()
    {
        RankManager rank = Scenes.Open("RankManager").GetComponent<RankManager>();
        Host.Frames(10);
        return rank;
    }

    static SortDataManager Parse(params object[] body)
    {
        SortDataManager sort = Singleton<UserDataManager>.Instance.mSortDataManager;
        BinaryReader br = new BinaryReader(new MemoryStream(SendPacket.ToBytes(body)));
        sort.InitSortData(br);
        // Requires the reader to end exactly at the stream's end, which catches both under-reads
        // and over-reads of a row.
        Assert.Equal(br.BaseStream.Length, br.BaseStream.Position);
        return sort;
    }

    [Fact]
    public void OpeningBuildsTheBattlePowerListFromTheReply()
    {
        RankManager rank = Scenes.Open("RankManager").GetComponent<RankManager>();
        // Only one frame has passed here, so the request has gone out but the reply is not yet
        // applied and the loading overlay is still visible.
        Host.Frame();
        Assert.Equal(new[] { Opcodes.SORT_INTO }, Host.Sent());
        Assert.True(GlobalModule.Instance.loadingObj.activeSelf);
        Host.Frames(10);
        Assert.False(GlobalModule.Instance.loadingObj.activeSelf);
        List<ZOBJScript> rows = Rows<ZOBJScript>(rank.zGrid);
        Assert.Equal(6, rows.Count);
        // The player's own row sits at index 1 and gets the teal tint, while other rows keep white
        // at 0.729 alpha; the panel label "2" matches that row position.
        Assert.Equal("Me", rows[1].nameLab.text);
        Assert.Equal(new Color(10 / 255f, 187 / 255f, 195 / 255f, 1), rows[1].bkgd.color);
        Assert.Equal(new Color(1, 1, 1, 0.729f), rows[0].bkgd.color);
        Assert.Equal("2", rank.nameLab.text);
        Assert.True(rank.toggle3.activeSelf && rank.toggle4.activeSelf);
    }

    [Fact]
    public void TabsAreBuiltOnceAndTheServerTabsFromTheirReplies()
    {
        RankManager rank = Open();
        Host.Click(rank.toggle0);
        Host.Frames(5);
        // The second click on the same local tab must not add rows, so the grid still holds the
        // three score rows built by the first click.
        Host.Click(rank.toggle0);
        Host.Frames(5);
        List<SObjScript> scores = Rows<SObjScript>(rank.sGrid);
        Assert.Equal(new[] { "Me", "Bob", "Ann" }, scores.ConvertAll(r => r.nameLab.text));
        Assert.Equal("Squire", scores[2].postLab.text);

        Host.Click(rank.toggle1);
        Host.Frames(5);
        List<JObjScript> gates = Rows<JObjScript>(rank.jGrid);
        Assert.Equal(2, gates.Count);
        Assert.Equal("Chapter 2 Stage 3", gates[0].gateLab.text);

        Host.Click(rank.toggle3);
        // Server-backed tabs send a request on each click, so the double click on toggle3 appears
        // twice in the sent list after the initial SORT_INTO.
        Host.Click(rank.toggle3);
        Host.Click(rank.toggle4);
        Host.Frames(5);
        Assert.Equal(new[] { Opcodes.SORT_INTO, Opcodes.SORT_PAY_SUM, Opcodes.SORT_PAY_SUM, Opcodes.SORT_GOLD_USE }, Host.Sent());
        Assert.Equal(2, Rows<CObjScript>(rank.cGrid).Count);
        Assert.Equal("600", Rows<CObjScript>(rank.cGrid)[0].payLab.text);
        Assert.Equal("My total top-up: 300", rank.rechargeTipLab.text);
        Assert.Single(Rows<XObjScript>(rank.xGrid));
        Assert.Equal("My gold spent: 150", rank.costTipLab.text);
    }

    [Fact]
    public void RowClickOpensTheTroopPopupWithOneHeadPerSeat()
    {
        RankManager rank = Open();
        Host.Click(Rows<ZOBJScript>(rank.zGrid)[0].gameObject);
        // The name label is filled at once, but the popup becomes active only after frames have
        // run.
        Assert.Equal("Name:Ann", rank.TroopScript.UserName.text);
        Assert.False(rank.TroopScript.gameObject.activeSelf);
        Host.Frames(2);
        Assert.True(rank.TroopScript.gameObject.activeSelf);
        Assert.Equal("head101", rank.TroopScript.UserHead.spriteName);
        Assert.Equal("Power:3200", rank.TroopScript.battleEffect.text);
        List<GuildHeroHead> heads = Rows<GuildHeroHead>(rank.TroopScript.gird);
        Assert.Equal(3, heads.Count);
        Assert.Equal("head102", heads[1].heroHead.spriteName);

        // A standalone hero-score row is initialized from the first parsed hero-score entry;
        // clicking it must fill the same troop popup and request that user's troop.
        GameObject row = Host.Build(typeof(FairRankItem), "heroScoreRow");
        row.GetComponent<FairRankItem>().Init(Singleton<UserDataManager>.Instance.mSortDataManager.mSortHeroScoreList[0]);
        Host.Frame();
        Host.Click(row);
        Assert.Equal("Name:Bob", rank.TroopScript.UserName.text);
        Assert.Equal(Opcodes.LEAGUE_USER_TROOP, Host.Sent()[^1]);
    }

    [Fact]
    public void CloseStopsTheBuildersClearsTheDataAndClosesThePanel()
    {
        RankManager rank = Scenes.Open("RankManager").GetComponent<RankManager>();
        // Closing after only three frames must stop row building partway, so the grid keeps three
        // rows instead of the six a finished build gives.
        Host.Frames(3);
        Host.Click(rank.closeBtn);
        // The menu is hidden after the click, so the later assertion shows that the close path
        // reactivates it during the following frames.
        LobbyManager.Instance.menuScrollView.SetActive(false);
        Host.Frames(5);
        Assert.Equal(3, rank.zGrid.transform.childCount);
        Assert.Empty(Singleton<UserDataManager>.Instance.mSortDataManager.mSortScoreDataList);
        Assert.Empty(Singleton<UserDataManager>.Instance.mSortDataManager.mSortGateData);
        Assert.True(LobbyManager.Instance.menuScrollView.activeSelf);
        Assert.Throws<System.ArgumentException>(() => Host.Find("RankManager"));
    }

    [Fact]
    public void ShowFlagsAndTheVipSettingHideTabsAndLabels()
    {
        Scenes.Open("RankManager");
        // A VIP display setting of 0 hides each row's VIP label; the pushed show flags 0 and 1
        // hide the pay-sum tab and its grid while the gold-use tab stays.
        Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProDic[IntProEnum.INT_RANKING_VIP_IS_NEED_SHOW] = 0;
        Host.Push(Opcodes.SORT_SHOW_PRO_INIT, 0, 1);
        Host.Frames(10);
        RankManager rank = RankManager.instance;
        Assert.False(rank.toggle3.activeSelf);
        Assert.False(rank.cGrid.gameObject.activeSelf);
        Assert.True(rank.toggle4.activeSelf);
        Assert.False(Rows<ZOBJScript>(rank.zGrid)[0].vipLab.gameObject.activeSelf);
    }

    [Fact]
    public void ScoresSortByScoreBanneretLevelAndIdWithRanksAndVipLevelsAfterTheSort()
    {
        Scenes.Open("RankManager");
        SortDataManager sort = Parse(
            5, 3, "c", 5, 100, 2, 1, "a", 10, 100, 1, 4, "d", 20, 100, 1, 2, "b", 20, 100, 1, 5, "e", 1, 300, 1,
            0, 0, 5, 11, 12, 13, 14, 15, 0, 0, 0);
        // User ids come back reordered; ranks are 1 to 5 by final position, and VIP levels 11 to
        // 15 line up with the sorted order, so they are attached after sorting.
        Assert.Equal(new[] { 5, 3, 2, 4, 1 }, sort.mSortScoreDataList.ConvertAll(s => s.mUserId));
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, sort.mSortScoreDataList.ConvertAll(s => s.mSortId));
        Assert.Equal(new[] { 11, 12, 13, 14, 15 }, sort.mSortScoreDataList.ConvertAll(s => s.tVipLv));
    }

    [Fact]
    public void UnknownGateRowIsDroppedAndTheReaderStaysAligned()
    {
        Scenes.Open("RankManager");
        SortDataManager sort = Parse(
            0, 3, 1, "a", 1, 999, 2, "b", 1, 101, 3, "c", 1, 202, 1, 4, "d", 9, 500,
            0, 3, 7, 8, 9, 1, 6, 1, 1, "e", 2, 40, 3, 0, 0, 0, "");
        // The row for user 1 is dropped, the remaining rows take ranks 1 and 2, and Parse still
        // sees the whole stream consumed.
        Assert.Equal(new[] { 2, 3 }, sort.mSortGateData.ConvertAll(g => g.mUserId));
        Assert.Equal(new[] { 1, 2 }, sort.mSortGateData.ConvertAll(g => g.mSortId));
        Assert.Equal(6, sort.mSortBattleEffectList[0].tVipLv);
        Assert.Equal(40, sort.mSortHeroScoreList[0].tHeroScore);
        Assert.Equal("Ch. 2-2", sort.mSortGateData[1].GetGateChapterStr_Cwc());
    }

    [Fact]
    public void PaySumAndGoldUseKeepTheServerRanksAndThePlayersOwnTotal()
    {
        Scenes.Open("RankManager");
        SortDataManager sort = Singleton<UserDataManager>.Instance.mSortDataManager;
        object[] body = { 1, 7, 4, 20, 900, 55, "x", 0, 0, 0, 12, 34 };
        // The same bytes feed both parsers, so both lists must keep the server-given rank 4 and
        // both pairs of the player's own rank and total read 12 and 34.
        sort.SortPaySumInit(new BinaryReader(new MemoryStream(SendPacket.ToBytes(body))));
        sort.SortGoldUseInit(new BinaryReader(new MemoryStream(SendPacket.ToBytes(body))));
        Assert.Equal(4, sort.mSortPaySumList[0].mSortId);
        Assert.Equal(55, sort.mSortPaySumList[0].tPaySumNum);
        Assert.Equal("x", sort.mSortGoldUseList[0].mNickName);
        Assert.Equal(new[] { 12, 34, 12, 34 }, new[] { sort.tSelfPaySumRankId, sort.tSelfPaySumNum, sort.tSelfGoldUseRankId, sort.tSelfGoldUseNum });
    }
}
