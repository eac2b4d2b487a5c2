/*
 * Drives game scenes through a test host with xUnit. Scenes.Open builds a scene, and Host.Frame
 * and Host.Wait advance engine frames and time. Host.Click presses a button by its object path and
 * returns a flag the tests assert on. Host.Find looks up an object by path, and the tests treat a
 * missing object as an ArgumentException. Several tests shift TimeManager.tServerTimeOffset to
 * simulate server time passing.
 */
using System;
using UnityEngine;
using Xunit;

public class ActivityTests : IDisposable
{
    public void Dispose()
    {
        // xUnit builds a new instance for each test and disposes it afterwards, so a server time
        // offset set by one test goes back to 0 before the next test runs.
        TimeManager.tServerTimeOffset = 0;
    }

    static T Open<T>(string scene) where T : Component
    {
        // One frame runs before the panel is returned, so the assertions see the state after that
        // first frame rather than straight after opening.
        T panel = Scenes.Open(scene).GetComponent<T>();
        Host.Frame();
        return panel;
    }

    [Fact]
    public void MapAttackTakesTheCityAndMovesTheMarker()
    {
        CountryWarManager map = Open<CountryWarManager>("CountryWarManager");
        Assert.Equal(map.cityBtns[6].transform.position, map.moveObj.transform.position);
        // cityBtns is zero-based, so city4 is cityBtns[3], while playPos holds the city number:
        // after the attack it must read 4, and the marker must sit on that button.
        map.playPos = 1;
        Host.Click("CountryWarManager/city4");
        Host.Frame();
        // The attack button on the tips panel must accept the click; the city then belongs to Wei,
        // shows the wei01 sprite and the tips panel closes.
        Assert.True(Host.Click("CountryWarManager/tips/attackBtn"));
        Assert.Equal(CityManager.Country.Wei, map.cityBtns[3].country);
        Assert.Equal("wei01", map.cityBtns[3].img.spriteName);
        Assert.Equal(4, map.playPos);
        Assert.Equal(map.cityBtns[3].transform.position, map.moveObj.transform.position);
        Assert.False(map.tips.activeSelf);
    }

    // From city 7 (Wu, in range of 4 and 8): 4 is Shu in range, 9 is Wu out of range, 1 is Wei out of range.
    [Theory]
    [InlineData(4, true, false)]
    [InlineData(9, false, true)]
    [InlineData(1, false, false)]
    public void CityClickFollowsRangeAndCountry(int city, bool attack, bool defend)
    {
        CountryWarManager map = Open<CountryWarManager>("CountryWarManager");
        Host.Click("CountryWarManager/city" + city);
        Host.Frame();
        // The map's tips panel opens only when attacking or defending is possible; otherwise the
        // global tip object is shown instead, and the test stops there.
        Assert.Equal(attack || defend, map.tips.activeSelf);
        Assert.Equal(!(attack || defend), GlobalModule.Instance.tipObj.activeSelf);
        if (!map.tips.activeSelf) return;
        Assert.Equal(attack, map.mCityTipsScript.attackBtn.isEnabled);
        // The defence click must report true only in the defending row; playPos then moves to the
        // clicked city (9) and otherwise stays at 7.
        Assert.Equal(defend, Host.Click("CountryWarManager/tips/defenseBtn"));
        Assert.Equal(defend ? city : 7, map.playPos);
        // Even in the row where city 4 can be attacked, only the defence button is pressed, so
        // city 4 keeps its country.
        Assert.Equal(CityManager.Country.shu, map.cityBtns[3].country);
    }

    [Theory]
    [InlineData("closeBtn", "MutiFightingInPanel(Clone)")]
    [InlineData("shopBtn", "MallPanel(Clone)")]
    public void CloseAndShopLeaveTheMap(string button, string opened)
    {
        Open<CountryWarManager>("CountryWarManager");
        Host.Click("CountryWarManager/" + button);
        Host.Frame();
        // The bare Find call acts as an assertion, because it throws when the opened panel is
        // missing.
        Host.Find(opened);
        Assert.Throws<ArgumentException>(() => Host.Find("CountryWarManager"));
    }

