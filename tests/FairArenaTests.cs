/*
 * Drives the fair arena screens through a scene host: each test opens a scene, acts on it with
 * clicks, frame steps, waits or pushed server packets, and then checks widgets, the arena data
 * held by the user data singleton, and the requests the game server stub has recorded. The helpers
 * read that arena data, the tip text while the tip is shown, whether an object path exists, and
 * the int payload of the newest request of an opcode. Several tests write arena fields directly
 * before a click, so each result depends on the state set just before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FairArenaTests
{
    /// <summary>
    /// The getter reads the singleton on every access, so after a test replaces the UserDataManager
    /// instance, Fair reaches the new manager's arena data.
    /// </summary>
    static FairArenaDataManager Fair { get { return Singleton<UserDataManager>.Instance.mFairArenaDataManager; } }

    /// <summary>
    /// Null means the tip object is inactive, not that it shows an empty text. The entry test
    /// relies on this to assert that no tip appeared.
    /// </summary>
    static string Tip { get { return GlobalModule.Instance.tipObj.activeSelf ? GlobalModule.Instance.tipLabel.text : null; } }

    static bool Shown(string path)
    {
        // Only ArgumentException from Host.Find counts as absent. Any other exception still fails
        // the test.
        try { Host.Find(path); return true; }
        catch (ArgumentException) { return false; }
    }

    /// <summary>The int arguments of the last request of that opcode.</summary>
    static int[] Args(Opcodes opcode)
    {
        // Takes the newest request whose first two bytes, read as an Int16, equal the opcode. If
        // none matches, p is null and the next line throws, which fails the test.
        byte[] p = GameServer.Requests.FindLast(r => BitConverter.ToInt16(r, 0) == (short)opcode);
        // The payload after the 2-byte opcode is read as back-to-back Int32 values, and a trailing
        // partial int is dropped. A 10-byte request, for example, gives (10 - 2) / 4 = 2 ints,
        // read at offsets 2 and 6.
        return Enumerable.Range(0, (p.Length - 2) / 4).Select(i => BitConverter.ToInt32(p, 2 + 4 * i)).ToArray();
    }

    static T Open<T>(string scene) where T : Component
    {
        // GetComponent returns null when the scene root lacks a T, and the test then fails at its
        // first use of the panel.
        T panel = Scenes.Open(scene).GetComponent<T>();
        // Two frames let the opened scene run its start-up before the panel is returned, so
        // assertions see the drawn state.
        Host.Frames(2);
        return panel;
    }

    [Fact]
    public void LobbyShowsTheEnterDataAndOpensReportRankAndEntry()
    {
        FairArenaManager lobby = Open<FairArenaManager>("FairArenaManager");
        Assert.Equal("Entry level: 25", lobby.enterLv.text);
        // The range label and the rank label are joined with a space. The rank text carries its
        // own color tag.
        Assert.Equal("1-50 Current rank: [00FF00]12", lobby.rankLimtlab.text + " " + lobby.nowRank.text);
        Assert.True(lobby.dailyLimit.activeSelf);
        Assert.True(lobby.rewardSpr.activeSelf);
        Assert.True(lobby.tipsSpr.activeSelf);
        Host.Click(lobby.reportBtn);
        Host.Frame();
        // The report button sends one request, the battle report opcode, and nothing else.
        Assert.Equal(new[] { Opcodes.FAIR_ARENA_OPEN_BATTLE_REPORT }, Host.Sent());
        Assert.False(lobby.tipsSpr.activeSelf);
        Assert.True(Shown("FairArenaPanel/FairArenaReportPanel(Clone)"));
        Host.Click(lobby.instructionsBtn.gameObject);
        Host.Frame();
        Assert.True(lobby.help.activeSelf);
        // Clicking the background is what closes the help layer that the instructions button
        // opened.
        Host.Click(lobby.backGround);
        Host.Frame();
        Assert.False(lobby.help.activeSelf);
        Host.Click(lobby.rankBtn);
        Host.Frame();
        Assert.False(lobby.rewardSpr.activeSelf);
        Assert.False(lobby.mainConquer.activeSelf);
        // The rank panel is closed by its path before the entry button is clicked, so the next
        // click reaches the lobby.
        Host.Click("FairArenaRankPanel(Clone)/closeBtn");
        Host.Click(lobby.enterFight);
        Host.Frame();
        Assert.True(Shown("FairArenaEnterPanel(Clone)"));
        // Entering replaces the lobby: the entry panel appears and the lobby panel object is gone.
        Assert.False(Shown("FairArenaPanel"));
    }

    [Theory]
    [InlineData(FairArenaProTypeEnum.FairArenaProTypeEnumDaily, 24, true, false)]
    [InlineData(FairArenaProTypeEnum.FairArenaProTypeEnumDaily, 25, false, true)]
    [InlineData(FairArenaProTypeEnum.FairArenaProTypeEnumWeekday, 1, true, true)]
    [InlineData(FairArenaProTypeEnum.FairArenaProTypeEnumWeekday, 30, false, false)]
    public void EnteringChecksTheLevelDailyAndTheFlagWeekly(FairArenaProTypeEnum type, int level, bool canEnterBattle, bool enters)
    {
        FairArenaManager lobby = Open<FairArenaManager>("FairArenaManager");
        Fair.mFairArenaProTypeEnum = type;
        Fair.mIsCanEnterBattle = canEnterBattle;
        Singleton<UserDataManager>.Instance.mUserAttr.SetAttr(AttrType.ATTR_LV, level);
        Host.Click(lobby.enterFight);
        Host.Frame();
        Assert.Equal(enters, Shown("FairArenaEnterPanel(Clone)"));
        Assert.Equal(!enters, Shown("FairArenaPanel"));
        // A refused entry leaves the lobby open and shows the condition tip. A successful one
        // shows no tip.
        Assert.Equal(enters ? null : "You do not meet the entry conditions yet.", Tip);
    }

    [Fact]
    public void ComingBackFromAFightReopensTheEntryScreen()
    {
        FairArenaManager.IsFromFight = true;
        Open<FairArenaManager>("FairArenaManager");
        Assert.True(Shown("FairArenaEnterPanel(Clone)"));
        Assert.False(Shown("FairArenaPanel"));
        Assert.False(FairArenaManager.IsFromFight);
    }

    [Fact]
    public void EntryScreenMatchesAnOpponentThenFightsAndRedrawsOnTheResult()
    {
        FairArenaEnterManager enter = Open<FairArenaEnterManager>("FairArenaEnterManager");
        // Seat 4 of the player's side comes from the fixture lineup and carries the hero's name
        // and its quality frame sprite.
        Assert.Equal("Xiahou", enter.position[4].heroName.text);
        Assert.Equal("frame3", enter.position[4].heroQuatity.spriteName);
        Assert.Equal("Lives: 3", enter.lifeNum.text);
        // The first click on the match button starts matching. After about a second the search
        // label shows and the cloud is at full scale.
        Host.Click(enter.eLineUpSetBun);
        Host.Frame();
        Assert.True(enter.countDown.gameObject.activeSelf);
        Host.Wait(1.1f);
        Assert.True(enter.searchLab.gameObject.activeSelf);
        Assert.Equal(Vector3.one, enter.cloud.transform.localScale);
        Host.Click(enter.exitBtn);
        Host.Frame();
        // Exiting matching shrinks the cloud back to zero scale.
        Assert.Equal(Vector3.zero, enter.cloud.transform.localScale);
        Host.Click(enter.eLineUpSetBun);
        Host.Wait(1.1f);
        // On the second attempt the search label is no longer shown after the same wait. The next
        // click then fills the enemy side.
        Assert.False(enter.searchLab.gameObject.activeSelf);
        Host.Click(enter.eLineUpSetBun);
        Host.Frame();
        Assert.Equal("Rival", enter.enemyName.text);
        // Enemy seats are read in the order 4, 3, 5, 1. Seat 1 is empty and shows an empty name.
        Assert.Equal(new[] { "Pang", "Xu", "Dian", "" }, new[] { 4, 3, 5, 1 }.Select(i => enter.ePosition[i].heroName.text));
        Assert.True(enter.fightBtn.activeSelf);
        Assert.False(enter.eLineUpSetBun.activeSelf);
        Assert.True(enter.position[4].lockSpr.gameObject.activeSelf);
        // The match countdown shows as mm:ss, from 00:00 up to 01:59.
        Assert.Matches("^0[01]:[0-5][0-9]$", enter.countDown.text);
        Host.Click(enter.fightBtn);
        Host.Frame();
        Assert.Equal(FightingWith.FairArena, GlobalModule.Instance.playerFightingWith);
        Assert.Equal("Rival", GlobalModule.Instance.fightingTargetUserNickName);
        Assert.Equal(2002, GlobalModule.Instance.fightingTargetUserId);
        // Fighting sets the global fight target and mode and loads the Fighting level. The asserts
        // that follow check the entry screen as redrawn from the battle result.
        Assert.Equal("Fighting", Application.loadedLevelName);
        Assert.True(Fair.mFairArenaBattleOverMsg.mIsWin);
        Assert.Equal("Lives: 2", enter.lifeNum.text);
        Assert.False(enter.position[4].lockSpr.gameObject.activeSelf);
        // After the result the match button is back and the fight button hidden, and seat 4 is no
        // longer locked.
        Assert.True(enter.eLineUpSetBun.activeSelf && !enter.fightBtn.activeSelf);
        Host.Click(enter.closeBtn);
        Host.Frame();
        Assert.True(Shown("FairArenaPanel(Clone)"));
    }

    [Fact]
    public void TrusteeshipLivesAndMatchingAreCheckedFirst()
    {
        FairArenaEnterManager enter = Open<FairArenaEnterManager>("FairArenaEnterManager");
        // With a need of 4 the trusteeship toggle is turned back off with the lineup tip. With a
        // need of 3 it stays on, so the fixture lineup meets 3 but not 4.
        Fair.mFairArenaProData.tTrustNeedHero = 4;
        Host.Click(enter.Trusteeship.gameObject);
        Assert.False(enter.Trusteeship.value);
        Assert.Equal("Place your heroes in the lineup first.", Tip);
        Fair.mFairArenaProData.tTrustNeedHero = 3;
        Host.Click(enter.Trusteeship.gameObject);
        Assert.True(enter.mask.activeSelf);
        // Trusteeship shows the mask and disables the match button.
        Assert.False(enter.eLineUpSetBun.GetComponent<UIButton>().isEnabled);

        // 49 gold is one short of the 50-gold price, so only the tip appears and no confirm dialog
        // opens.
        Singleton<UserDataManager>.Instance.mUserAttr.SetAttr(AttrType.ATTR_GOLD, 49);
        Host.Click(enter.AddLifeBtn);
        Assert.Equal("Not enough gold.", Tip);
        Assert.False(GlobalModule.Instance.confirmObj.activeSelf);
        Singleton<UserDataManager>.Instance.mUserAttr.SetAttr(AttrType.ATTR_GOLD, 1000);
        Host.Click(enter.AddLifeBtn);
        Assert.Equal("Spend 50 gold for one more life?", GlobalModule.Instance.confirmLabel.text);
        Host.Click(GlobalModule.Instance.confirmOkBtn);
        Host.Frame();
        // The accepted purchase raises lives from 3 to 4, and the next price asked rises to 100.
        Assert.Equal("Lives: 4", enter.lifeNum.text);
        Host.Click(enter.AddLifeBtn);
        Assert.Equal("Spend 100 gold for one more life?", GlobalModule.Instance.confirmLabel.text);
        // Setting the bought count to 2 makes the next click refuse with the cap tip.
        Fair.tBuyLifeNum = 2;
        Host.Click(enter.AddLifeBtn);
        Assert.Equal("No more lives can be bought.", Tip);

        GlobalModule.Instance.tipObj.SetActive(false);
        enter.eLineUpSetBun.GetComponent<UIButton>().isEnabled = true;
        Fair.mFairArenaTroopSeatList.Clear();
        Host.Click(enter.eLineUpSetBun);
        Assert.Equal("Place your heroes in the lineup first.", Tip);
        // Only the trust toggle and the one confirmed purchase reached the server. The refused
        // clicks and the unanswered 100-gold offer sent nothing.
        Assert.Equal(new[] { Opcodes.FAIR_ARENA_TROOP_TRUST, Opcodes.FAIR_ARENA_BUY_LIFE }, Host.Sent());
    }

    [Fact]
    public void LineUpSeatsAHeroFromItsCardTakesOneOffAndEquipsASkill()
    {
        FairArenaLineUpPanel lineUp = Open<FairArenaLineUpPanel>("FairArenaLineUpPanel");
        // 16 cards on page one of two, and page two holds the remaining 2 heroes.
        Assert.Equal("1/2", lineUp.PageNum.text);
        Assert.Equal(16, lineUp.heroList.Count);
        Host.Click(lineUp.lastPage);
        Assert.Equal("This is the first page.", Tip);
        Host.Click(lineUp.nextpage);
        Assert.Equal(new[] { "Diao", "Yuan" }, lineUp.heroList.Select(h => h.heroName.text));
        Host.Click(lineUp.nextpage);
        Assert.Equal("This is the last page.", Tip);
        Host.Click(lineUp.lastPage);

        Host.Click(lineUp.heroList[1].gameObject);
        Host.Frame();
        // Opening a card and giving up closes the info panel without seating anything.
        Host.Click("HeroInfromation(Clone)/giveUpBtn");
        // Clicking seat index 3 first makes it the target for the card chosen next.
        Host.Click(lineUp.fightHero[3].gameObject);
        Host.Click(lineUp.heroList[0].gameObject);
        Host.Frame();
        Assert.Equal("Guan", Host.Find("HeroInfromation(Clone)").GetComponent<heroInformation>().heroName.text);
        Host.Click("HeroInfromation(Clone)/shangBtn");
        Host.Frames(2);
        Assert.False(Shown("HeroInfromation(Clone)"));
        // The request carries the seat as 4 for seat index 3, followed by the hero id 101.
        Assert.Equal(new[] { 4, 101 }, Args(Opcodes.FAIL_ARENA_TROOP_UP_DOWN));
        Assert.Equal("head101", lineUp.fightHero[3].heroHead.spriteName);
        // A seated hero's card shows its lock sprite.
        Assert.True(lineUp.heroList[0].lockSpr.gameObject.activeSelf);

        Host.Click(lineUp.fightHero[2].gameObject);
        Host.Frame();
        // Clicking an occupied seat clears it. The request sends seat 3 with hero 0, and the seat
        // head falls back to the empty sprite.
        Assert.Equal(new[] { 3, 0 }, Args(Opcodes.FAIL_ARENA_TROOP_UP_DOWN));
        Assert.Equal("kong", lineUp.fightHero[2].heroHead.spriteName);
        // The cleared seat is gone from the seat list, which keeps the ids 1, 2, 4 in order.
        Assert.Equal(new[] { 1, 2, 4 }, Fair.mFairArenaTroopSeatList.Select(s => s.tId));

        Host.Click(lineUp.fightHero[0].skill2);
        Host.Frame();
        // Clicking a skill slot first sends seat 1, skill 0, slot 2, which empties that slot
        // before the skill grid opens.
        Assert.Equal(new[] { 1, 0, 2 }, Args(Opcodes.FAIL_ARENA_TROOP_SKILL_CHANGE));
        FairArenaSkill first = lineUp.skillGrid.transform.GetChild(0).GetComponent<FairArenaSkill>();
        Assert.Equal("2", first.skillNum.text);
        // The fifth offer's collider is off, so it cannot be picked.
        Assert.False(lineUp.skillGrid.transform.GetChild(4).GetComponent<BoxCollider>().enabled);
        Host.Click(first.gameObject);
        Host.Frame();
        Host.Click(lineUp.skillInstruction.GetComponent<SkillInstruction>().equipmentBtn);
        Host.Frames(2);
        // Equipping the first offer sends its skill id 101 for the same seat and slot. Its count
        // drops from 2 to 1.
        Assert.Equal(new[] { 1, 101, 2 }, Args(Opcodes.FAIL_ARENA_TROOP_SKILL_CHANGE));
        Assert.Equal("1", first.skillNum.text);
        Assert.Equal("skill101", lineUp.fightHero[0].skill2.GetComponent<UISprite>().spriteName);
        // With every illustration closed, the first offer no longer shows for the next slot
        // opened.
        foreach (IllustrationsData d in Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mIllustrationsDataDic.Values) d.tIsOpen = 0;
        Host.Click(lineUp.fightHero[1].skill1);
        Assert.False(first.gameObject.activeSelf);

        Host.Click(lineUp.backBtn);
        Host.Frame();
        FairArenaEnterManager enter = FairArenaEnterManager.instance;
        Assert.True(enter.gameObject.activeSelf);
        Assert.Equal("Guan", enter.position[1].heroName.text);
        // Going back shows the entry screen with the lineup as changed here.
        Assert.Equal("", enter.position[5].heroName.text);
    }

    [Fact]
    public void OutsideTheFreeStatusTheLineUpLocksTheTargetSeatsAndCountsDown()
    {
        FairArenaEnterManager enter = Open<FairArenaEnterManager>("FairArenaEnterManager");
        // The status push ends 90 seconds from now, in a waiting status rather than the free one.
        Host.Push(Opcodes.FAIR_ARENA_STATUS_INIT, FairArenaViewStatusEnum.FairArenaViewStatusEnumWaitStartBattleNotClick,
            TimeManager.GetEpochSyn() + 90, FairArenaOpenStatus.FairArenaOpenStatusNone);
        Host.Frame();
        Assert.True(enter.position[5].lockSpr.gameObject.activeSelf);
        Host.Click(enter.LineUpSetBun);
        Host.Frames(2);
        FairArenaLineUpPanel lineUp = FairArenaLineUpPanel.Instance;
        // The lineup locks seat index 2, disables its collider and the skill buttons, and leaves
        // seat index 3 usable.
        Assert.True(lineUp.fightHero[2].lockSpr.activeSelf);
        Assert.False(lineUp.fightHero[2].GetComponent<BoxCollider>().enabled);
        Assert.False(lineUp.fightHero[0].skill1.GetComponent<UIButton>().isEnabled);
        Assert.False(lineUp.fightHero[3].lockSpr.activeSelf);
        // About 90 seconds remain after the frames, so the countdown reads 01:20 to 01:39.
        Assert.Matches("^01:[23][0-9]$", lineUp.countDownLab.text);
    }

    [Theory]
    [InlineData(FairArenaViewStatusEnum.FairArenaViewStatusEnumWaitStartBattleNotClick, false)]
    [InlineData(FairArenaViewStatusEnum.FairArenaViewStatusEnumWaitStartBattleHasClick, true)]
    public void AWaitingStatusKeepsItsMaskAtStartAndLocksOnlyTheMatchSeats(FairArenaViewStatusEnum status, bool mask)
    {
        // The scene is opened without the two-frame settle of Open, so the pushed packets are
        // handled on its first frames.
        FairArenaEnterManager enter = Scenes.Open("FairArenaEnterManager").GetComponent<FairArenaEnterManager>();
        int now = TimeManager.GetEpochSyn();
        // The profile window closed an hour ago. The remaining values fill the rest of the profile
        // packet.
        Host.Push(Opcodes.FAIR_ARENA_PRO_INIT, now - 7200, now - 3600, HeroColorTypeEnum.HeroColorTypeEnumPurple, 5, 60, 2, 3, 30);
        Host.Push(Opcodes.FAIR_ARENA_STATUS_INIT, status, now + 90, FairArenaOpenStatus.FairArenaOpenStatusNone);
        Host.Frame();
        // The mask shows only for the status where matching was already clicked.
        Assert.Equal(mask, enter.mask.activeSelf);
        // The same status is pushed a second time before the seat locks are checked: seat 4 is
        // locked and seat 5 is not.
        Host.Push(Opcodes.FAIR_ARENA_STATUS_INIT, status, now + 90, FairArenaOpenStatus.FairArenaOpenStatusNone);
        Host.Frame();
        Assert.True(enter.position[4].lockSpr.gameObject.activeSelf);
        Assert.False(enter.position[5].lockSpr.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(0, 1, -7200, -3600, false, true)]
    [InlineData(0, 10, -7200, -3600, false, true)]
    [InlineData(0, 11, -7200, -3600, false, false)]
    [InlineData(1, 2, -7200, -3600, false, false)]
    [InlineData(0, 2, -100, 100, false, false)]
    [InlineData(0, 2, -100, 100, true, true)]
    [InlineData(0, 2, -100, 0, false, true)]
    public void RewardNeedsAnUnclaimedRankInABandOutsideTheFightWindow(int claimed, int rank, int start, int end, bool notOpenToday, bool can)
    {
        // A fresh UserDataManager gives an empty band list, so only the three bands added below
        // exist.
        Singleton<UserDataManager>.Instance = new UserDataManager();
        List<FairArenaRankRewardPro> bands = Singleton<UserDataManager>.Instance.downLoadDataManager.mFairArenaRankRewardPro;
        bands.Add(new FairArenaRankRewardPro { tId = 7, tRankMin = 1, tRankMax = 4 });
        bands.Add(new FairArenaRankRewardPro { tId = 7, tRankMin = 4, tRankMax = 11 });
        // Band id 8 covers ranks 1 to 100 but is not today's id, so it never makes rank 11
        // eligible.
        bands.Add(new FairArenaRankRewardPro { tId = 8, tRankMin = 1, tRankMax = 100 });
        int now = TimeManager.GetEpochSyn();
        Fair.tTodayFairArenaRewardId = 7;
        Fair.tIsGetTodayRankReward = claimed;
        Fair.tTodaySelfScoreRank = rank;
        Fair.mFairArenaProData.tStartTime = now + start;
        Fair.mFairArenaProData.tEndTime = now + end;
        Fair.fairArenaOpenStatus = notOpenToday ? FairArenaOpenStatus.FairArenaOpenStatusTodayNotOpen : FairArenaOpenStatus.FairArenaOpenStatusNone;
        Assert.Equal(can, Fair.IsCanGetReward());
    }

    [Fact]
    public void SkillOffersShareTheQuotaOfTheLineUpAndSkipExcludedAndLockedHeroes()
    {
        Open<FairArenaEnterManager>("FairArenaEnterManager");
        List<FairArenaSkillOffer> offers = Fair.GetFairArenaSkillOfferList(3);
        Assert.DoesNotContain(offers, o => o.mHeroNamePro.tId == 104 || o.mHeroNamePro.tId == 119);
        // Each offer's count is what remains of its quota after the lineup's use. A hero at 0
        // stays in the list with count 0.
        Assert.Equal(new[] { 2, 1, 0 }, new[] { 101, 103, 105 }.Select(id => offers.Find(o => o.mHeroNamePro.tId == id).mNum));
        Assert.Contains(Fair.GetFairArenaSkillOfferList(1), o => o.mHeroNamePro.tId == 104);
    }

    [Fact]
    public void TroopChangesMergeIntoTheSeatsAndKeepThemSortedById()
    {
        Open<FairArenaEnterManager>("FairArenaEnterManager");
        // The init packet lists seat 3 before seat 1, yet the list comes out ordered by id.
        Host.Push(Opcodes.FAIR_ARENA_TROOP_INIT, 2, 3, 6, 103, 2, 1105, 105, 0, 0, 1, 5, 110, 2, 0, 0, 0, 0);
        Host.Frame();
        Assert.Equal(new[] { 1, 3 }, Fair.mFairArenaTroopSeatList.Select(s => s.tId));
        FairArenaTroopSeat seat3 = Fair.mFairArenaTroopSeatList[1];
        Host.Push(Opcodes.FAIL_ARENA_TROOP_SKILL_CHANGE, 2, 3, 6, 104, 2, 0, 0, 1102, 102, 2, 4, 111, 2, 0, 0, 0, 0);
        Host.Frame();
        Assert.Equal(new[] { 1, 2, 3 }, Fair.mFairArenaTroopSeatList.Select(s => s.tId));
        // Same, not Equal: the change packet updates the existing seat 3 object in place, and seat
        // 2 is inserted between the others.
        Assert.Same(seat3, Fair.mFairArenaTroopSeatList[2]);
        Assert.Equal(104, seat3.mHeroNamePro.tId);
        Assert.Equal(new[] { 0, 1102 }, seat3.mFairSkillList.Select(s => s.mSkillPro.tId));
        // Seat 1, absent from the change packet, keeps the hero it got from the init packet.
        Assert.Equal(110, Fair.mFairArenaTroopSeatList[0].mHeroNamePro.tId);
    }

    [Fact]
    public void BattleOverPutsTheScoreFirstAndSkipsUnknownRewards()
    {
        Open<FairArenaEnterManager>("FairArenaEnterManager");
        // The first value 0 means a loss, and 12 is the arena score. Item 999 has no known entry.
        Host.Push(Opcodes.ARENA_BATTLE_OVER, 0, 12, 3, TableType.TABLE_TYPE_NORMA_ITEM, 999, 1, 0,
            TableType.TABLE_TYPE_ATTR, AttrType.ATTR_SILVER, 500, 3, TableType.TABLE_TYPE_HERO, 101, 1, 4);
        Host.Frame();
        FairArenaBattleOverMsg over = Fair.mFairArenaBattleOverMsg;
        Assert.False(over.mIsWin);
        // The score becomes the first reward, ahead of the packet's own rewards, and the unknown
        // item is dropped, so three entries remain.
        Assert.Equal(new[] { "Arena points 12 0", "Silver 500 3", "Guan 1 4" },
            over.mBattleRewardDataList.Select(r => r.mCard.GetName() + " " + r.mRewardNum + " " + r.tStarLv));
    }
}
