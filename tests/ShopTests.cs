/*
 * Tests drive the daily discount, month card, online reward, stamina info and recharge reward
 * widgets through opened scenes, simulated clicks, presses and waits, and scripted server replies.
 * They check both the labels shown and the opcodes recorded by Host.Sent, which separates
 * client-side refusals from real requests. Player state is set directly on the UserDataManager
 * singleton before frames run. xUnit builds a new instance for each test and disposes it
 * afterwards, so Dispose clears the server time offset and the recorded billing purchases that one
 * test could otherwise leak into the next. Time-based labels are matched with patterns that accept
 * a one-second tick between setup and the check.
 */
using System;
using UnityEngine;
using Xunit;

public class ShopTests : IDisposable
{
    /// <summary>
    /// Shorthand for the shared player data singleton that the tests mutate.
    /// </summary>
    static UserDataManager User { get { return Singleton<UserDataManager>.Instance; } }

    public void Dispose()
    {
        TimeManager.tServerTimeOffset = 0;
        Billing.Purchases.Clear();
    }

    [Fact]
    public void DailyDiscountShowsTodaysRowAndBuysThroughTheConfirmBox()
    {
        DailyDiscountManager daily = Scenes.Open("DailyDiscountManager").GetComponent<DailyDiscountManager>();
        Host.Frames(2);
        Assert.Equal("200", daily.nowPriceLab.text);
        Assert.Equal("500", daily.everPriceLab.text);
        Assert.Equal("0/2", daily.buyNumlab.text);
        Assert.Equal("For VIP above 2", daily.vipLimitLab.text);
        Assert.Equal("Stamina Potion", daily.discountNamelab.text);
        Assert.Equal("item_potion", daily.item.icon.spriteName);
        Assert.Equal("5", daily.item.numLab.text);
        Assert.Equal("daily_potion", daily.heroTex.mainTexture.name);
        // The pattern accepts either second because the clock can tick between scene setup and
        // this read.
        Assert.Matches(@"^Resets in 01:02:0[23]$", daily.countDownLab.text);

        // Pressing buy sends only a tracking opcode and opens the confirm box; the purchase opcode
        // goes out only after OK is pressed.
        Host.Click(daily.buyBtn);
        Assert.Equal(new[] { Opcodes.BUY_ACTION_TRACT_CLICK }, Host.Sent());
        Assert.Equal("Spend 200 gold to buy 5 x Stamina Potion?", GlobalModule.Instance.confirmLabel.text);
        Host.Click(GlobalModule.Instance.confirmOkBtn);
        Assert.Equal(Opcodes.DAILY_GOODS_DISCOUNT_BUY, Host.Sent()[1]);
        Host.Frames(2);
        Assert.Equal("1/2", daily.buyNumlab.text);
        Assert.Equal("Purchase complete.", GlobalModule.Instance.tipLabel.text);
    }

    [Theory]
    [InlineData(2, 0, 1000, "DailyDiscount_ShowTip_VipNotConform")]
    [InlineData(3, 2, 1000, "DailyDiscount_ShowTip_BuyTimesNotEnough")]
    [InlineData(3, 1, 199, "GlobalModule_GoldNotEnough")]
    public void DailyDiscountRefusesWithATip(int vip, int bought, int gold, string tip)
    {
        DailyDiscountManager daily = Scenes.Open("DailyDiscountManager").GetComponent<DailyDiscountManager>();
        User.mUserAttr.SetAttr(AttrType.ATTR_VIP_LV, vip);
        User.mUserAttr.SetAttr(AttrType.ATTR_GOLD, gold);
        User.mDailyDiscountDataManager.tDailyGoodsDiscountCount = bought;
        Host.Frames(2);
        Host.Click(daily.buyBtn);
        Assert.Empty(Host.Sent());
        Assert.False(GlobalModule.Instance.confirmObj.activeSelf);
        Assert.Equal(LabelDescManager.GetStr(tip), GlobalModule.Instance.tipLabel.text);
    }

    [Fact]
    public void MonthCardPushShowsTheCardAndTheClaimReplyTheClaimedState()
    {
        MonthScript month = Scenes.Open("MonthScript").GetComponent<MonthScript>();
        Host.Frames(2);
        Assert.Equal("Pay 30 for the month card and get 100 gold.", month.descLab.text);
        Assert.Equal("X100", month.pNumLab.text);
        Assert.Equal("Days left: 8", month.timeLabel.text);
        Assert.Equal("Claim", month.buyBtnLab.text);
        Assert.True(month.shan.activeSelf);
        Assert.Equal("My gold: 120", month.myGold.text);
        Assert.Equal("System gold: 880", month.sysGold.text);

        Host.Click(month.buyBtn);
        Assert.Equal(new[] { Opcodes.MONTH_CARD_GET_REWARD }, Host.Sent());
        Host.Frames(2);
        Assert.True(month.tipsPanel.activeSelf);
        Assert.Equal("Claimed", month.buyBtnLab.text);
        Assert.False(month.buyBtn.GetComponent<UIButton>().isEnabled);
        // Host.Click returns false here because the button has been disabled after the claim
        // reply.
        Assert.False(Host.Click(month.buyBtn));
    }

