/*
 * Builds host-run scenes for the activity panels. Each scene method seeds sample user data and
 * tables, registers the pop-up prefabs the panel loads by Resources path, and builds the panel
 * inactive with Host.Build so its public fields get child objects. It then rearranges those
 * children as the prefab holds them and activates the panel only once the wiring is done.
 * ActivityReadout adds a label whose text a lambda recomputes every frame, so the screen dump
 * shows positions, animator state and similar values. SampleSecondPop is the CommonSecondPop
 * subclass that the CommonSecondPop scene opens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The smallest second pop-up a caller writes: a centre panel, one sub-panel opened by a tab button (dimmed while
/// its sub-panel is shown) and a label that shows the last packet received.
/// </summary>
public class SampleSecondPop : CommonSecondPop
{
    public UIButton subBtn;
    public GameObject subPanel;
    public UILabel receivedLab;

    void Start()
    {
        // The tab button's clicks reach ShowSub through the UIEventListener on the button's own
        // object, not through the UIButton component.
        UIEventListener.Get(subBtn.gameObject).onClick = ShowSub;
    }

    void ShowSub(GameObject sender)
    {
        // Only when IsNeedShow accepts the sub-panel does anything happen: the menu is hidden, the
        // sub-panel slides in over 0.5 s and the tab is dimmed to half alpha.
        if (IsNeedShow(subPanel))
        {
            HideMenu();
            PopViewAnimManager.PlayIn(subPanel, PopViewInOutAnim.UpToDown, 0.5f, null);
            SetBtnAlpha(subBtn, 0.5f);
        }
    }

    /// <summary>
    /// Restores the tab to full alpha after the base shows the menu, undoing the dimming that
    /// ShowSub applied.
    /// </summary>
    protected override void ShowMenu()
    {
        base.ShowMenu();
        SetBtnAlpha(subBtn, 1f);
    }

    protected override void OnReceive(Opcodes protocolID)
    {
        // Writes the opcode's enum name, so the dump shows which packet arrived last.
        receivedLab.text = protocolID.ToString();
    }
}

/// <summary>Host only: a label that shows, each frame, state the screen dump can't (positions, clip, animator, level).</summary>
public class ActivityReadout : MonoBehaviour
{
    /// <summary>
    /// Update calls this with no null check, so it must be set before the first frame; Add sets it
    /// right after adding the component.
    /// </summary>
    public Func<string> read;

    public static void Add(Transform parent, Func<string> read)
    {
        GameObject go = new GameObject("readout");
        go.transform.parent = parent;
        // The label is added first because Update looks it up with GetComponent on every frame.
        go.AddComponent<UILabel>();
        go.AddComponent<ActivityReadout>().read = read;
    }

    void Update()
    {
        GetComponent<UILabel>().text = read();
    }
}

public static partial class Scenes
{
    /// <summary>The nation-war map: nine cities on a 3x3 grid (Wei 1-3, Shu 4-6, Wu 7-9), neighbours in range.</summary>
    public static GameObject CountryWarManager()
    {
        SampleUser();
        Dictionary<int, CountryWarDistancePro> distances = Singleton<UserDataManager>.Instance.downLoadDataManager.mCountryWarDistanceDic;
        // Row-major neighbour lists for cities 1..9 on the 3x3 grid; for example, reach[4] is the
        // centre city 5, which reaches 2, 4, 6 and 8.
        int[][] reach = { new[] { 2, 4 }, new[] { 1, 3, 5 }, new[] { 2, 6 }, new[] { 1, 5, 7 }, new[] { 2, 4, 6, 8 },
            new[] { 3, 5, 9 }, new[] { 4, 8 }, new[] { 5, 7, 9 }, new[] { 6, 8 } };
        // Keys run 1..9, so city i+1 takes reach[i].
        for (int i = 0; i < reach.Length; i++) distances[i + 1] = new CountryWarDistancePro { tCityId = i + 1, tCanMoveCityId = reach[i] };
        Host.PopView("PopView/Lobby/MutiFightingInPanel", typeof(UIPanel));
        Host.PopView("PopView/Lobby/MallPanel", typeof(UIPanel));

        // Built inactive so the cities and the tips object are rewired before the panel's scripts
        // see them.
        GameObject panel = Host.Build(typeof(CountryWarManager), "CountryWarManager", null, false);
        CountryWarManager map = panel.GetComponent<CountryWarManager>();
        string[] sprites = { "wei01", "shu01", "wu01" };
        map.cityBtns = new CityManager[9];
        for (int i = 0; i < 9; i++)
        {
            CityManager city = Host.Build<CityManager>("city" + (i + 1), panel.transform);
            city.id = i + 1;
            // Integer division gives one country per row of three, and i % 3 == 1 marks the middle
            // of each row as a City: i = 4 gives city 5, country 1, City.
            city.country = (CityManager.Country)(i / 3);
            city.building = i % 3 == 1 ? CityManager.Building.City : CityManager.Building.Town;
            city.img.spriteName = sprites[i / 3];
            // Cities sit 200 units apart; city 5 (i = 4) is at (200, 200).
            city.transform.localPosition = new Vector3(200 * (i % 3), 200 * (i / 3), 0);
            city.gameObject.AddComponent<BoxCollider>();
            map.cityBtns[i] = city;
        }
        // The tips object is the tips script's own object: attack/defend hide that object, close hides tips.
        UnityEngine.Object.Destroy(map.tips);
        map.tips = map.mCityTipsScript.gameObject;
        map.tips.name = "tips";
        // The close button moves under the tips object, so hiding tips hides it too.
        map.closeTipsBtn.transform.parent = map.tips.transform;
        map.mCityTipsScript.attackBtn.gameObject.AddComponent<BoxCollider>();
        map.mCityTipsScript.defenseBtn.gameObject.AddComponent<BoxCollider>();
        map.tips.SetActive(false);
        ActivityReadout.Add(panel.transform, () =>
        {
            foreach (CityManager c in map.cityBtns)
            {
                // The marker's city is the one whose world position equals moveObj's; the tips'
                // button states are shown only while the tips object itself is active.
                if (c.transform.position != map.moveObj.transform.position) continue;
                CityTipsScript tips = map.mCityTipsScript;
                return "marker at city " + c.id + (!tips.gameObject.activeSelf ? "" :
                    ", tips: attack " + (tips.attackBtn.isEnabled ? "on" : "off") + ", defend " + (tips.defenseBtn.isEnabled ? "on" : "off"));
            }
            return "marker nowhere";
        });
        panel.SetActive(true);
        return panel;
    }

    /// <summary>An abyss boss at 300 of 1200 HP, 90 s of attack cooldown left, energy 40 of 100 with its timer run out.</summary>
    public static ActivityDevilShowData SampleDevil()
    {
        // Every time is relative to the synced epoch: the activity opened an hour ago, closes in
        // 24 hours, and the attack cooldown ends 90 s from now.
        int now = TimeManager.GetEpochSyn();
        ActivityDevilShowData data = new ActivityDevilShowData
        {
            tOpenTime = now - 3600, tCloseTime = now + 86400, mActivityId = 1,
            mActivityDevilPro = new ActivityDevilPro
            {
                tLv = 5, tRewardStr = "Gold x500, boss shard x10",
                mHeroPro = new HeroPro { tId = 201, tName = "Abyss Lord", tImgName = "boss201" },
                mElitePro = new ElitePro { tCostMuscle = 6, tHeroHp = new[] { 400, 400, 400 } },
            },
            mActivityDevilData = new ActivityDevilData { tDevilId = 1, tLv = 5, tAtkCd = now + 90 },
        };
        // The 1200 in the summary is the three 400-HP elite slots; the first slot is set to 300.
        data.mActivityDevilData.mHeroHp[0] = 300;
        return data;
    }

    public static GameObject DemonManager()
    {
        SampleUser();
        UserDataManager user = Singleton<UserDataManager>.Instance;
        user.mUserAttr.SetAttr(AttrType.ATTR_ENERGY, 40);
        user.downLoadDataManager.mIntProDic[IntProEnum.INT_USER_ENERGY_MAX] = 100;
        // An energy timer of zero is the "timer run out" state named in SampleDevil's summary.
        user.mUserAttr.tEnergyCd = 0;
        // Registered under HeroTex/ with the name that matches the boss's tImgName "boss201".
        Resources.Register("HeroTex/boss201", new Texture { name = "boss201" });
        Host.PopView("PopView/Lobby/EnsureFightingPop", typeof(EnsurePopManager));

        GameObject panel = Host.Build(typeof(DemonManager), "DemonManager", null, false);
        ActivityReadout.Add(panel.transform, () => "devilMuti " + GlobalModule.Instance.devilMuti + ", level \"" + Application.loadedLevelName + "\"");
        panel.SetActive(true);
        // Init runs after activation, on the fully built panel.
        panel.GetComponent<DemonManager>().Init(SampleDevil(), "Abyss Lord");
        return panel;
    }

    /// <summary>The elite activity with three entries.</summary>
    public static ActivityAdvanceShowData SampleAdvance(int entries)
    {
        ActivityAdvanceShowData data = new ActivityAdvanceShowData { mActivityPro = new ActivityPro { tName = "Elite Trials" } };
        for (int i = 1; i <= entries; i++)
        {
            // Remaining counts fall with the index: entries 1, 2 and 3 get 3, 2 and 1.
            data.mActivityAdvanceEliteShowData[i] = new ActivityAdvanceEliteShowData { tId = i, tName = "Elite " + i, tImgName = "elite" + i, tRemainNum = 4 - i };
        }
        return data;
    }

    public static GameObject AdvanceManager()
    {
        SampleUser();
        GameObject panel = Host.Build(typeof(AdvanceManager), "AdvanceManager", null, false);
        AdvanceManager advance = panel.GetComponent<AdvanceManager>();
        UnityEngine.Object.Destroy(advance.plotBtn2);
        // The replacement is a prefab under the inactive holder, so pooled copies are live and
        // carry PlotBtn2Script with its nameLab.
        advance.plotBtn2 = Host.Prefab(typeof(PlotBtn2Script), "plotBtn2");
        ActivityReadout.Add(panel.transform, () =>
        {
            foreach (GameObject b in advance.mObjPool)
            {
                // Reports the first pooled button tagged "Gate" by its name label.
                if (b.tag == "Gate") return "tagged Gate: " + b.GetComponent<PlotBtn2Script>().nameLab.text;
            }
            return "no Gate tag";
        });
        panel.SetActive(true);
        advance.Init(SampleAdvance(3));
        return panel;
    }

    /// <summary>A chest and the caller's open button: it sets the item sprite and plays the opening.</summary>
    public static GameObject BoxShow()
    {
        GameObject panel = Host.Build(typeof(BoxShow), "BoxShow", null, false);
        // The Animator starts disabled, so the readout shows whether opening the chest turns it
        // on.
        panel.AddComponent<Animator>().enabled = false;
        panel.AddComponent<UIPlayAnimation>();
        BoxShow box = panel.GetComponent<BoxShow>();
        Animator animator = panel.GetComponent<Animator>();
        bool ended = false;
        // The closure flips a local flag that the readout lambda captures.
        box.playEnd = () => ended = true;
        GameObject open = new GameObject("openBtn");
        open.transform.parent = panel.transform;
        // The open button calls Play with an item sprite name, then Play with no arguments, in
        // that order.
        UIEventListener.Get(open).onClick = go => { box.Play("item_gold"); box.Play(); };
        ActivityReadout.Add(panel.transform, () => "animator " + (animator.enabled ? "on" : "off") + ", state " +
            (animator.currentState ?? "-") + ", playEnd " + (ended ? "fired" : "not fired"));
        panel.SetActive(true);
        return panel;
    }

    /// <summary>A clipped panel on a 1024x768 screen (taller than 640).</summary>
    public static GameObject SetPanel()
    {
        // The screen size is set before the build, so the panel sees 1024x768 from the start.
        Screen.width = 1024;
        Screen.height = 768;
        GameObject panel = Host.Build(typeof(SetPanel), "SetPanel", null, false);
        UIPanel clip = panel.AddComponent<UIPanel>();
        ActivityReadout.Add(panel.transform, () => "screen " + Screen.width + "x" + Screen.height + ", clip " + clip.baseClipRegion);
        panel.SetActive(true);
        return panel;
    }

    /// <summary>The sample second pop-up opened from the lobby (whose menu it hides), then a pushed attribute change.</summary>
    public static GameObject CommonSecondPop()
    {
        SampleUser();
        // Registered under the full path, while CreatePopPanel below takes the path without the
        // "PopView/" prefix.
        GameObject prefab = Host.PopView("PopView/Lobby/SampleSecondPop", typeof(SampleSecondPop));
        SampleSecondPop pop = prefab.GetComponent<SampleSecondPop>();
        // These changes land on the prefab, so the copy created below starts with the tween
        // disabled and both panels hidden.
        pop.downTween.enabled = false;
        pop.subPanel.SetActive(false);
        pop.centerPanel.SetActive(false);
        LobbyManager.Instance.menuScrollView.SetActive(false);
        GameObject panel = PopViewManager.CreatePopPanel("Lobby/SampleSecondPop");
        SampleSecondPop copy = panel.GetComponent<SampleSecondPop>();
        ActivityReadout.Add(panel.transform, () => "tab alpha " + copy.subBtn.defaultColor.a + ", last sound " + AudioManager.Instance.lastAudioId);
        // Host.Push only queues the packet; it reaches the client at the next Host.Frame, before
        // that frame's engine update.
        Host.Push(Opcodes.USER_ATTR_CHANGE, 1, AttrType.ATTR_GOLD, 1200);
        return panel;
    }
}
