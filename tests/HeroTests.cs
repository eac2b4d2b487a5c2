/*
 * Covers hero star-up with shards, the hero and equipment evolve panels, and the star table
 * helpers. Star-up tests select a hero in a reused picker, queue shards by clicking cards, then
 * check the progress bar, the silver cost, the stars and the request and reply. Evolve tests open
 * a slot's picker, check rows within its cost, and read the counts shown. The helpers collect
 * active children of a given component type and click cards and rows by their object paths.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests
{
    /// <summary>
    /// The picker's cards are named by zero-based index under its grid.
    /// </summary>
    const string Picker = "ChipUpManager/ChipSelectpanel(Clone)";

    static ChipUpManager OpenStarUp()
    {
        ChipUpManager chip = Scenes.Open("ChipUpManager").GetComponent<ChipUpManager>();
        Host.Frame();
        return chip;
    }

    /// <summary>The active children holding a T, in order.</summary>
    static List<T> Kids<T>(Component parent) where T : Component
    {
        List<T> list = new List<T>();
        // The foreach yields direct children only, so nested objects are not collected.
        foreach (Transform t in parent.transform)
        {
            // Inactive children are skipped, so flying copies that have been finished and hidden
            // do not count.
            if (t.gameObject.activeSelf && t.GetComponent<T>() != null) list.Add(t.GetComponent<T>());
        }
        return list;
    }

    static List<ChipUpPrefab> Chips(ChipUpManager chip)
    {
        return Kids<ChipUpPrefab>(chip.grid);
    }

    static ChipUpPrefab Chip(ChipUpManager chip, string name)
    {
        // First throws if no visible card has that name.
        return Chips(chip).First(c => c.ChipName.text == name);
    }

    /// <summary>Opens the picker and clicks the card of hero 1..4 (first page).</summary>
    static void SelectHero(int heroId)
    {
        Host.Click("ChipUpManager/selectHeroBtn");
        Host.Frames(2);
        // The card index is heroId - 1, which holds only for heroes 1 to 4 on the first page.
        Host.Click(Picker + "/grid/" + (heroId - 1));
        Host.Frame();
    }

    static int WhiteStars(ChipUpManager chip)
    {
        // Counts star sprites that are both fully opaque and white.
        return chip.star.Count(s => s.alpha == 1 && s.color == Color.white);
    }

    [Fact]
    public void StarUpSelectsAHeroQueuesShardsAndAppliesTheReply()
    {
        ChipUpManager chip = OpenStarUp();
        Assert.Equal(new[] { "Guan", "Zhang", "Ma", "Any hero" }, Chips(chip).Select(c => c.ChipName.text));
        SelectHero(1);
        Assert.False(chip.selectHeroPanel.activeSelf);
        Assert.Equal(new[] { "head101", "frame0", "chip101" }, new[] { chip.heroHead.spriteName, chip.heroBack.spriteName, chip.chipPic.spriteName });
        Assert.Equal("Guan", chip.heroName.text);
        Assert.Equal("guan", chip.heroPic.mainTexture.name);
        Assert.Equal("[00FF00]In lineup", chip.usedLab.text);
        Assert.Equal(1, WhiteStars(chip));
        Assert.Equal("20/100", chip.barText.text);
        // After selecting Guan, his own shards come first, then the "Any hero" shards, then the
        // rest.
        Assert.Equal(new[] { "Guan", "Any hero", "Zhang", "Ma" }, Chips(chip).Select(c => c.ChipName.text));

        ChipUpPrefab own = Chips(chip)[0];
        Host.Click(own.gameObject);
        Assert.Equal("10/25", own.Number.text);
        Assert.Equal("20/150", chip.barText.text);
        // One click queues 10 shards at 1000 silver each: 10 gives 10000, and removing one later
        // gives 9000.
        Assert.Equal("10000", chip.CostMoney.text);
        Host.Frame();
        Transform fly = Kids<ChipUpPrefab>(chip.tweenpanel.transform)[0].transform;
        Assert.Equal(Vector3.zero, fly.localScale);
        // Each queued click spawns a flying copy at zero scale on the tween panel's position.
        Assert.Equal(chip.tweenpanel.transform.position, fly.position);
        Host.Click(own.NotUse.gameObject);
        Assert.Equal("9/25", own.Number.text);
        Assert.Equal("9000", chip.CostMoney.text);
        Assert.Equal(2, WhiteStars(chip));
        Host.Frames(80);
        // After 80 frames the bar has eased to 10/150 and the flying copies are gone.
        Assert.Equal(10 / 150.0, chip.bar.value, 3);
        Assert.Empty(Kids<ChipUpPrefab>(chip.tweenpanel.transform));

        Host.Click("ChipUpManager/confirmBtn");
        // The recorded request is compared with the expected dump from Host.Describe.
        Assert.Equal("HERO_UP_STAR_2 01-00-00-00-01-00-00-00-D1-07-00-00-09-00-00-00", Host.Describe(GameServer.Requests.Last()));
        Host.Frames(2);
        UserDataManager user = Singleton<UserDataManager>.Instance;
        Assert.Equal(2, user.mHeroDataList[1].mOfficerStarPro.tId);
        Assert.Equal(20, user.mHeroDataList[1].tStarExp);
        Assert.Equal(15, user.mKitBagDataManager.mItemDataList[2001].tNum);
        Assert.Equal(40000, user.mUserAttr.GetAttr(AttrType.ATTR_SILVER));
        Assert.Equal("20/150", chip.barText.text);
        Assert.Equal("0", chip.CostMoney.text);
        // The reply sets the new star and exp, the shard and silver counts, and resets the queue,
        // so the own card reads 0/15.
        Assert.Equal("0/15", Chips(chip)[0].Number.text);
    }

    [Fact]
    public void PickerMarksHeroesInUseSwipesPagesAndIsReused()
    {
        ChipUpManager chip = OpenStarUp();
        Host.Click("ChipUpManager/selectHeroBtn");
        Host.Frames(2);
        GameObject picker = chip.selectHeroPanel;
        UIGrid grid = picker.GetComponent<ChipSelectHero>().grid;
        List<ChipheroPrefab> cards = Kids<ChipheroPrefab>(grid);
        Assert.Equal(new[] { "Guan", "Zhang", "Zhao", "Ma" }, cards.Select(c => c.heroName.text));
        Assert.Equal(new[] { true, false, true, false }, cards.Select(c => c.IsUsed.activeSelf));

        GameObject right = Host.Find(Picker + "/grid/2");
        Host.Press(right, true);
        Host.Press(right, false);
        Host.Frame();
        Assert.Equal(new[] { "Huang", "Zhuge" }, Kids<ChipheroPrefab>(grid).Select(c => c.heroName.text));
        GameObject left = Host.Find(Picker + "/grid/4");
        Host.Press(left, true);
        Host.Press(left, false);
        Host.Frame();
        Assert.Equal(4, Kids<ChipheroPrefab>(grid).Count);

        Host.Click(Picker + "/closeBtn");
        Assert.False(picker.activeSelf);
        Host.Click("ChipUpManager/selectHeroBtn");
        Host.Frame();
        Assert.Same(picker, chip.selectHeroPanel);
        Assert.True(picker.activeSelf);
        Assert.Single(Kids<ChipSelectHero>(chip));
    }

    [Theory]
    [InlineData(1, "Guan", "10/25", false)]    // ten a click
    [InlineData(1, "Zhang", "8/8", false)]     // all owned
    [InlineData(2, "Zhang", "5/8", false)]     // 45/50: 5 left to the next star
    [InlineData(3, "Any hero", "0/12", true)]  // full star: the tip only
    public void AShardClickQueuesUpToTheCap(int heroId, string card, string number, bool tip)
    {
        ChipUpManager chip = OpenStarUp();
        // The hero is selected first because the cap depends on that hero's star progress.
        SelectHero(heroId);
        ChipUpPrefab shard = Chip(chip, card);
        Host.Click(shard.gameObject);
        Assert.Equal(number, shard.Number.text);
        Assert.Equal(tip, GlobalModule.Instance.tipObj.activeSelf);
    }

    [Theory]
    [InlineData(3, "1/1", 1.0, 6, true)]     // star 6: pinned full
    [InlineData(2, "45/50", 0.9, 0, false)] // no star: the whole total toward star 1
    public void ProgressAtFullStarAndBelowStarOne(int heroId, string text, double bar, int stars, bool full)
    {
        ChipUpManager chip = OpenStarUp();
        SelectHero(heroId);
        // Row 2's 0.9 is 45 / 50 of the way to star one. Row 3 at star 6 is pinned at 1/1.
        Assert.Equal(text, chip.barText.text);
        Assert.Equal(bar, (double)chip.bar.value, 3);
        Assert.Equal(stars, WhiteStars(chip));
        Assert.Equal(full, chip.isFull);
    }

    [Fact]
    public void RemoveWithNothingQueuedDoesNothing()
    {
        ChipUpManager chip = OpenStarUp();
        SelectHero(1);
        ChipUpPrefab own = Chips(chip)[0];
        Host.Click(own.NotUse.gameObject);
        // Removing with nothing queued keeps 0, leaves the bar unchanged and adds no experience.
        Assert.Equal("0/25", own.Number.text);
        Assert.Equal("20/100", chip.barText.text);
        Assert.Equal(0, chip.Experience);
    }

    [Theory]
    [InlineData(50000, false)] // nothing queued
    [InlineData(9999, true)]   // 10 shards cost 10000
    public void ConfirmSendsNothingWithoutShardsOrSilver(int silver, bool queue)
    {
        ChipUpManager chip = OpenStarUp();
        Singleton<UserDataManager>.Instance.mUserAttr.SetAttr(AttrType.ATTR_SILVER, silver);
        SelectHero(1);
        // Only the second row queues the 10 shards, which cost 10000 against 9999 silver.
        if (queue) Host.Click(Chips(chip)[0].gameObject);
        Host.Click("ChipUpManager/confirmBtn");
        // Both rows send nothing. Only the silver shortfall shows a tip.
        Assert.Empty(Host.Sent());
        Assert.Equal(queue, GlobalModule.Instance.tipObj.activeSelf);
    }

    static HeroEvolveManager OpenEvolve()
    {
        HeroEvolveManager manager = Scenes.Open("EvolvePosition").GetComponent<HeroEvolveManager>();
        Host.Frame();
        return manager;
    }

    static void ClickRow(int row)
    {
        // Rows are addressed by index under the grid, and the click goes to each row's SelectBtn.
        Host.Click("HeroEvolve/heroList/grid/" + row + "/SelectBtn");
    }

    static string Checked(HeroEvolveManager manager)
    {
        // A row counts only when it is checked and its check mark is enabled.
        return string.Join(",", manager.heroList.evolveList.Where(r => r.isChecked && r.Check.enabled).Select(r => r.heroData.tHeroId));
    }

    [Fact]
    public void HeroOfferOpensThePickerAndHandsBackTheCheckedHeroes()
    {
        HeroEvolveManager manager = OpenEvolve();
        // The slot label compares the number of fitting heroes, 3, with the cost, 2.
        Assert.Equal("3/2", Host.Find("HeroEvolve/step1/hero1/laber").GetComponent<UILabel>().text);
        Host.Click("HeroEvolve/step1/hero1");
        Host.Frame();
        Assert.False(manager.step1.activeSelf);
        Assert.Equal(new[] { 3, 5, 6 }, manager.heroList.evolveList.Select(r => r.heroData.tHeroId));
        // Hero 5 is checked before any click.
        Assert.Equal("5", Checked(manager));
        Assert.False(manager.Tip.gameObject.activeSelf);
        ClickRow(2);
        Host.Click("HeroEvolve/heroList/SelectBtn");
        Assert.True(manager.step1.activeSelf);
        Assert.False(manager.heroList.gameObject.activeSelf);
        // Confirming hands back the checked ids in list order and returns to step 1.
        Assert.Equal(new[] { 5, 6 }, manager.list);

        Host.Click("HeroEvolve/step1/hero3");
        Host.Frame();
        // The third slot shows the tip instead of opening a picker.
        Assert.True(manager.Tip.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("hero1", 2, 0, "5,6")] // cost 2: a third is refused
    [InlineData("hero2", 0, 1, "2")]   // cost 1: the new pick swaps
    public void ChoosingSwapsAtCostOneAndCapsAbove(string slot, int first, int second, string expected)
    {
        HeroEvolveManager manager = OpenEvolve();
        Host.Click("HeroEvolve/step1/" + slot);
        Host.Frame();
        ClickRow(first);
        ClickRow(second);
        Assert.Equal(expected, Checked(manager));
    }

    /// <summary>
    /// The owned count is wrapped in red only when it is below the cost. 5/5 and 4/3 stay plain.
    /// </summary>
    [Theory]
    [InlineData(true, 2, 5, "[FF0000]2[-]/5")]
    [InlineData(true, 5, 5, "5/5")]
    [InlineData(false, 1, 3, "[FF0000]1[-]/3")]
    [InlineData(false, 4, 3, "4/3")]
    public void CountsShortOfTheCostShowRed(bool equip, int own, int need, string expected)
    {
        HeroEvolveManager manager = OpenEvolve();
        ItemPro ore = new ItemPro { tId = 3102, tName = "Iron ore", tImg = "ore" };
        EvolvePosition slot = Host.Find(equip ? "EquipEvolve/step1/equip" : "HeroEvolve/step1/item").GetComponent<EvolvePosition>();
        if (equip) slot.Init(new EquipTurnShowData { tOwnNum = own, offerPro = new EquipTurnOfferPro { mCard = ore, tNum = need } });
        else slot.Init(new HeroOfferShowData { mCard = new ItemData { mItemPro = ore }, mNowNum = own, mCostNum = need });
        Host.Click(slot.gameObject);
        Assert.Equal(expected, slot.laber.text);
        // Equipment shows the count in its own sub-panel, while hero offers use the manager's
        // label.
        UILabel shown = equip ? slot.equipment_Evolve.equipNum : manager.equipNum;
        Assert.True(shown.gameObject.activeInHierarchy);
        Assert.Equal(expected, shown.text);
        Assert.Equal("Iron ore", (equip ? slot.equipment_Evolve.equipName : manager.equipName).text);
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(9, 0)]
    [InlineData(10, 1)]
    [InlineData(29, 1)]
    [InlineData(30, 2)]
    [InlineData(60, 3)]
    [InlineData(1000, 3)]
    public void StarTableSumsAndLevels(int exp, int level)
    {
        Singleton<UserDataManager>.Instance = new UserDataManager();
        Dictionary<int, OfficerStarPro> table = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList;
        // Levels 1 to 3 need 10, 20 and 30 exp, giving running totals of 0, 10, 30 and 60.
        for (int i = 1; i <= 3; i++) table[i] = new OfficerStarPro { tId = i, tUplvNeedExp = 10 * i };
        // ReturnLv gives the highest level whose total is reached: 29 gives 1 and 30 gives 2. Exp
        // past the table stays at 3.
        Assert.Equal(level, OfficerStarPro.ReturnLv(exp));
        Assert.Equal(new[] { 0, 10, 30, 60 }[level], OfficerStarPro.GetAllExperience(level));
    }
}