    [Theory]
    [InlineData(0, 0, "Buy", true)]
    [InlineData(-60, 1, "Buy", true)]
    [InlineData(86400, 1, "Claimed", false)]
    public void MonthCardButtonFollowsTheCardState(int endIn, int claimed, string label, bool enabled)
    {
        MonthScript month = Scenes.Open("MonthScript").GetComponent<MonthScript>();
        Host.Push(Opcodes.MONTH_CARD_INIT, endIn == 0 ? 0 : TimeManager.GetEpochSyn() + endIn, claimed, 100);
        Host.Frames(2);
        Assert.Equal(label, month.buyBtnLab.text);
        Assert.Equal(enabled, month.buyBtn.GetComponent<UIButton>().isEnabled);
        Assert.False(month.shan.activeSelf);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void MonthCardPurchaseUnpaidGrantsNothing(int directBuy)
    {
        MonthScript month = Scenes.Open("MonthScript").GetComponent<MonthScript>();
        // With direct buying set to 1 the click opens the month card view and hides both gold
        // boxes; with 0 it opens a confirm box whose OK records a "month_card" billing purchase.
        User.downLoadDataManager.mIntProDic[IntProEnum.IntProEnumDirectBuyingMonthCard] = directBuy;
        Host.Push(Opcodes.MONTH_CARD_INIT, 0, 0, 100);
        Host.Frames(2);
        Host.Click(month.buyBtn);
        Assert.Equal(directBuy == 1, month.parent.monthCardView.activeSelf);
        Assert.Equal(directBuy == 0, GlobalModule.Instance.confirmObj.activeSelf);
        Assert.Equal(directBuy == 1, !month.myGoldObj.activeSelf && !month.sysGoldObj.activeSelf);
        if (directBuy == 0) Host.Click(GlobalModule.Instance.confirmOkBtn);
        Host.Frames(2);
        Assert.Equal(directBuy == 0 ? new[] { "month_card" } : new string[0], Billing.Purchases.ToArray());
        // Neither path sends a packet or changes the card status, because no payment has been
        // confirmed.
        Assert.Empty(Host.Sent());
        Assert.Equal(MonthCardStatusEnum.MonthCardStatusEnumHasNot, User.mMonthCardDataManager.GetMonthCardStatusEnum());
        Assert.Equal("Buy", month.buyBtnLab.text);
    }

    [Fact]
    public void OnlineRewardClaimsOnlyAtZeroAndTheReplyShowsTheNextReward()
    {
        OnlineRewardNew online = Scenes.Open("OnlineRewardNew").GetComponent<OnlineRewardNew>();
        Host.Frames(2);
        Assert.Equal("online0", online.goodsSpr.spriteName);
        Assert.Matches("^00:0[45]$", online.CDtimeLab.text);
        Assert.False(online.lightSpr.gameObject.activeSelf);
        Host.Click(online.gameObject);
        // Clicking while the countdown is still running sends nothing.
        Assert.Empty(Host.Sent());

        // Waiting 5.5 seconds takes the roughly five-second countdown past zero, so the label
        // switches and the highlight appears.
        Host.Wait(5.5f);
        Assert.Equal("Ready to claim", online.CDtimeLab.text);
        Assert.True(online.lightSpr.gameObject.activeSelf);
        Host.Click(online.gameObject);
        Assert.Equal(new[] { Opcodes.ONLINE_REWARD_GET_NEW }, Host.Sent());
        // The tip shows as soon as the request is sent, before the reply raises the reward index
        // to 1.
        Assert.Equal("You received 10 x Silver Bag.", GlobalModule.Instance.tipLabel.text);
        Host.Frames(2);
        Assert.Equal(1, User.mUserAttr.GetAttr(AttrType.ATTR_NEW_ONLINE_REWARD_INDEX));
        Assert.Equal("online1", online.goodsSpr.spriteName);
        Assert.False(online.lightSpr.gameObject.activeSelf);
    }

    [Fact]
    public void OnlineRewardPastTheLastRewardHidesTheButton()
    {
        OnlineRewardNew online = Scenes.Open("OnlineRewardNew").GetComponent<OnlineRewardNew>();
        User.mUserAttr.SetAttr(AttrType.ATTR_NEW_ONLINE_REWARD_INDEX, 2);
        // A next-claim time of 0 makes the reward claimable at once.
        User.mOnlineRewardDataManager.nextCanGetRewardUT_New = 0;
        GameServer.Reset();
        // The fake server is reset and wired to the packet receiver so the scripted reply raises
        // the index to 3, past the last reward, and then sends the claim result.
        GameServer.Connect(Singleton<PacketManager>.Instance.Receive);
        GameServer.Answer((short)Opcodes.ONLINE_REWARD_GET_NEW,
            Host.Packet(Opcodes.USER_ATTR_CHANGE, 1, AttrType.ATTR_NEW_ONLINE_REWARD_INDEX, 3),
            Host.Packet(Opcodes.ONLINE_REWARD_GET_NEW, 0));
        Host.Frames(2);
        Assert.Equal("online2", online.goodsSpr.spriteName);
        Host.Click(online.gameObject);
        Host.Frames(2);
        Assert.False(online.gameObject.activeSelf);
    }

    [Fact]
    public void MuscleInfoRefreshesEachSecondWhilePressed()
    {
        MuscleInfo info = Scenes.Open("MuscleInfo").GetComponent<MuscleInfo>();
        GameObject bar = info.transform.parent.gameObject;
        Host.Frames(2);
        Host.Press(bar, true);
        // Pressing the bar shows the info at full scale, and releasing it shrinks it to zero.
        Assert.Equal(Vector3.one, info.transform.localScale);
        Assert.Equal("Stamina bought today: 2/5", info.buyNumLabel.text);
        Assert.Equal("One point every 05 min", info.resumeNeedTimeLabel.text);
        Assert.Matches(@"^Next point in: 00:(02:00|01:59)$", info.resumeTimeLabel.text);
        Assert.Matches(@"^Full stamina in: 00:(12:00|11:59)$", info.allResumeTimeLabel.text);
        Assert.StartsWith("Current time: ", info.currentTimeLabel.text);

        User.mUserAttr.SetAttr(AttrType.ATTR_MUSCLE_BUY_NUM, 3);
        // A change made while pressed shows within one refresh, so 1.1 seconds is enough to
        // display 3/5.
        Host.Wait(1.1f);
        Assert.Equal("Stamina bought today: 3/5", info.buyNumLabel.text);
        Host.Press(bar, false);
        Assert.Equal(Vector3.zero, info.transform.localScale);
        User.mUserAttr.SetAttr(AttrType.ATTR_MUSCLE_BUY_NUM, 4);
        // After release the refresh stops, so the later value 4 is not shown even two seconds on.
        Host.Wait(2f);
        Assert.Equal("Stamina bought today: 3/5", info.buyNumLabel.text);
    }

    [Theory]
    [InlineData(97, -10, "00:10:00")]
    [InlineData(100, 1000, "00:00:00")]
    public void MuscleTimeToFullIsZeroAtTheCap(int muscle, int cdIn, string full)
    {
        MuscleInfo info = Scenes.Open("MuscleInfo").GetComponent<MuscleInfo>();
        User.mUserAttr.SetAttr(AttrType.ATTR_MUSCLE, muscle);
        User.mUserAttr.tMuscleCd = TimeManager.GetEpochSyn() + cdIn;
        Host.Press(info.transform.parent.gameObject, true);
        Assert.Equal("Full stamina in: " + full, info.allResumeTimeLabel.text);
    }

    [Fact]
    public void RechargeRewardButtonsShowTheRewardAndTheShardIconOpensTheHero()
    {
        RechBtnScript gold = Scenes.Open("RechBtnScript").GetComponent<RechBtnScript>();
        Host.Frames(2);
        Transform root = gold.transform.parent;
        RechBtnScript shard = root.FindChild("RechBtnScript1").GetComponent<RechBtnScript>();
        RechBtnScript potion = root.FindChild("RechBtnScript2").GetComponent<RechBtnScript>();
        Assert.Equal("Pay 6 once", gold.nameLab.text);
        Assert.Equal("300 gold", gold.explanLab.text);
        Assert.Equal("icon_gold", gold.img.spriteName);
        // The gold reward keeps the lobby atlas, while the potion reward's icon is drawn from the
        // kit bag atlas.
        Assert.Same(gold.lobbyAtlas, gold.img.atlas);
        Assert.Same(KitBagAtlasManager.Instance.kitBagAtlas, potion.img.atlas);
        Assert.True(gold.DoneSprite.gameObject.activeSelf);
        Assert.False(shard.DoneSprite.gameObject.activeSelf);

        // Clicking the potion icon opens no hero popup, so Find throws; only the shard icon opens
        // one.
        Host.Click(potion.img.gameObject);
        Host.Frames(1);
        Assert.Throws<ArgumentException>(() => Host.Find("ShowHeroSkill(Clone)"));
        Host.Click(shard.img.gameObject);
        Host.Frames(1);
        ShowHeroSkillManager pop = Host.Find("ShowHeroSkill(Clone)").GetComponent<ShowHeroSkillManager>();
        Assert.Equal("Zhao", pop.heroName.text);
        Assert.Equal("head103", pop.heroTex.mainTexture.name);
        Assert.Equal("Dragon Charge", pop.skillName.text);
        // Three of the six star sprites are active.
        Assert.Equal(new[] { true, true, true, false, false, false },
            Array.ConvertAll(pop.star, s => s.gameObject.activeSelf));
    }
}
