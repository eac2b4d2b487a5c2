/*
 * Drives the user data managers with fake server packets and direct field setup, then checks the
 * state they build. The areas covered are arena lists, system and GM mails with unread counts,
 * daily refresh, sign-in, star soul totals, five-star rewards and links, feature flags, AppsFlyer
 * calls and task activity rules. Most tests call Host.Reset, seed only the download table rows
 * they read through Tables, queue packets with Host.Push and let Host.Frame deliver them before
 * asserting. LoadMails is a fixture shared by both mail tests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using P = PlatEnum;
using R = UnityEngine.RuntimePlatform;
using B = MyRuntimePlatform;
using S = StrProEnum;
using F = ForceLoginServerEnum;
using A = AttrType;
using V = FiveStarRewardStatus;
using M = MailTypeEnum;
using T = MailShowTypeEnum;
using E = FeatureEnterProIdEnum;

public class DataManagerTests
{
    /// <summary>
    /// Looked up on each access instead of cached in a field, so a test always reaches the
    /// singleton's current instance and its current download tables.
    /// </summary>
    static UserDataManager User { get { return Singleton<UserDataManager>.Instance; } }
    static DownLoadDataManger Tables { get { return User.downLoadDataManager; } }

    /// <summary>
    /// Builds one arena record in packet order: user id, rank flag and nick, then fixed values
    /// around the ranking and the reward deadline, then a hero count and the hero ints. Heroes come
    /// as flat groups of four ints, so the count is heroes.Length / 4, and passing none gives count
    /// 0 with an empty array.
    /// </summary>
    static object[] Arena(int userId, int isRank, string nick, int ranking, int rewardCd, params int[] heroes)
    {
        return new object[] { userId, isRank, nick, 1, 30, 500, 9000, 2, ranking, 100, 10, 5, rewardCd,
            heroes.Length / 4, Array.ConvertAll(heroes, h => (object)h) };
    }

    [Fact]
    public void ArenaPacketsSplitRankingFromOpponentsPickOwnRecordAndSetTheGem()
    {
        Host.Reset();
        Scenes.SampleUser();
        int now = TimeManager.GetEpochSyn();
        // Four records follow the count 4, pushed out of order: the two with rank flag 1 go to the
        // ranking list and the two with flag 0 to the opponent list. Top1 is pushed last but must
        // come first, so the ranking list is expected sorted by ranking, 1 before 2.
        Host.Push(Opcodes.ARENA_INIT, 4,
            Arena(2002, 1, "Top2", 2, 0, 1, 101, 10, 1),
            Arena(1001, 0, "Me", 7, now + 100),
            Arena(3003, 0, "Rival", 9, 0, 1, 999, 5, 1, 2, 102, 6, 2),
            Arena(2001, 1, "Top1", 1, now + 50));
        Host.Frame();
        ArenaDataManager arena = User.mArenaDataManager;
        Assert.Equal(new[] { "Top1", "Top2" }, arena.mArenaRankShowDataList.ConvertAll(a => a.tNickName));
        Assert.Equal(new[] { "Me", "Rival" }, arena.mArenaShowData.ConvertAll(a => a.tNickName));
        // The record for user 1001 is expected to become the own record, and its ranking of 7
        // feeds mSelfArenaRankId.
        Assert.Same(arena.mArenaShowData[0], arena.selfArenaShowData);
        Assert.Equal(7, arena.mSelfArenaRankId);
        // Rival was pushed with two hero groups, (1, 999, 5, 1) and (2, 102, 6, 2). Only the
        // second is expected to remain, read as seat 2, level 6 and star 2.
        ArenaHero hero = Assert.Single(arena.mArenaShowData[1].mArenaHeroList);
        Assert.Equal(new[] { 2, 6, 2 }, new[] { hero.mSeatId, hero.mHeroLv, hero.mStarLv });
        // The countdown comes from the own record's deadline of now + 100, not Top1's now + 50.
        // The range allows up to two seconds to pass between the push and the read.
        Assert.InRange(arena.GetRewardCountDown(), 98, 100);
        // A deadline already five seconds past is expected to give zero rather than a negative
        // count.
        arena.mArenaAtkNumCd = now - 5;
        Assert.Equal(0, arena.GetAtkCdCountDown());

        // An extra line is expected only when tIncPrestigeScore is set, and it uses the prestige
        // attribute's table name. Row 2 therefore gives "Gem pack\nAlso gives 5 Prestige", while
        // row 1 keeps its plain text.
        Tables.mUserAttrProList[A.ATTR_PRESTIGE_SCORE] = new UserAttrPro { tName = "Prestige" };
        Tables.mArenaExchangeProList[1] = new ArenaExchangePro { tDesc = "Silver pack" };
        Tables.mArenaExchangeProList[2] = new ArenaExchangePro { tDesc = "Gem pack", tIncPrestigeScore = 5 };
        Tables.mGemProList[31] = new GemPro { tId = 31 };
        Assert.Equal(new[] { "Silver pack", "Gem pack\nAlso gives 5 Prestige" },
            arena.GetArenaExchangeShowDataList().ConvertAll(d => d.GetDesc()));
        // The exchange reply carries a gem id that is looked up in the gem table. 31 resolves to
        // the seeded row, while 99 has no row and is expected to set mGemPro to null instead of
        // keeping the earlier gem.
        Host.Push(Opcodes.ARENA_EXCHANGE, 31);
        Host.Frame();
        Assert.Same(Tables.mGemProList[31], arena.mArenaExchangeMsg.mGemPro);
        Host.Push(Opcodes.ARENA_EXCHANGE, 99);
        Host.Frame();
        Assert.Null(arena.mArenaExchangeMsg.mGemPro);
    }

    /// <summary>
    /// Seeds gold, reward rule 7 and four mail text rows, pushes four packet kinds and delivers
    /// them in one frame. System mail 104 has no text row and the reward mail's gem 8 is not
    /// seeded; the tests expect both to be left out, which leaves six mails.
    /// </summary>
    static SystemMailManager LoadMails()
    {
        Host.Reset();
        Tables.mUserAttrProList[A.ATTR_GOLD] = new UserAttrPro { tName = "Gold" };
        RuleRewardPro rule = new RuleRewardPro();
        rule.mRewardGoodProList.Add(new RewardGoodPro(500, Tables.mUserAttrProList[A.ATTR_GOLD]));
        Tables.mRuleRewardProList[7] = rule;
        foreach (SystemMailPro row in new[] { new SystemMailPro { tId = 101, tDesc = "You ranked {0}" }, new SystemMailPro { tId = 102, tDesc = "Welcome" },
            new SystemMailPro { tId = 103, tDesc = "Event", tIsNeedShowActivities = true }, new SystemMailPro { tId = 201, tDesc = "Maintenance" } })
            Tables.mSystemMailProList[row.tId] = row;
        // The count 4 is followed by four ints per mail. Mail 101 carries rule 7 and the value 3,
        // which later fills the {0} in "You ranked {0}".
        Host.Push(Opcodes.SYSTEM_MAIL_INIT, 4, 101, 0, 7, 3, 102, 0, 0, 0, 103, 0, 0, 0, 104, 0, 0, 0);
        // Each GM mail carries a time, a text row id and its own text. The 6000 mail keeps "Server
        // text" over row 102's text, while the 5000 mail is expected to show row 201's
        // "Maintenance".
        Host.Push(Opcodes.GM_SYSTEM_MAIL_INIT, 2, 5000, 201, "", 0, 6000, 102, "Server text", 0);
        // One reward mail at time 5500 carries two goods of four ints each: table type, id, amount
        // and a trailing value. Only the gold entry of 50 is expected to resolve.
        Host.Push(Opcodes.GM_REWARD_MAIL_INIT, 1, 5500, 0, "Gift", "For you", 2,
            (int)TableType.TABLE_TYPE_GEM, 8, 1, 0, (int)TableType.TABLE_TYPE_ATTR, (int)A.ATTR_GOLD, 50, 0);
        // Row 999 has no text row and is expected to be ignored. Row 102 changes to "Welcome
        // back", which shows on system mail 102 but not on the GM mail that has its own text.
        Host.Push(Opcodes.SYSTEM_MAIL_CHANGE_PRO, 2, 999, "Lost", 102, "Welcome back");
        Host.Frame();
        return User.mSystemMailManager;
    }

    [Fact]
    public void MailPacketsBuildTheSortedListAndUnreadCountsSkipActivityMails()
    {
        SystemMailManager mail = LoadMails();
        List<SystemMail> list = mail.GetSystemMailList();
        // Mails are sorted by time, newest first. The three system mails all have time 0 and are
        // expected in descending row id: 103, 102, 101. The reward mail's id reads as 5500, the
        // same as its time.
        Assert.Equal(new[] { 6000, 5500, 5000, 0, 0, 0 }, list.ConvertAll(m => m.tTime));
        Assert.Equal(new[] { 102, 5500, 201, 103, 102, 101 }, list.ConvertAll(m => m.tSystemMailProId));
        Assert.Equal(new[] { "Server text", "For you", "Maintenance", "Event", "Welcome back", "You ranked 3" },
            list.ConvertAll(m => m.GetDesc()));
        // Mail 101 exposes rule 7's own reward list object, not a copy.
        Assert.Same(Tables.mRuleRewardProList[7].mRewardGoodProList, list[5].GetRewardGoodProList());
        RewardGoodPro gold = Assert.Single(list[1].GetRewardGoodProList());
        Assert.Equal("50 Gold", gold.mRewardNum + " " + gold.mCard.GetName());

        // Five general mails are added, with only the league one opened, so that they count toward
        // the totals next to the system mails.
        foreach (M kind in new[] { M.MAIL_TYPE_ARENA_DEFEND_WIN, M.MAIL_TYPE_PLUNDER_DEFEND_LOSE, M.MAIL_TYPE_LEAGUE_WAR_WIN,
            M.MAIL_TYPE_SERVER_SEND, M.MAIL_TYPE_ARENA_DEFEND_LOSE })
            User.mMailDataManager.mMailDataList.Add(new MailData { tMailTypeEnum = kind, tIsOpen = kind == M.MAIL_TYPE_LEAGUE_WAR_WIN ? 1 : 0 });
        // Of the six system mails, 103 is an activity mail, so five count as system and one as
        // activity. Four general mails are unopened.
        Assert.Equal(new[] { "5", "1", "4" }, new[] { mail.GetSystemMailUnOpenStr(), mail.GetActivityUnOpenStr(), mail.GetGeneralMailUnOpenNumStr() });
        // Arena gets the two arena defend mails, battle gets the plunder mail and base gets the
        // server mail. League's only mail is open, so its zero shows as an empty string.
        Assert.Equal(new[] { "2", "1", "", "1" }, Array.ConvertAll(new[] { T.MAIL_SHOW_TYPE_ARENA, T.MAIL_SHOW_TYPE_BATTLE,
            T.MAIL_SHOW_TYPE_LEAGUE, T.MAIL_SHOW_TYPE_BASE }, mail.GetMainUnOpenStr));
        // Nine is five system mails plus four general ones; the activity mail is expected not to
        // add to this total.
        Assert.Equal(9, mail.GetAllMailUnOpenNum());
        // Opening marks mails read at once, before any reply arrives, so the system and activity
        // counts become empty and only the four general mails remain.
        foreach (SystemMail m in mail.GetSystemMailList()) mail.SystemMailOpen(m);
        Assert.Equal(new[] { "", "", "4" }, new[] { mail.GetSystemMailUnOpenStr(), mail.GetActivityUnOpenStr(), mail.GetAllMailUnOpenNumStr() });
    }

    /// <summary>
    /// The key is the row id for the system mail, the time for the GM mail and 5500 for the reward
    /// mail. Each case pairs a key with the opcode its open request is expected to use.
    /// </summary>
    [Theory]
    [InlineData(102, 1601)]
    [InlineData(6000, 1604)]
    [InlineData(5500, 1609)]
    public void OpeningAMailSendsOnceAndTheReplyRemovesIt(int key, int opcode)
    {
        SystemMailManager mail = LoadMails();
        // GM mails are matched by time, because row id 102 is shared by a system mail and a GM
        // mail.
        SystemMail m = mail.GetSystemMailList().Find(x => (x.mIsGm ? x.tTime : x.tSystemMailProId) == key);
        // Queues a reply to that opcode carrying the key, so the next frame delivers it.
        Host.Answer((Opcodes)opcode, key);
        // A second open of the same mail returns false and sends nothing, so exactly one request
        // goes out.
        Assert.True(mail.SystemMailOpen(m));
        Assert.False(mail.SystemMailOpen(m));
        Assert.Equal(new[] { (Opcodes)opcode }, Host.Sent());
        // The key is expected as the int at byte offset 2 of the first request.
        Assert.Equal(key, BitConverter.ToInt32(GameServer.Requests[0], 2));
        // The mail is removed only once the reply is processed, which leaves five mails, and
        // mDeleteMailId records which one was removed.
        Host.Frame();
        Assert.DoesNotContain(m, mail.GetSystemMailList());
        Assert.Equal(5, mail.GetSystemMailList().Count);
        Assert.Equal(key, mail.mSystemMailGetRewardMsg.mDeleteMailId);
    }

    /// <summary>
    /// dueIn is the refresh time relative to now. For -2*86400 - 10, three whole days are needed to
    /// pass now: due + 3*86400 = now + 86390. A due time of exactly now counts as due and moves one
    /// day, while 100 seconds ahead changes nothing.
    /// </summary>
    [Theory]
    [InlineData(-2 * 86400 - 10, 3)]
    [InlineData(0, 1)]
    [InlineData(100, 0)]
    public void DailyRefreshMovesOnByWholeDaysAndZeroesTheDayCounts(int dueIn, int days)
    {
        Host.Reset();
        int due = TimeManager.GetEpochSyn() + dueIn;
        UserDataManager u = User;
        u.mDailyRefreshManager.tDailyTimeRefresh = due;
        u.mDailyDiscountDataManager.tDailyGoodsDiscountCount = 2;
        u.mMonthCardDataManager.tIsGetReward = 1;
        u.mFairArenaDataManager.tBuyLifeNum = 3;
        u.mUserAttr.SetAttr(A.ATTR_MUSCLE_BUY_NUM, 4);
        u.mUserAttr.SetAttr(A.ATTR_DAILY_CHIP_EXCHANGE_NUM, 5);
        // Reading the sign-in list is the call expected to run the daily check.
        u.mSignInDataManager.GetSignInShowDataList();
        Assert.Equal(due + days * 86400, u.mDailyRefreshManager.tDailyTimeRefresh);
        // Any refresh zeroes all five day counters; without one, the seeded 2, 1, 3, 4, 5 stay.
        Assert.Equal(days > 0 ? new int[5] : new[] { 2, 1, 3, 4, 5 }, new[] { u.mDailyDiscountDataManager.tDailyGoodsDiscountCount,
            u.mMonthCardDataManager.tIsGetReward, u.mFairArenaDataManager.tBuyLifeNum, u.mUserAttr.GetAttr(A.ATTR_MUSCLE_BUY_NUM),
            u.mUserAttr.GetAttr(A.ATTR_DAILY_CHIP_EXCHANGE_NUM) });
    }

    /// <summary>
    /// Claimed days are expected to be sign-in id minus one, plus one when today's reward is taken:
    /// id 1 gives 0 or 1, and unclaimed id 3 gives 2. With VIP sign-in id 5, the claimed VIP count
    /// is 4 while VIP level 1 has a reward waiting, and 5 at level 0.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 1, SignInStatusEnum.SIGN_IN_STATUS_NOW, 1, 0, 1, 4)]
    [InlineData(1, 1, 1, SignInStatusEnum.SIGN_IN_STATUS_HAS_GET, 0, 1, 1, 4)]
    [InlineData(3, 0, 0, SignInStatusEnum.SIGN_IN_STATUS_NOW, 1, 2, 0, 5)]
    public void SignInPacketsListsStatusClaimedDaysAndBadges(int signInId, int claimed, int vipLv, SignInStatusEnum status,
        int badge, int days, int vipBadge, int vipDays)
    {
        Host.Reset();
        for (int i = 1; i <= 3; i++) Tables.mSignInProList[i] = new SignInPro { tId = i };
        UserAttr attr = User.mUserAttr;
        attr.SetAttr(A.ATTR_SIGN_IN_ID, signInId);
        attr.SetAttr(A.ATTR_IS_GET_SIGN_IN_REWARD, claimed);
        attr.SetAttr(A.ATTR_VIP_LV, vipLv);
        attr.SetAttr(A.ATTR_VIP_SIGN_IN_ID, 5);
        Tables.mVipSignProDic[1] = new VipSignPro();
        // The reward reply names row 2, and the VIP status packet marks a VIP reward as waiting.
        Host.Push(Opcodes.SIGN_IN_GET_REWARD, 2);
        Host.Push(Opcodes.VIP_SIGN_STATUS_INIT, (int)VipSignStatusEnum.VipSignStatusEnumWaitGetReward);
        Host.Frame();
        SignInDataManager signIn = User.mSignInDataManager;
        Assert.Same(Tables.mSignInProList[2], signIn.mSignInGetRewardMsg.mSignInPro);
        Assert.Equal(new[] { 1, 2, 3 }, signIn.GetSignInShowDataList().ConvertAll(d => d.mSignInPro.tId));
        Assert.Same(Tables.mVipSignProDic[1], Assert.Single(signIn.GetVipSignInShowDataList()).mVipSignInPro);
        Assert.Equal(status, signIn.GetSignInStatusEnum());
        Assert.Equal(new[] { badge, days, vipBadge, vipDays },
            new[] { signIn.GetWaitOpenNum(), signIn.GetHasGetRewardNum(), signIn.GetVipWaitOpenNum(), signIn.GetHasGetVipRewardNum() });
    }

    /// <summary>
    /// Builds a layer with a whole-layer atk bonus and twelve souls, where soul k gives hp k*10. It
    /// also adds two lines: souls 1 and 2 give def 7, and souls 1 and 3 give def 1000.
    /// </summary>
    static StarSoulLayerPro Layer(int fullAtk)
    {
        StarSoulLayerPro layer = new StarSoulLayerPro { additionData = new AdditionData { tAtk = fullAtk } };
        for (int k = 1; k <= 12; k++) layer.starSoulProList.Add(new StarSoulPro { additionData = new AdditionData { tHp = k * 10 } });
        layer.starSoulLineProList.Add(new StarSoulLinePro { tCostSoulId = new[] { 1, 2 }, additionData = new AdditionData { tDef = 7 } });
        layer.starSoulLineProList.Add(new StarSoulLinePro { tCostSoulId = new[] { 1, 3 }, additionData = new AdditionData { tDef = 1000 } });
        return layer;
    }

    /// <summary>
    /// Atk sums the bonuses of the layers below the current one: 100 at layer 2, 100 + 200 at layer
    /// 3 and none at layer 1, so layer 3's 5000 never counts. Hp adds the composed souls, for
    /// example 10 + 20 = 30 for slots 1 and 2. Def counts only lines whose souls are all composed,
    /// so slots 2 and 3 without slot 1 open neither line.
    /// </summary>
    [Theory]
    [InlineData(2, new[] { 1, 1, 0 }, 100, 30, 7)]
    [InlineData(3, new[] { 1, 0, 1 }, 300, 40, 1000)]
    [InlineData(1, new[] { 0, 1, 1 }, 0, 50, 0)]
    public void StarSoulTotalsEarlierLayersAndComposedSoulsAndOpenLines(int layer, int[] slots, int atk, int hp, int def)
    {
        Host.Reset();
        for (int i = 1; i <= 3; i++) Tables.mStarSoulLayerProDic[i] = Layer(i == 3 ? 5000 : i * 100);
        // Layer id, then twelve slot flags, of which only the first three vary.
        object[] body = { layer, slots[0], slots[1], slots[2], 0, 0, 0, 0, 0, 0, 0, 0, 0 };
        Host.Push(Opcodes.STAR_SOUL_LAYER_INIT, body);
        // The same packet is pushed twice to check that totals are rebuilt rather than added
        // again, which would double every value.
        Host.Push(Opcodes.STAR_SOUL_LAYER_INIT, body);
        Host.Frame();
        StarSoulDataManager soul = User.mStarSoulDataManager;
        Assert.Equal(layer, soul.mStarSoulData.tStarSoulLayerProId);
        Assert.Equal(new[] { atk, hp, def }, new[] { soul.mAdditionData.tAtk, soul.mAdditionData.tHp, soul.mAdditionData.tDef });
    }

    /// <summary>
    /// Zero means not started, a positive value means a countdown and a negative value means
    /// already claimed. The value 1 is expected to allow claiming but int.MaxValue is not.
    /// </summary>
    [Theory]
    [InlineData(0, V.FiveStarRewardStatusNotKick, false)]
    [InlineData(int.MaxValue, V.FiveStarRewardStatusCountDown, false)]
    [InlineData(1, V.FiveStarRewardStatusCountDown, true)]
    [InlineData(-1, V.FiveStarRewardStatusHasGetReward, false)]
    public void FiveStarStatusFollowsTheCountdownSign(int cd, V status, bool canGet)
    {
        Host.Reset();
        Tables.mIntProDic[IntProEnum.INT_FIVE_STAR_IS_NEED_SHOW] = 1;
        Tables.mIntProDic[IntProEnum.INT_FIVE_STAR_REWARD_ID] = 7;
        Tables.mRuleRewardProList[7] = new RuleRewardPro();
        FiveStarRewardDataManager five = new FiveStarRewardDataManager { tFiveStarGetRewardCd = cd };
        Assert.True(five.IsNeedShowFiveStar());
        Assert.Same(Tables.mRuleRewardProList[7], five.GetRuleRewardPro());
        Assert.Equal(new object[] { status, canGet }, new object[] { five.GetFiveStarRewardStatus(), five.CanGetReward() });
        // With row 7 removed the result becomes null, so the rule is looked up on each call rather
        // than kept.
        Tables.mRuleRewardProList.Remove(7);
        Assert.Null(five.GetRuleRewardPro());
    }

    /// <summary>
    /// Pelranex picks the ZGFY link only on Android with the Zgfy build. The Privezo build, the
    /// iPhone runtime and the base platform all give the iOS link.
    /// </summary>
    [Theory]
    [InlineData(P.PlatEnumBase, R.Android, B.RuntimePlatformAndroidYzzg, S.STR_PRO_FIVE_STAR_URL_IOS)]
    [InlineData(P.PlatEnumTStore, R.Android, B.RuntimePlatformBase, S.STR_PRO_FIVE_STAR_URL_TSTORE)]
    [InlineData(P.PlatEnumHGGooglePlay, R.Android, B.RuntimePlatformBase, S.STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_HG)]
    [InlineData(P.PlatEnumPelranex, R.Android, B.RuntimePlatformAndroidZgfy, S.STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_ZGFY)]
    [InlineData(P.PlatEnumPelranex, R.Android, B.RuntimePlatformAndroidPrivezo, S.STR_PRO_FIVE_STAR_URL_IOS)]
    [InlineData(P.PlatEnumPelranex, R.IPhonePlayer, B.RuntimePlatformAndroidZgfy, S.STR_PRO_FIVE_STAR_URL_IOS)]
    public void FiveStarLinkPerPlatform(P plat, R runtime, B build, S url)
    {
        Host.Reset();
        // Every string row is set to its own key name, so the returned URL shows which key was
        // picked.
        foreach (S e in Enum.GetValues(typeof(S))) Tables.mStrProDic[e] = e.ToString();
        GlobalModule.Instance.mPlatDataManager.mPlatEnum = plat;
        GlobalModule.Instance.mPlatDataManager.mMyRuntimePlatform = build;
        Application.platform = runtime;
        Assert.Equal(url.ToString(), new FiveStarRewardDataManager().GetOpenUrl());
    }

    [Fact]
    public void FeatureEnterInitReplacesAndChangeUpdatesInPlace()
    {
        Host.Reset();
        Dictionary<E, FeatureEnterData> dic = User.mFeatureEnterDataManager.mFeatureEnterDataDic;
        // The count 2 is followed by pairs of feature id and entered flag.
        Host.Push(Opcodes.FEATURE_ENTER_INIT, 2, 1, 0, 2, 1);
        Host.Frame();
        FeatureEnterData first = dic[(E)1];
        // A change packet updates entry 1 in place, keeping the same object, and adds entry 3.
        Host.Push(Opcodes.FEATURE_ENTER_CHANGE, 2, 1, 1, 3, 0);
        Host.Frame();
        Assert.Same(first, dic[(E)1]);
        Assert.Equal(new[] { 1, 1, 0 }, new[] { first.tIsEnter, dic[(E)2].tIsEnter, dic[(E)3].tIsEnter });
        // A new init replaces the dictionary's whole content, leaving only id 3.
        Host.Push(Opcodes.FEATURE_ENTER_INIT, 1, 3, 1);
        Host.Frame();
        Assert.Equal((E)3, Assert.Single(dic.Keys));
    }

    /// <summary>
    /// Launch calls are expected only on iPhone, with the app id and currency chosen by the online
    /// setting. Registration 1 logs Login plus registration with account|server id, 2 logs only
    /// Login, and the editor sends nothing. A purchase uses purchse with USD on iPhone online
    /// Privezo, the purchase event elsewhere on iPhone and charge on Android.
    /// </summary>
    [Theory]
    [InlineData("launch", R.IPhonePlayer, true, false,
        "setAppID(YOUR_APPSFLYER_ONLINE_APP_ID) setAppsFlyerKey(YOUR_APPSFLYER_DEV_KEY) trackAppLaunch() setCurrencyCode(USD)")]
    [InlineData("launch", R.IPhonePlayer, false, false,
        "setAppID(YOUR_APPSFLYER_APP_ID) setAppsFlyerKey(YOUR_APPSFLYER_DEV_KEY) trackAppLaunch() setCurrencyCode(TWD)")]
    [InlineData("launch", R.Android, false, false, "")]
    [InlineData("1", R.Android, false, false, "trackEvent(Login,) trackEvent(registration,abc|12)")]
    [InlineData("2", R.Android, false, false, "trackEvent(Login,)")]
    [InlineData("1", R.WindowsEditor, false, false, "")]
    [InlineData("9.99", R.IPhonePlayer, true, true, "purchse(9.99,USD)")]
    [InlineData("9.99", R.IPhonePlayer, false, false, "trackEvent(purchase,9.99)")]
    [InlineData("9.99", R.Android, true, true, "trackEvent(charge,9.99)")]
    public void AppsFlyerLaunchRegistrationAndPurchasePerPlatform(string call, R runtime, bool online, bool privezo, string calls)
    {
        Host.Reset();
        Application.platform = runtime;
        // Online selects the PelviZoOnline login server.
        Config.Instance = new Config { forceLoginServerEnum = online ? F.ForceLoginServerEnumPelviZoOnline : F.ForceLoginServerEnumNone };
        GlobalModule.Instance.mPlatDataManager.mMyRuntimePlatform = privezo ? B.RuntimePlatformAndroidPrivezo : B.RuntimePlatformBase;
        PlayerPrefs.SetString(MyPlayerPrefs.KEY_ACCOUNT, "abc");
        PlayerPrefs.SetInt(MyPlayerPrefs.KEY_SERVER_ID, 12);
        // Cleared so that only this call's records are compared.
        AppsFlyer.Calls.Clear();
        if (call == "launch") MyAppflyerWrap.TrackAppLaunch();
        else if (call.Contains(".")) MyAppflyerWrap.SetPurchase(call);
        else MyAppflyerWrap.SetRegisterEvent(int.Parse(call));
        // Global config and prefs are reset before the assertion, so a failing assert does not
        // leave them set for later tests.
        Config.Instance = null;
        PlayerPrefs.DeleteAll();
        Assert.Equal(calls, string.Join(" ", AppsFlyer.Calls));
    }

    /// <summary>
    /// A task is shown while its reward is untaken. It can be claimed only once the finished count
    /// reaches the needed count and the reward is still untaken, and the int form mirrors that bool
    /// as 1 or 0.
    /// </summary>
    [Theory]
    [InlineData(5, 5, 0, true, true)]
    [InlineData(4, 5, 0, true, false)]
    [InlineData(6, 5, 1, false, false)]
    public void TaskActivityShowAndClaimRules(int finished, int needed, int gotReward, bool show, bool canGet)
    {
        TaskActivity task = new TaskActivity { tFinishNum = finished, tNeedFinishNum = needed, tIsGetReward = gotReward };
        Assert.Equal(new object[] { show, canGet, canGet ? 1 : 0 }, new object[] { task.IsNeedShow(), task.IsCanGetReward(), task.GetIsCanGetRewardInt() });
    }
}
