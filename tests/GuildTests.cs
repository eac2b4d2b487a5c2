/*
 * Drives the guild screens: the member list and member detail, the settings form, the mission list
 * and the shard exchange. Requests are checked byte for byte against Host.Packet, and league data
 * is checked after the reply frames have run. Detail actions open a confirm dialog, and only its
 * OK button sends a request. The helpers look up members by user id, positions by id in the
 * downloaded table, and which detail action buttons are visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GuildTests
{
    static LeagueDataManager League { get { return Singleton<UserDataManager>.Instance.mLeagueDataManager; } }
    static LeagueUser Member(int id) { return League.mLeagueUserList.Find(o => o.tUserId == id); }
    /// <summary>
    /// Indexing the dictionary throws KeyNotFoundException for an id the table lacks.
    /// </summary>
    static LeaguePositionPro Position(int id) { return Singleton<UserDataManager>.Instance.downLoadDataManager.mLeaguePositionProDic[id]; }
    /// <summary>
    /// Throws when no request has been recorded, so a test that calls it expects at least one
    /// request.
    /// </summary>
    static byte[] LastRequest() { return GameServer.Requests[GameServer.Requests.Count - 1]; }

    /// <summary>
    /// Gives the visible action buttons as a space-separated list in a fixed order, up then down
    /// then kick, or "" when none shows. The theory rows compare against these strings.
    /// </summary>
    static string Buttons(GuildMemberDetail detail)
    {
        List<string> shown = new List<string>();
        if (detail.shengzhi.gameObject.activeSelf) shown.Add("up");
        if (detail.jiangzhi.gameObject.activeSelf) shown.Add("down");
        if (detail.qingli.gameObject.activeSelf) shown.Add("kick");
        return string.Join(" ", shown);
    }

    [Fact]
    public void MemberRowOpensTheDetailAndItsActionsChangeTheMember()
    {
        GuildMemberDetail detail = Scenes.Open("MemberPrefab").GetComponent<GuildManager>().Detail;
        Host.Frames(2);
        MemberPrefab me = Host.Find("GuildManager/members/Me").GetComponent<MemberPrefab>();
        MemberPrefab bob = Host.Find("GuildManager/members/Bob").GetComponent<MemberPrefab>();
        // The viewer's own row has a green time, and other rows do not get the green name color.
        Assert.Equal(Color.green, me.time.color);
        Assert.NotEqual(Color.green, bob.mingchen.color);
        Assert.Equal("Officer", bob.zhiwei.text);
        // Init with a user that has no position leaves the previous position text in place. The
        // row is then re-initialised with the real member.
        bob.SendMessage("Init", new LeagueUser { tUserId = 1003, tNickName = "Bob" });
        Assert.Equal("Officer", bob.zhiwei.text);
        bob.SendMessage("Init", Member(1003));

        Host.Click(bob.gameObject);
        // A row click sends the troop request for that user id at once and fills the name before
        // any reply arrives.
        Assert.Equal(Host.Packet(Opcodes.LEAGUE_USER_TROOP, 1003), LastRequest());
        Assert.Equal("Name Bob", detail.UserName.text);
        Assert.False(detail.gameObject.activeSelf);
        Host.Frames(2);
        // The detail appears only after the troop reply frames, with one head per hero returned.
        Assert.True(detail.gameObject.activeSelf);
        Assert.Equal(3, detail.gird.transform.childCount);
        Assert.Equal("LV 25", detail.gird.transform.GetChild(0).GetComponent<GuildHeroHead>().lvLab.text);
        Assert.Equal("up down kick", Buttons(detail));
        Assert.Equal("Promote to Vice Leader", detail.shengzhiLabel.text);

        Host.Click(detail.shengzhi.gameObject);
        Assert.Equal("Promote this member to Vice Leader?", GlobalModule.Instance.confirmLabel.text);
        // The promote click only opens the confirm dialog. The single request so far is the troop
        // request.
        Assert.Equal(1, GameServer.Requests.Count);
        Host.Click("GlobalModule/confirmObj/confirmOkBtn");
        Assert.Equal(Host.Packet(Opcodes.LEAGUE_POSITION_UP, 1003), LastRequest());
        Host.Frames(2);
        // After the reply the member points at the shared 2001 position object from the table, and
        // both button labels follow the new position.
        Assert.Same(Position(2001), Member(1003).mLeaguePositionPro);
        Assert.Equal("Promote to Leader", detail.shengzhiLabel.text);
        Assert.Equal("Demote to Officer", detail.jiangzhiLabel.text);

        Host.Click(detail.jiangzhi.gameObject);
        Host.Click("GlobalModule/confirmObj/confirmOkBtn");
        Assert.Equal(Host.Packet(Opcodes.LEAGUE_POSITION_DOWN, 1003), LastRequest());
        Host.Frames(2);
        Assert.Same(Position(3001), Member(1003).mLeaguePositionPro);

        Host.Click(detail.qingli.gameObject);
        Host.Click("GlobalModule/confirmObj/confirmOkBtn");
        Assert.Equal(Host.Packet(Opcodes.LEAGUE_KICK, 1003), LastRequest());
        // A kick hides the detail at once. The member leaves the list only after the reply,
        // leaving 3.
        Assert.False(detail.gameObject.activeSelf);
        Host.Frames(2);
        Assert.Null(Member(1003));
        Assert.Equal(3, League.mLeagueUserList.Count);
    }

    [Fact]
    public void ATroopReplyBeforeAnyMemberOpensAnEmptyDetail()
    {
        GuildMemberDetail detail = Scenes.Open("MemberPrefab").GetComponent<GuildManager>().Detail;
        // A troop reply pushed before any row click still opens the detail, and it shows no hero
        // heads.
        Host.Push(Opcodes.LEAGUE_USER_TROOP, 103, 1, 1, 103, 25, 2500);
        Host.Frames(2);
        Assert.True(detail.gameObject.activeSelf);
        Assert.Equal(0, detail.gird.transform.childCount);
    }

    [Theory]
    [InlineData(2001, 1001, "Ann", "")]
    [InlineData(1001, 2001, "Ann", "up down kick")]
    [InlineData(3001, 2001, "Ann", "")]
    [InlineData(2001, 3001, "Ann", "down kick")]
    [InlineData(3001, 3001, "Ann", "kick")]
    [InlineData(1001, 4001, "Ann", "up kick")]
    [InlineData(3001, 3001, "Me", "")]
    public void DetailButtonsFollowTheMemberAndViewerPositions(int viewer, int member, string row, string shown)
    {
        GuildMemberDetail detail = Scenes.Open("MemberPrefab").GetComponent<GuildManager>().Detail;
        // Both members get their positions before the click, because the buttons are chosen when
        // the detail opens.
        Member(1001).mLeaguePositionPro = Position(viewer);
        if (row == "Ann") Member(1002).mLeaguePositionPro = Position(member);
        Host.Click("GuildManager/members/" + row);
        Host.Frames(2);
        Assert.True(detail.gameObject.activeSelf);
        Assert.Equal(shown, Buttons(detail));
    }

    [Fact]
    public void SettingsShowTheGuildAndOkSendsTheEditedSettings()
    {
        GuildSetting setting = Scenes.Open("GuildSetting").GetComponent<GuildSetting>();
        Host.Frames(2);
        // The form starts from the league's own announcement, level and condition.
        Assert.Equal("Guild war on Friday", setting.Annoucement.value);
        Assert.Equal("20", setting.lv.value);
        Assert.True(setting.toggles[1].value);
        Host.Click("GuildSetting/toggle0");
        // Clicking toggle 0 unchecks toggle 1 because they share a group.
        Assert.False(setting.toggles[1].value);
        Host.Click("GuildSetting/btn");
        Assert.False(setting.gameObject.activeSelf);
        // OK closes the form and sends the announcement, the condition from the first toggle and
        // the parsed level.
        Assert.Equal(Host.Packet(Opcodes.LEAGUE_SET_CHANGE, "Guild war on Friday", LeagueEnterConditionEnum.LeagueEnterConditionEveryOne, 20), LastRequest());
        Host.Frames(2);
        Assert.Equal(LeagueEnterConditionEnum.LeagueEnterConditionEveryOne, League.mLeague.tLeagueEnterCondition);
    }

    [Theory]
    [InlineData(false, false, false, "7", 0)]
    [InlineData(true, true, false, "7", 1)]
    [InlineData(false, true, true, "7", 2)]
    [InlineData(false, false, true, "7", 3)]
    [InlineData(true, false, false, "", -1)]
    [InlineData(true, false, false, "ten", -1)]
    public void SettingsConditionIsTheFirstCheckedToggleAndTheLevelMustParse(bool t0, bool t1, bool t2, string lv, int condition)
    {
        GuildSetting setting = Scenes.Open("GuildSetting").GetComponent<GuildSetting>();
        Host.Frames(2);
        bool[] on = { t0, t1, t2 };
        for (int i = 0; i < 3; i++)
        {
            // Group 0 takes the toggles out of their group, so rows can check several at once or
            // none.
            setting.toggles[i].group = 0;
            setting.toggles[i].value = on[i];
        }
        setting.lv.value = lv;
        Host.Click("GuildSetting/btn");
        if (condition < 0)
        {
            Assert.Empty(GameServer.Requests);
        }
        else
        {
            // The condition is the index of the first checked toggle plus one, or 0 when none is
            // checked. For example, t1 and t2 checked gives 2.
            Assert.Equal(Host.Packet(Opcodes.LEAGUE_SET_CHANGE, "Guild war on Friday", (LeagueEnterConditionEnum)condition, 7), LastRequest());
        }
        // A level that fails to parse, empty or "ten", sends nothing and leaves the form open.
        Assert.Equal(condition < 0, setting.gameObject.activeSelf);
    }

    [Fact]
    public void MissionsShowOneButtonPerGuildTask()
    {
        GuildMission mission = Scenes.Open("GuildMission").GetComponent<GuildMission>();
        Host.Frames(2);
        // One button per guild task: three tasks give three children in order.
        Assert.Equal(3, mission.grid.transform.childCount);
        DailyBtnScript first = mission.grid.transform.GetChild(0).GetComponent<DailyBtnScript>();
        DailyBtnScript second = mission.grid.transform.GetChild(1).GetComponent<DailyBtnScript>();
        Assert.Equal("Donate", first.nameLab.text);
        Assert.Equal("2/5", first.progressLab.text);
        Assert.False(first.doneObj.activeSelf);
        Assert.True(second.doneObj.activeSelf);
    }

    [Fact]
    public void ShardEntryClickMarksItAndFillsTheExchangeDetail()
    {
        DebrisUpManager debris = Scenes.Open("DebrisData").GetComponent<DebrisUpManager>();
        Host.Frames(2);
        Assert.Equal("Guan", Host.Find("DebrisUpManager/grid/entry0/heroName").GetComponent<UILabel>().text);
        Assert.Equal("Universal Shard", Host.Find("DebrisUpManager/grid/entry2/heroName").GetComponent<UILabel>().text);
        Host.Click("DebrisUpManager/grid/entry0");
        Host.Click("DebrisUpManager/grid/entry1");
        // Clicking a second entry moves the selection, clearing the first entry's mark.
        Assert.Equal("", Host.Find("DebrisUpManager/grid/entry0/checkLab").GetComponent<UILabel>().text);
        Assert.Equal("Selected", Host.Find("DebrisUpManager/grid/entry1/checkLab").GetComponent<UILabel>().text);
        DebrisChangeManager change = debris.debrisChangeManager;
        Assert.Equal("Zhang Shard", change.heroName.text);
        Assert.Equal("Cost: 20", change.priceLab.text);
        Assert.Equal("My contribution: 350", change.myContributionLab.text);
        Assert.Equal("Exchanges today: 1", change.contributionTimes.text);
        Assert.Equal(2, debris.selectNum);
        // These values come from the fixture for the selected shard.
        Assert.Equal("x5", debris.overNumLab.text);
        Assert.Equal("Zhang Shard", debris.selectName.text);
    }

    [Fact]
    public void ShardDetailPastThePriceTableUsesTheLastRow()
    {
        DebrisUpManager debris = Scenes.Open("DebrisData").GetComponent<DebrisUpManager>();
        Host.Frames(2);
        // Five exchanges today is past the price table, so the cost comes from its last row, 40.
        Singleton<UserDataManager>.Instance.mUserAttr.SetAttr(AttrType.ATTR_DAILY_CHIP_EXCHANGE_NUM, 5);
        Host.Click("DebrisUpManager/grid/entry0");
        Assert.Equal("Cost: 40", debris.debrisChangeManager.priceLab.text);
        Assert.Equal("Exchanges today: 5", debris.debrisChangeManager.contributionTimes.text);
        Assert.Equal("x3", debris.overNumLab.text);
    }
}