    [Fact]
    public void DemonShowsTheBossAndDoubleStartEntersTheFight()
    {
        DemonManager demon = Open<DemonManager>("DemonManager");
        // The sample boss has 300 of 1200 HP left, so the bar reads 300 / 1200 = 0.25.
        Assert.Equal("boss201", demon.heroTextrue.mainTexture.name);
        Assert.Equal("HP: 300/1200", demon.HPLab.text);
        Assert.Equal(0.25f, demon.proGress.value);
        Assert.Equal("LV:5", demon.LVLab.text);
        Assert.Equal("Gold x500, boss shard x10", demon.CaptionLab.text);
        Assert.Equal("Enter (6 stamina)", demon.oneStartLabel.text);
        Assert.Equal("Double (12 stamina)", demon.doubleStartLabel.text);
        // The countdown starts at 90 seconds; either label is accepted because a second may tick
        // between setup and the check.
        Assert.Contains(demon.timeLab.text, new[] { "01:30", "01:29" });
        Assert.True(PlotManager.Instance.energyInfo.activeSelf);
        // Moving server time 80 seconds ahead leaves 90 - 80 = 10 seconds, or 9 if a tick passes.
        TimeManager.tServerTimeOffset = 80;
        Host.Wait(1);
        Assert.Contains(demon.timeLab.text, new[] { "00:10", "00:09" });
        Host.Click("DemonManager/startGameDoubleGame");
        Host.Frame();
        // The double start sets the multiplier to 2, matching its 12 stamina cost against 6 for a
        // single entry.
        Assert.Equal(2, GlobalModule.Instance.devilMuti);
        Assert.Equal("300/1200", Host.Find("EnsureFightingPop(Clone)/hpLab").GetComponent<UILabel>().text);
        Host.Click("EnsureFightingPop(Clone)/okBtn");
        Host.Frame();
        Assert.Equal("Fighting", Application.loadedLevelName);
        Assert.Throws<ArgumentException>(() => Host.Find("EnsureFightingPop(Clone)"));
        // At 100 seconds the 90-second countdown has passed, and the label switches to the
        // three-field "00:00:00" form.
        TimeManager.tServerTimeOffset = 100;
        Host.Wait(1);
        Assert.Equal("00:00:00", demon.timeLab.text);
    }

    [Theory]
    [InlineData(40, 0, true)]
    [InlineData(100, 0, false)]
    [InlineData(40, 60, false)]
    public void EnergyIsRecoveredWhenItsTimerRunsOutBelowTheCap(int energy, int cdIn, bool sentAtOnce)
    {
        // Each row gives an energy level and a recovery timer due now or cdIn seconds ahead: 40
        // due now must send a recovery request within 2.5 seconds, 100 must not, and 40 due in 60
        // seconds sends nothing at first.
        Scenes.Open("DemonManager");
        UserAttr attr = Singleton<UserDataManager>.Instance.mUserAttr;
        attr.SetAttr(AttrType.ATTR_ENERGY, energy);
        attr.tEnergyCd = TimeManager.GetEpochSyn() + cdIn;
        Host.Wait(2.5f);
        Assert.Equal(sentAtOnce, Host.Sent().Contains(Opcodes.USER_ENERGY_RECOVER));
        if (cdIn == 0) return;
        // Moving server time cdIn + 1 seconds ahead makes the timer due; the sent list must then
        // be exactly one recovery request.
        TimeManager.tServerTimeOffset = cdIn + 1;
        Host.Wait(2.5f);
        Assert.Equal(new[] { Opcodes.USER_ENERGY_RECOVER }, Host.Sent().ToArray());
    }

