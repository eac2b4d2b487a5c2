/*
 * Sets up sample scenes for five shop and reward panels: daily discount, month card, online
 * reward, stamina info and single-recharge rewards. Each builder calls SampleUser, writes the
 * table rows and attributes its panel reads, builds the panel with Host.Build, rewires or replaces
 * some child objects, activates the panel and queues server replies. ShopReward,
 * ShopOnlineActivity and ShopPayOne build the reward rows these builders share.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// This is the single place where a reward row is made from a count and a card.
    /// </summary>
    static RewardGoodPro ShopReward(int num, ICard card)
    {
        return new RewardGoodPro(num, card);
    }

    /// <summary>The daily discount: today's row (200 gold instead of 500, 5 potions, for VIP above 2, twice a
    /// day), the refresh in 1:02:03, and the buy replies (1 then 2 bought today).</summary>
    public static GameObject DailyDiscountManager()
    {
        SampleUser();
        UserDataManager user = Singleton<UserDataManager>.Instance;
        // With only one row, GetDailyGoodsDiscountPro computes weekday % 1, which is 0, so this
        // row is today's row on every weekday.
        user.mDailyDiscountDataManager.mDailyGoodsDiscountProList.Add(new DailyGoodsDiscountPro
        {
            tNowCostGold = 200, tSrcCostGold = 500, tVipLimit = 2, tDailyCanBuyNum = 2, tShowImg = "daily_potion",
            mRewardGoodPro = ShopReward(5, new ItemPro { tId = 301, tName = "Stamina Potion", tImg = "item_potion" }),
        });
        // The refresh time is 3721 s after the synchronised epoch time taken when the scene is
        // built.
        user.mDailyRefreshManager.tDailyTimeRefresh = TimeManager.GetEpochSyn() + 3721;
        // The texture is registered under "HeroTex/" plus the row's tShowImg, "daily_potion".
        Resources.Register("HeroTex/daily_potion", new Texture { name = "daily_potion" });

        GameObject panel = Host.Build(typeof(DailyDiscountManager), "DailyDiscountManager", null, false);
        panel.SetActive(true);
        // Each reply carries the one Int32 that InitDailyGoodsDiscountCount reads as today's
        // bought count: first 1, then 2, which reaches the row's tDailyCanBuyNum of 2.
        Host.Answer(Opcodes.DAILY_GOODS_DISCOUNT_BUY, 1);
        Host.Answer(Opcodes.DAILY_GOODS_DISCOUNT_BUY, 2);
        return panel;
    }

    /// <summary>The month card inside the recharge panel: the pushed state (8 days left, 100 gold to claim
    /// today), the claim reply, own 120 / system 880 gold; the add button offers a purchase.</summary>
    public static GameObject MonthScript()
    {
        SampleUser();
        UserDataManager user = Singleton<UserDataManager>.Instance;
        DownLoadDataManger tables = user.downLoadDataManager;
        tables.mIntProDic[IntProEnum.INT_PAY_MONTH_CARD_COST] = 30;
        tables.mIntProDic[IntProEnum.INT_MONTH_CARD_ADD_GOLD] = 100;
        tables.mIntProDic[IntProEnum.IntProEnumDirectBuyingMonthCard] = 0;
        // 120 gold of the player's own, separate from the 1000 set as ATTR_GOLD by SampleUser.
        user.mUserAttr.SetAttr(AttrType.ATTR_DAILY_ATTR_CAN_USE, 120);

        GameObject recharge = Host.Build(typeof(RechargeManager), "RechargeManager", null, false);
        // The recharge panel's own month-card view is hidden, so the MonthScript built as its
        // child next is the only month card shown.
        recharge.GetComponent<RechargeManager>().monthCardView.SetActive(false);
        GameObject panel = Host.Build(typeof(MonthScript), "MonthScript", recharge.transform, false);
        MonthScript month = panel.GetComponent<MonthScript>();
        // The parent object built with the prefab is destroyed, and the field is then pointed at
        // the real RechargeManager built above.
        Object.Destroy(month.parent.gameObject);
        month.parent = recharge.GetComponent<RechargeManager>();
        // A collider plus UIButton lets NGUI deliver clicks to the buy button.
        month.buyBtn.AddComponent<BoxCollider>();
        month.buyBtn.AddComponent<UIButton>();
        // The label and the flash object move under the button so they follow it; the flash starts
        // hidden.
        month.buyBtnLab.transform.parent = month.buyBtn.transform;
        month.shan.transform.parent = month.buyBtn.transform;
        month.shan.SetActive(false);
        // The tips button is nested inside the tips panel, so hiding the panel also hides the
        // button.
        month.tipsBtn.transform.parent = month.tipsPanel.transform;
        month.tipsPanel.SetActive(false);
        month.myGold.transform.parent = month.myGoldObj.transform;
        month.sysGold.transform.parent = month.sysGoldObj.transform;
        panel.SetActive(true);
        recharge.SetActive(true);

        // The end is 7 full days plus one hour after now: 7 × 86400 + 3600 = 608400 s.
        int end = TimeManager.GetEpochSyn() + 7 * 86400 + 3600;
        // The same end time and the 100 gold are sent in the pushed state and in the claim reply.
        Host.Push(Opcodes.MONTH_CARD_INIT, end, 0, 100);
        Host.Answer(Opcodes.MONTH_CARD_GET_REWARD, end, 1, 100);
        return panel;
    }

    /// <summary>The online-reward button: a closed activity and the open one with three rewards; the next
    /// claim in 5 s; each claim reply moves the index on (pushed first) and sets the next claim time.</summary>
    public static GameObject OnlineRewardNew()
    {
        SampleUser();
        UserDataManager user = Singleton<UserDataManager>.Instance;
        int now = TimeManager.GetEpochSyn();
        List<OnlineRewardNewPro> list = user.downLoadDataManager.mOnlineRewardNewProList;
        // This activity opened 2 h ago and closed 1 h ago, so it is already over.
        list.Add(ShopOnlineActivity(now - 7200, now - 3600, "Old Chest"));
        // This activity opened 1 h ago and stays open for another day, with three reward steps.
        list.Add(ShopOnlineActivity(now - 3600, now + 86400, "Silver Bag", "Stamina Potion", "Gold Pouch"));
        user.mUserAttr.SetAttr(AttrType.ATTR_NEW_ONLINE_REWARD_INDEX, 0);
        user.mOnlineRewardDataManager.nextCanGetRewardUT_New = now + 5;

        GameObject panel = Host.Build(typeof(OnlineRewardNew), "OnlineRewardNew", null, false);
        panel.SetActive(true);
        // Each pass queues one reply to ONLINE_REWARD_GET_NEW made of two packets. The attribute
        // change sets the reward index to i first, then the reward packet sets the next claim at
        // now + 5 + 10·i, which is now + 15, + 25 and + 35.
        for (int i = 1; i <= 3; i++)
        {
            GameServer.Answer((short)Opcodes.ONLINE_REWARD_GET_NEW,
                Host.Packet(Opcodes.USER_ATTR_CHANGE, 1, AttrType.ATTR_NEW_ONLINE_REWARD_INDEX, i),
                Host.Packet(Opcodes.ONLINE_REWARD_GET_NEW, now + 5 + 10 * i));
        }
        return panel;
    }

    /// <summary>
    /// Each name becomes one reward step: item id 400 + i with count 10·(i + 1), giving 10, 20 and
    /// 30 for three names. Every step also gets the same "Extra" item, id 499, count 1.
    /// </summary>
    static OnlineRewardNewPro ShopOnlineActivity(int open, int close, params string[] goods)
    {
        OnlineRewardNewPro pro = new OnlineRewardNewPro { tOpenTime = open, tCloseTime = close };
        for (int i = 0; i < goods.Length; i++)
        {
            RuleRewardPro reward = new RuleRewardPro();
            reward.mRewardGoodProList.Add(ShopReward(10 * (i + 1), new ItemPro { tId = 400 + i, tName = goods[i], tImg = "online" + i }));
            reward.mRewardGoodProList.Add(ShopReward(1, new ItemPro { tId = 499, tName = "Extra", tImg = "extra" }));
            pro.mOnlineRewardNewInfoList.Add(new OnlineRewardNewInfo { mReward = reward });
        }
        return pro;
    }

    /// <summary>The stamina bar: pressing it shows MuscleInfo (cap 30 + 71 - 1 = 100, stamina 97, a point
    /// every 300 s, the next in 120 s, 2 of VIP 3's 5 purchases made); releasing hides it.</summary>
    public static GameObject MuscleInfo()
    {
        SampleUser();
        UserDataManager user = Singleton<UserDataManager>.Instance;
        DownLoadDataManger tables = user.downLoadDataManager;
        // The table cap of 71 is the figure the panel's summary combines with level 30.
        tables.mIntProDic[IntProEnum.INT_USER_MUSCLE_MAX_INIT] = 71;
        tables.mIntProDic[IntProEnum.INT_USER_MUSCLE_CD] = 300;
        // tBuyMuscleNum is 2 + vip for VIP levels 0–5, so the sample VIP 3 may buy 5 times.
        for (int vip = 0; vip <= 5; vip++) tables.mVipLvProList[vip] = new VipLvPro { tBuyMuscleNum = 2 + vip };
        user.mUserAttr.SetAttr(AttrType.ATTR_MUSCLE, 97);
        user.mUserAttr.SetAttr(AttrType.ATTR_MUSCLE_BUY_NUM, 2);
        // The next stamina point arrives 120 s from now.
        user.mUserAttr.tMuscleCd = TimeManager.GetEpochSyn() + 120;

        // The bar is a separate parent that receives press events; the info panel is built as its
        // child.
        GameObject bar = new GameObject("MuscleBar");
        GameObject panel = Host.Build(typeof(MuscleInfo), "MuscleInfo", bar.transform, false);
        MuscleInfo info = panel.GetComponent<MuscleInfo>();
        // The built tween object is destroyed. The panel gets its own disabled TweenScale from
        // zero, and with its scale at zero it starts out invisible.
        Object.Destroy(info.tweenScale.gameObject);
        TweenScale tween = panel.AddComponent<TweenScale>();
        tween.from = Vector3.zero;
        tween.enabled = false;
        panel.transform.localScale = Vector3.zero;
        panel.SetActive(true);
        // Press down shows the info and release calls OnRelese to hide it.
        UIEventListener.Get(bar).onPress = (go, down) =>
        {
            if (down) info.OnPress();
            else info.OnRelese();
        };
        return panel;
    }

    /// <summary>Three single-recharge rewards: gold (attribute, paid twice: done), a hero shard (3 stars)
    /// whose icon opens the hero preview, and a potion.</summary>
    public static GameObject RechBtnScript()
    {
        SampleUser();
        // Hero 103 is the third sample hero; giving it a skill gives the preview popup something
        // to show.
        HeroPro hero = Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList[103];
        hero.mSkillPro = new SkillPro { tId = 1, tSkillName = "Dragon Charge", tDesc = "Hits the front row twice." };
        Resources.Register("HeroTex/head103", new Texture { name = "head103" });
        // Registers the popup path that the shard icon opens, bound to ShowHeroSkillManager.
        Host.PopView("PopView/Lobby/ShowHeroSkill", typeof(ShowHeroSkillManager));

        // All rows hang under one root that also holds a single shared UIAtlas.
        GameObject root = new GameObject("RechargeRewards");
        GameObject lobbyAtlas = new GameObject("LobbyAtlas");
        lobbyAtlas.transform.parent = root.transform;
        UIAtlas atlas = lobbyAtlas.AddComponent<UIAtlas>();
        PayOneReward[] rewards =
        {
            ShopPayOne(2, 300, "Pay 6 once", "300 gold", new UserAttrPro { tId = AttrType.ATTR_GOLD, tName = "Gold", tImg = "icon_gold" }, 0),
            ShopPayOne(1, 1, "Pay 30 once", "A Zhao shard", new ItemPro { tId = 1103, tName = "Zhao Shard", tImg = "chip103", tType = ItemTypeEnum.ITEM_TYPE_CHIP, mHeroPro = hero }, 3),
            ShopPayOne(0, 10, "Pay 98 once", "Ten potions", new ItemPro { tId = 301, tName = "Stamina Potion", tImg = "item_potion" }, 0),
        };
        GameObject first = null;
        for (int i = 0; i < rewards.Length; i++)
        {
            GameObject row = Host.Build(typeof(RechBtnScript), "RechBtnScript" + i, root.transform, false);
            RechBtnScript btn = row.GetComponent<RechBtnScript>();
            // Each row's own atlas object is destroyed and the row is pointed at the shared atlas.
            Object.Destroy(btn.lobbyAtlas.gameObject);
            btn.lobbyAtlas = atlas;
            row.SetActive(true);
            btn.Init(rewards[i]);
            // Only the first row is returned; the others remain children of the same root.
            if (first == null) first = row;
        }
        return first;
    }

    /// <summary>
    /// Wraps one reward good, with its star level, in a rule. The rule and both description strings
    /// go into the PayOneRewardPro, and tPayNum sits next to it.
    /// </summary>
    static PayOneReward ShopPayOne(int payNum, int num, string desc, string rewardDesc, ICard card, int starLv)
    {
        RuleRewardPro rule = new RuleRewardPro();
        RewardGoodPro good = ShopReward(num, card);
        good.tStarLv = starLv;
        rule.mRewardGoodProList.Add(good);
        return new PayOneReward
        {
            tPayNum = payNum,
            mPayOneRewardPro = new PayOneRewardPro { tUserSeeDesc = desc, tRewardDesc = rewardDesc, mRuleRewardPro = rule },
        };
    }
}
