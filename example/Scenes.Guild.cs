/*
 * Builds the guild sample scenes on the shared UserDataManager singleton. SampleGuild fills the
 * position table and a four-member roster, and MemberPrefab, GuildSetting and DebrisData call
 * SampleUser and then SampleGuild before building anything. Each scene builds its panel inactive,
 * rewires or replaces the children the host made, and only then switches it on. Scripted server
 * replies are queued with Host.Answer after activation. GuildMission skips SampleGuild and seeds
 * only the task list.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The guild: position rows (1001 leader .. 4001 member) and members; the player (1001, "Me") is the leader.</summary>
    public static void SampleGuild()
    {
        UserDataManager user = Singleton<UserDataManager>.Instance;
        // Rows are stored through the dictionary indexer, so running this again replaces the rows
        // with the same ids instead of adding duplicates.
        Dictionary<int, LeaguePositionPro> positions = user.downLoadDataManager.mLeaguePositionProDic;
        // Permissions step down by rank. Leader and Vice Leader can both kick and promote, Officer
        // can only kick, and Member has neither flag set.
        positions[1001] = new LeaguePositionPro { tId = 1001, tName = "Leader", tPermissionOfKickOut = true, tPermissionOfUpPos = true };
        positions[2001] = new LeaguePositionPro { tId = 2001, tName = "Vice Leader", tPermissionOfKickOut = true, tPermissionOfUpPos = true };
        positions[3001] = new LeaguePositionPro { tId = 3001, tName = "Officer", tPermissionOfKickOut = true };
        positions[4001] = new LeaguePositionPro { tId = 4001, tName = "Member" };
        // This table must already hold rows 101 to 104 when the roster below is built, because a
        // missing key throws KeyNotFoundException.
        Dictionary<int, HeroPro> heroes = user.downLoadDataManager.heroProList;
        // Contribution times are taken relative to the current epoch time. The members therefore
        // read as 30 s, 10 min, 2 h and 3 days since their last contribution whenever the scene
        // runs.
        int now = TimeManager.GetEpochSyn();
        LeagueDataManager league = user.mLeagueDataManager;
        // The enter condition starts as every-need-agree. The GuildSetting reply later sends
        // EveryOne with the same notice and level limit.
        league.mLeague = new League { tNoticeStr = "Guild war on Friday", tLvLimit = 20, tLeagueEnterCondition = LeagueEnterConditionEnum.LeagueEnterConditionEveryNeedAgree };
        league.mLeagueUserList.Add(new LeagueUser { tUserId = 1001, tNickName = "Me", tLv = 30, tBattleEffect = 8000, tContribute = 350, tContributeSum = 900, tContributeTime = now - 30, mLeaguePositionPro = positions[1001], mHeadImgHeroPro = heroes[101] });
        league.mLeagueUserList.Add(new LeagueUser { tUserId = 1002, tNickName = "Ann", tLv = 28, tBattleEffect = 9000, tContribute = 120, tContributeSum = 700, tContributeTime = now - 600, mLeaguePositionPro = positions[2001], mHeadImgHeroPro = heroes[102] });
        // Bob (1003, Officer) is the member that every scripted reply in MemberPrefab names.
        league.mLeagueUserList.Add(new LeagueUser { tUserId = 1003, tNickName = "Bob", tLv = 25, tBattleEffect = 7000, tContribute = 80, tContributeSum = 400, tContributeTime = now - 7200, mLeaguePositionPro = positions[3001], mHeadImgHeroPro = heroes[103] });
        league.mLeagueUserList.Add(new LeagueUser { tUserId = 1004, tNickName = "Cid", tLv = 20, tBattleEffect = 6000, tContribute = 10, tContributeSum = 50, tContributeTime = now - 3 * 86400, mLeaguePositionPro = positions[4001], mHeadImgHeroPro = heroes[104] });
    }

    /// <summary>The guild panel: a member list (one MemberPrefab row per member, named by nickname) and the
    /// member detail popup; the server's replies are about Bob: his troop, promoted to 2001, demoted to 3001, kicked.</summary>
    public static GameObject MemberPrefab()
    {
        SampleUser();
        SampleGuild();
        // The panel is built inactive so that Detail's fields can be replaced and reparented
        // before the panel is switched on below.
        GameObject panel = Host.Build(typeof(GuildManager), "GuildManager", null, false);
        GuildMemberDetail detail = panel.GetComponent<GuildManager>().Detail;
        // The host-built prefab object is destroyed before the field is pointed at the hero-head
        // prefab, so it does not linger in the scene.
        Object.Destroy(detail.prefab);
        detail.prefab = Host.Prefab(typeof(GuildHeroHead), "heroHead");
        // Each label is moved under its button, so hiding or showing the button carries the label
        // with it.
        detail.shengzhiLabel.transform.parent = detail.shengzhi.transform;
        detail.jiangzhiLabel.transform.parent = detail.jiangzhi.transform;
        detail.gameObject.SetActive(false);
        // The member rows hang under a UIGrid child of the panel.
        GameObject list = new GameObject("members");
        list.transform.parent = panel.transform;
        list.AddComponent<UIGrid>();
        // The global:: qualifier is needed because the enclosing method is also named
        // MemberPrefab, and the bare name would resolve to that method.
        GameObject row = Host.Prefab(typeof(global::MemberPrefab), "member");
        // Setting the text on the template means every copy starts with "-" until Init fills it
        // in.
        row.GetComponent<global::MemberPrefab>().zhiwei.text = "-";
        panel.SetActive(true);
        // Rows are added after activation, one per roster entry in list order. Each copy is named
        // by nickname and receives its LeagueUser through SendMessage("Init").
        foreach (LeagueUser user in Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueUserList)
        {
            GameObject go = NGUITools.AddChild(list, row);
            go.name = user.tNickName;
            go.SendMessage("Init", user);
        }

        // The troop reply is a leading 103, a count of 3, and then three rows of four values.
        Host.Answer(Opcodes.LEAGUE_USER_TROOP, 103, 3, 1, 103, 25, 2500, 2, 105, 24, 2300, 3, 106, 23, 2200);
        // Bob is promoted to 2001 (Vice Leader) and demoted to 3001 (Officer). The kick reply then
        // removes 1003.
        Host.Answer(Opcodes.LEAGUE_POSITION_UP, 1003, 2001);
        Host.Answer(Opcodes.LEAGUE_POSITION_DOWN, 1003, 3001);
        Host.Answer(Opcodes.LEAGUE_KICK, 1003);
        return panel;
    }

    /// <summary>The guild settings panel: notice, three enter-condition toggles (a radio group), level limit, OK.</summary>
    public static GameObject GuildSetting()
    {
        SampleUser();
        SampleGuild();
        GameObject panel = Host.Build(typeof(GuildSetting), "GuildSetting", null, false);
        GuildSetting setting = panel.GetComponent<GuildSetting>();
        // Three toggles are made from scratch. Giving all of them group 1 makes NGUI keep at most
        // one checked at a time.
        setting.toggles = new UIToggle[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject toggle = new GameObject("toggle" + i);
            toggle.transform.parent = panel.transform;
            setting.toggles[i] = toggle.AddComponent<UIToggle>();
            setting.toggles[i].group = 1;
        }
        panel.SetActive(true);
        Host.Answer(Opcodes.LEAGUE_SET_CHANGE, "Guild war on Friday", LeagueEnterConditionEnum.LeagueEnterConditionEveryOne, 20);
        return panel;
    }

    /// <summary>The guild missions panel: one task button per guild task.</summary>
    public static GameObject GuildMission()
    {
        SampleUser();
        // The three tasks cover three states: in progress (2 of 5), complete (1 of 1) and not
        // started (0 of 3).
        List<LeagueTaskData> tasks = Singleton<UserDataManager>.Instance.mLeagueTaskDataManager.mLeagueTaskDataList;
        tasks.Add(new LeagueTaskData { tId = 1, tName = "Donate", tDesc = "Donate silver 5 times", tNowNum = 2, tNeedNum = 5 });
        tasks.Add(new LeagueTaskData { tId = 2, tName = "Boss", tDesc = "Fight the guild boss", tNowNum = 1, tNeedNum = 1 });
        tasks.Add(new LeagueTaskData { tId = 3, tName = "Exchange", tDesc = "Exchange 3 shards", tNowNum = 0, tNeedNum = 3 });
        GameObject panel = Host.Build(typeof(GuildMission), "GuildMission", null, false);
        GuildMission mission = panel.GetComponent<GuildMission>();
        // The host-built task prefab is destroyed and replaced with a DailyBtnScript prefab.
        Object.Destroy(mission.prefab);
        mission.prefab = Host.Prefab(typeof(DailyBtnScript), "task");
        panel.SetActive(true);
        return panel;
    }

    /// <summary>The guild shard exchange: three entries (two hero shards, one plain item) and the detail view;
    /// one exchange made today, so the second price row applies.</summary>
    public static GameObject DebrisData()
    {
        SampleUser();
        SampleGuild();
        UserDataManager user = Singleton<UserDataManager>.Instance;
        // The daily exchange count is set to 1 before the panel is built.
        user.mUserAttr.SetAttr(AttrType.ATTR_DAILY_CHIP_EXCHANGE_NUM, 1);
        // Price rows are keyed 1 to 3. Each later row costs more contribution (10, 20, 40), and
        // the third needs fewer shards (3 instead of 5).
        Dictionary<int, ChipExchangeNumPro> prices = user.downLoadDataManager.mChipExchangeNumProDic;
        prices[1] = new ChipExchangeNumPro { tCostContribution = 10, tCostChip = 5 };
        prices[2] = new ChipExchangeNumPro { tCostContribution = 20, tCostChip = 5 };
        prices[3] = new ChipExchangeNumPro { tCostContribution = 40, tCostChip = 3 };
        Dictionary<int, HeroPro> heroes = user.downLoadDataManager.heroProList;
        // Shards 2101 and 2102 point at hero rows 101 and 102. The Universal Shard leaves mHeroPro
        // unset, which gives the plain-item case.
        ItemPro[] items =
        {
            new ItemPro { tId = 2101, tName = "Guan Shard", tImg = "chip101", tType = ItemTypeEnum.ITEM_TYPE_CHIP, mHeroPro = heroes[101] },
            new ItemPro { tId = 2102, tName = "Zhang Shard", tImg = "chip102", tType = ItemTypeEnum.ITEM_TYPE_CHIP, mHeroPro = heroes[102] },
            new ItemPro { tId = 1999, tName = "Universal Shard", tImg = "chip1999", tType = ItemTypeEnum.ITEM_TYPE_CHIP },
        };

        GameObject panel = Host.Build(typeof(DebrisUpManager), "DebrisUpManager", null, false);
        DebrisUpManager debris = panel.GetComponent<DebrisUpManager>();
        // The global:: qualifier is needed because this method is also named DebrisData.
        GameObject entry = Host.Prefab(typeof(global::DebrisData), "entry");
        panel.SetActive(true);
        for (int i = 0; i < items.Length; i++)
        {
            // NGUITools.AddChild clones the entry template under the grid, so each of the three
            // entries is its own copy.
            GameObject go = NGUITools.AddChild(debris.grid.gameObject, entry);
            go.name = "entry" + i;
            global::DebrisData data = go.GetComponent<global::DebrisData>();
            // seatId runs 1 to 3 and is set before Init is called on the copy.
            data.seatId = i + 1;
            // Each item reaches the entry nested as mSecretShopPro.mRewardGoodPro.mCard inside a
            // new ChipExchangeData.
            data.Init(new ChipExchangeData { mSecretShopPro = new SecretShopPro { mRewardGoodPro = new RewardGoodPro { mCard = items[i] } } });
        }
        return panel;
    }
}