    [Theory]
    [InlineData("open", "Fighting", null)]
    [InlineData("cooldownPassed", "", "The boss cannot be challenged now.")]
    [InlineData("won", "", "The boss cannot be challenged now.")]
    [InlineData("level0", "", "The boss cannot be challenged now.")]
    [InlineData("closed", "", "This activity is not open now.")]
    public void EnsureEntersOnlyWhenTheBossCanBeEntered(string state, string level, string tip)
    {
        DemonManager demon = Open<DemonManager>("DemonManager");
        ActivityDevilShowData data = demon.mActivityDevilShowData;
        // Each state breaks one entry condition of the sample boss: the attack cooldown set one
        // second in the past, the boss already won, level 0, or the activity closed one second
        // ago.
        int now = TimeManager.GetEpochSyn();
        if (state == "cooldownPassed") data.mActivityDevilData.tAtkCd = now - 1;
        if (state == "won") data.mActivityDevilData.tAtkIsWin = 1;
        if (state == "level0") data.mActivityDevilData.tLv = 0;
        if (state == "closed") data.tCloseTime = now - 1;
        Host.Click("DemonManager/startGame");
        Host.Frame();
        Assert.Equal(1, GlobalModule.Instance.devilMuti);
        Host.Click("EnsureFightingPop(Clone)/okBtn");
        Host.Frame();
        // Only the open boss loads the Fighting level; in the other rows the level name stays
        // empty and the tip text explains why.
        Assert.Equal(level, Application.loadedLevelName);
        Assert.Equal(tip != null, GlobalModule.Instance.tipObj.activeSelf);
        if (tip != null) Assert.Equal(tip, GlobalModule.Instance.tipLabel.text);
    }

    // Remaining HP adds all nine hero slots, and is 0 once the boss is beaten.
    [Theory]
    [InlineData(0, "HP: 600/1200", 0.5f)]
    [InlineData(1, "HP: 0/1200", 0f)]
    public void RemainingHpAndBar(int won, string hp, float bar)
    {
        DemonManager demon = Open<DemonManager>("DemonManager");
        ActivityDevilShowData data = Scenes.SampleDevil();
        // Slot 8 is the ninth and last slot. With 100 + 200 added, the bar is expected at 600 /
        // 1200 = 0.5, and a won boss shows 0 whatever the slots hold.
        data.mActivityDevilData.mHeroHp[4] = 100;
        data.mActivityDevilData.mHeroHp[8] = 200;
        data.mActivityDevilData.tAtkIsWin = won;
        demon.Init(data, "Abyss Lord");
        Assert.Equal(hp, demon.HPLab.text);
        Assert.Equal(bar, demon.proGress.value);
    }

    [Fact]
    public void EliteButtonsArePooledAndExtraOnesHidden()
    {
        AdvanceManager advance = Open<AdvanceManager>("AdvanceManager");
        Assert.Equal("Elite Trials", PlotManager.Instance.titleLabel.text);
        // The grid shows three buttons for the sample, and only the first one carries the Gate
        // tag.
        Assert.Equal(3, advance.grid.transform.childCount);
        PlotBtn2Script second = advance.mObjPool[1].GetComponent<PlotBtn2Script>();
        Assert.Equal(new[] { "elite2", "Elite 2", "2" }, new[] { second.img.spriteName, second.nameLab.text, second.numLab.text });
        Assert.Equal("Gate", advance.mObjPool[0].tag);
        Assert.NotEqual("Gate", advance.mObjPool[1].tag);
        // Reinitialising with two entries keeps all three pooled buttons under the grid but hides
        // the third; the first keeps its Gate tag.
        advance.Init(Scenes.SampleAdvance(2));
        Assert.Equal(3, advance.grid.transform.childCount);
        Assert.True(advance.mObjPool[1].activeSelf);
        Assert.False(advance.mObjPool[2].activeSelf);
        Assert.Equal("Gate", advance.mObjPool[0].tag);
    }

    [Fact]
    public void ChestOpensAndReportsTheEnd()
    {
        BoxShow box = Open<BoxShow>("BoxShow");
        Animator animator = box.GetComponent<Animator>();
        bool ended = false;
        box.playEnd = () => ended = true;
        Host.Click("BoxShow/openBtn");
        // The open click starts the OpenBox animation at once and shows the gold item sprite.
        Assert.True(animator.enabled);
        Assert.Equal("OpenBox", animator.currentState);
        Assert.Equal("item_gold", box.sprite.spriteName);
        // playEnd must not fire by 1 second but must fire by 1.2 seconds, so the end is reported
        // between the two.
        Host.Wait(1);
        Assert.False(ended);
        Host.Wait(0.2f);
        Assert.True(ended);
    }

    // The scene's screen is 1024x768; a copy made on another screen sets its clip in its own Awake.
    [Theory]
    [InlineData(800, 641, 800, 641)]
    [InlineData(1280, 640, 1136, 640)]
    public void ClipFollowsOnlyAScreenTallerThan640(int width, int height, int clipWidth, int clipHeight)
    {
        GameObject panel = Scenes.Open("SetPanel");
        Assert.Equal(new Vector4(0, 0, 1024, 768), panel.GetComponent<UIPanel>().baseClipRegion);
        // A height of 641 is taller than 640, so the copy's clip takes the screen's 800x641. A
        // height of exactly 640 is not, so the copy gets 1136x640 instead of 1280x640.
        Screen.width = width;
        Screen.height = height;
        GameObject copy = (GameObject)UnityEngine.Object.Instantiate(panel);
        Assert.Equal(new Vector4(0, 0, clipWidth, clipHeight), copy.GetComponent<UIPanel>().baseClipRegion);
    }

    [Fact]
    public void SecondPopPlaysInAndReceivesOnlyWhileEnabled()
    {
        SampleSecondPop pop = Open<SampleSecondPop>("CommonSecondPop");
        Assert.True(pop.centerPanel.activeSelf);
        Assert.Equal("USER_ATTR_CHANGE", pop.receivedLab.text);
        // While the component is disabled, a pushed FAIR_ARENA_MATCH leaves the label unchanged;
        // once re-enabled, the next push updates it.
        pop.enabled = false;
        Host.Push(Opcodes.FAIR_ARENA_MATCH);
        Host.Frame();
        Assert.Equal("USER_ATTR_CHANGE", pop.receivedLab.text);
        pop.enabled = true;
        Host.Push(Opcodes.FAIR_ARENA_MATCH);
        Host.Frame();
        Assert.Equal("FAIR_ARENA_MATCH", pop.receivedLab.text);
    }

    [Theory]
    [InlineData(false, 1005)]
    [InlineData(true, 1015)]
    public void BackClosesFromTheCentreAndReturnsFromASubPanel(bool fromSub, int sound)
    {
        SampleSecondPop pop = Open<SampleSecondPop>("CommonSecondPop");
        if (fromSub)
        {
            Host.Click("SampleSecondPop(Clone)/subBtn");
            // Opening the sub panel hides the centre panel and sets the sub button's hover alpha
            // to 0.5.
            Assert.False(pop.centerPanel.activeSelf);
            Assert.Equal(0.5f, pop.subBtn.hover.a);
        }
        Host.Click("SampleSecondPop(Clone)/backBtn");
        // Backing out from the centre plays sound 1005, and from a sub panel 1015.
        Assert.Equal(sound, AudioManager.Instance.lastAudioId);
        Host.Wait(0.3f);
        // After 0.3 seconds, the lobby menu is shown and the pop is destroyed only when closing
        // from the centre. Returning from the sub panel restores the centre panel, hides the sub
        // panel and sets the pressed alpha back to 1.
        Assert.Equal(!fromSub, LobbyManager.Instance.menuScrollView.activeSelf);
        if (!fromSub)
        {
            Assert.Throws<ArgumentException>(() => Host.Find("SampleSecondPop(Clone)"));
            return;
        }
        Assert.True(pop.centerPanel.activeSelf);
        Assert.False(pop.subPanel.activeSelf);
        Assert.Equal(1f, pop.subBtn.pressed.a);
    }
}
