/*
 * Builds the hero star-up and evolve sample scenes. SampleHeroes seeds the shared tables first:
 * the star steps, one shard item per hero, and six player heroes. ChipUpManager then adds bag
 * stacks, troop seats and the picker popup, while EvolvePosition wires two evolve screens and
 * calls Init on each cost slot directly. Both scenes follow the same order: build inactive, Drop
 * each host-made child, assign a prefab or a Widget in its place, activate, then script any server
 * answer. Widget and Drop are the shared helpers for that rewiring.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The star-up screen: the bag's shards, the hero picker popup (4 heroes a page), a 6-step star table and the
    /// server's reply to a star-up of Guan with 10 own shards. The host's touch at release is at the screen origin
    /// and the picker's cards sit either side of it: a press and release on a card left of the origin is a swipe
    /// right (previous page), right of it a swipe left (next page).
    /// </summary>
    public static GameObject ChipUpManager()
    {
        // SampleHeroes must run first, because the bag lookups below read shard items 2001 to 2006
        // that it creates.
        SampleHeroes();
        DownLoadDataManger tables = Singleton<UserDataManager>.Instance.downLoadDataManager;
        KitBagDataManager bag = Singleton<UserDataManager>.Instance.mKitBagDataManager;
        // The potion is a base-type item, so the bag holds at least one stack that is not a shard.
        tables.mItemProList[3001] = new ItemPro { tId = 3001, tName = "Potion", tImg = "potion", tType = ItemTypeEnum.ITEM_TYPE_BASE };
        // The star shard brings its own HeroPro and HeroNamePro (id 1999) rather than one of the
        // table's heroes, with 8 exp when eaten by another hero.
        tables.mItemProList[1999] = new ItemPro
        {
            tId = 1999, tName = "Star shard", tImg = "chip1999", tType = ItemTypeEnum.ITEM_TYPE_CHIP,
            mHeroPro = new HeroPro { tId = 1999, tName = "Any hero" }, mHeroNamePro = new HeroNamePro { tId = 1999, tStarEatOtherExp = 8 },
        };
        // Every key is looked up in mItemProList. 3001 and 1999 are added just above and 2001 to
        // 2006 by SampleHeroes, so a new key needs its item row first.
        foreach (KeyValuePair<int, int> stack in new Dictionary<int, int> { { 2001, 25 }, { 2002, 8 }, { 3001, 5 }, { 2004, 30 }, { 1999, 12 } })
        {
            bag.mItemDataList[stack.Key] = new ItemData { mItemPro = tables.mItemProList[stack.Key], tNum = stack.Value };
        }
        TroopBattleManager troop = Singleton<UserDataManager>.Instance.troopDataManager;
        // Troop seats 1 and 2 hold hero rows 101 and 103.
        troop.mTroopSeatDataList[1] = new TroopSeatData { tSeatId = 1, mHeroPro = tables.heroProList[101] };
        troop.mTroopSeatDataList[2] = new TroopSeatData { tSeatId = 2, mHeroPro = tables.heroProList[103] };
        tables.mIntProDic[IntProEnum.INT_HERO_UP_STAR_EXP_COST_SLIVER] = 100;
        Resources.Register("HeroTex/head101", new Texture { name = "guan" });
        // The camera and the touch position at the origin are set before any panel is built, so
        // the picker's release point is fixed at zero.
        UICamera.currentCamera = new GameObject("UICamera").AddComponent<Camera>();
        UICamera.currentTouch.pos = Vector2.zero;
        // The static instance is cleared before the panel below is built, so none left over from
        // an earlier scene remains in it.
        global::ChipUpManager.instance = null;

        GameObject picker = Host.PopView("PopView/Lobby/ChipSelectpanel", typeof(ChipSelectHero));
        ChipSelectHero select = picker.GetComponent<ChipSelectHero>();
        select.pageSize = 4;
        // The grid starts 300 units left of the origin, which puts the picker's first cards left
        // of the release point.
        select.grid.transform.localPosition = new Vector3(-300, 0, 0);
        // The host-built child is removed before the field is pointed at the new prefab.
        Drop(select.heroPrefab.transform);
        select.heroPrefab = Host.Prefab(typeof(ChipheroPrefab), "hero");
        // The new prefab's own manager child is dropped as well.
        Drop(select.heroPrefab.GetComponent<ChipheroPrefab>().manager);

        GameObject panel = Host.Build(typeof(ChipUpManager), "ChipUpManager", null, false);
        ChipUpManager chip = panel.GetComponent<ChipUpManager>();
        // selectHeroPanel is dropped and nulled, so later code sees no panel in that field.
        Drop(chip.selectHeroPanel.transform);
        chip.selectHeroPanel = null;
        // A UIScrollView parent is created and the grid is moved under it.
        GameObject scroll = new GameObject("ScrollView");
        scroll.transform.parent = panel.transform;
        scroll.AddComponent<UIScrollView>();
        chip.grid.transform.parent = scroll.transform;
        // Six star sprites are made, one per step of the six-step star table.
        chip.star = new UISprite[6];
        for (int i = 0; i < 6; i++) chip.star[i] = Widget<UISprite>(panel.transform, "star" + i);
        // usedLab is moved under usedBack, so hiding usedBack also hides the label.
        chip.usedLab.transform.parent = chip.usedBack.transform;
        chip.usedBack.SetActive(false);
        Drop(chip.chipPrefab.transform);
        Drop(chip.ChipNum.transform);
        chip.chipPrefab = Host.Prefab(typeof(ChipUpPrefab), "chip");
        chip.ChipNum = Host.Prefab(typeof(UILabel), "ChipNum");
        panel.SetActive(true);

        // One HERO_UP_STAR_2 request is answered with two packets in order: the star-up result,
        // then a silver attribute change to 40000.
        GameServer.Answer((short)Opcodes.HERO_UP_STAR_2,
            Host.Packet(Opcodes.HERO_UP_STAR_2, 1, 2, 20, 1, 2001, 15),
            Host.Packet(Opcodes.USER_ATTR_CHANGE, 1, AttrType.ATTR_SILVER, 40000));
        return panel;
    }

    /// <summary>
    /// The evolve screens' cost slots: on the hero evolve screen two hero offers (cost 2 with one preselected,
    /// cost 1), one with no hero to offer and an item offer; on the equipment evolve screen one equipment cost.
    /// </summary>
    public static GameObject EvolvePosition()
    {
        SampleHeroes();
        Dictionary<int, HeroData> heroes = Singleton<UserDataManager>.Instance.mHeroDataList;

        GameObject root = Host.Build(typeof(HeroEvolveManager), "HeroEvolve", null, false);
        HeroEvolveManager manager = root.GetComponent<HeroEvolveManager>();
        HeroEvolveList list = manager.heroList;
        // The host-built manager reference is dropped and replaced with the real
        // HeroEvolveManager.
        Drop(list.heroEvolveManager);
        list.heroEvolveManager = manager;
        list.evolveList = new List<EvolveListPosition>();
        list.grid.AddComponent<UIGrid>();
        Drop(list.prefab.transform);
        list.prefab = Host.Prefab(typeof(EvolveListPosition), "row");
        EvolveListPosition row = list.prefab.GetComponent<EvolveListPosition>();
        // The row template's own list reference is dropped.
        Drop(row.heroEvolveList);
        // Each row gets three skill sprites.
        row.heroSkill = new UISprite[3];
        for (int i = 0; i < 3; i++) row.heroSkill[i] = Widget<UISprite>(row.transform, "skill" + i);
        row.Check.spriteName = "check";
        // The tip is reparented under the hero list, so it shows and hides with the list.
        manager.Tip.text = "No hero can be offered";
        manager.Tip.transform.parent = list.transform;
        // The equip icon, name and count are moved under equipList, so hiding equipList hides all
        // three.
        foreach (Component c in new Component[] { manager.equipIcon, manager.equipName, manager.equipNum }) c.transform.parent = manager.equipList.transform;
        list.gameObject.SetActive(false);
        manager.equipList.SetActive(false);

        GameObject equipRoot = Host.Build(typeof(Equipment_Evolve), "EquipEvolve", null, false);
        Equipment_Evolve equip = equipRoot.GetComponent<Equipment_Evolve>();
        foreach (Component c in new Component[] { equip.equipIcon, equip.equipName, equip.equipNum }) c.transform.parent = equip.step2.transform;
        equip.step2.SetActive(false);

        Dictionary<string, EvolvePosition> slots = new Dictionary<string, EvolvePosition>();
        // The "equip" slot goes under equip.step1 and the four others under manager.step1. Each
        // slot's host-made references are dropped and then set to both real managers.
        foreach (string name in new[] { "hero1", "hero2", "hero3", "item", "equip" })
        {
            GameObject go = Host.Build(typeof(EvolvePosition), name, (name == "equip" ? equip.step1 : manager.step1).transform, false);
            // The chained assignment stores the slot in the dictionary and in the local variable
            // at once.
            EvolvePosition slot = slots[name] = go.GetComponent<EvolvePosition>();
            Drop(slot.heroEvolveManager);
            Drop(slot.equipment_Evolve);
            slot.heroEvolveManager = manager;
            slot.equipment_Evolve = equip;
            // The slots only become active in the hierarchy once their roots are switched on
            // below.
            go.SetActive(true);
        }
        root.SetActive(true);
        equipRoot.SetActive(true);

        // Here 3 heroes are owned against a cost of 2, with hero 5 preselected, keyed by hero id.
        slots["hero1"].Init(new HeroOfferShowData
        {
            mCard = heroes[3], mCostNum = 2, mNowNum = 3,
            mAllOfferList = new List<HeroData> { heroes[3], heroes[5], heroes[6] },
            mSelectHeroDataList = new Dictionary<int, HeroData> { { 5, heroes[5] } },
        });
        slots["hero2"].Init(new HeroOfferShowData
        {
            mCard = heroes[4], mCostNum = 1, mNowNum = 2,
            mAllOfferList = new List<HeroData> { heroes[4], heroes[2] },
            mSelectHeroDataList = new Dictionary<int, HeroData>(),
        });
        // With mNowNum 0 and mAllOfferList left null, this slot has no hero to offer.
        slots["hero3"].Init(new HeroOfferShowData
        {
            mCard = heroes[1], mCostNum = 1, mNowNum = 0, mSelectHeroDataList = new Dictionary<int, HeroData>(),
        });
        ItemPro stone = new ItemPro { tId = 3101, tName = "Evolve stone", tImg = "stone" };
        // The item slot owns 1 stone against a cost of 3.
        slots["item"].Init(new HeroOfferShowData { mCard = new ItemData { mItemPro = stone, tNum = 1 }, mCostNum = 3, mNowNum = 1 });
        ItemPro ore = new ItemPro { tId = 3102, tName = "Iron ore", tImg = "ore" };
        // The equipment slot owns 2 ore against the 5 the offer asks for.
        slots["equip"].Init(new EquipTurnShowData { tOwnNum = 2, offerPro = new EquipTurnOfferPro { mCard = ore, tNum = 5 } });
        return root;
    }

    /// <summary>
    /// SampleUser, a 6-step star table (50, 100, 150, 200, 300, 400 exp), the hero-name rows with their shard
    /// items (2001..2006: 10 exp to their own hero, 5 to another) and the player's heroes 1..6 (rows 101..106):
    /// Guan star 1 + 20 exp, Zhang no star + 45 exp, Zhao star 6, Ma star 3, the others no star.
    /// </summary>
    static void SampleHeroes()
    {
        SampleUser();
        UserDataManager user = Singleton<UserDataManager>.Instance;
        DownLoadDataManger tables = user.downLoadDataManager;
        // The star steps are keyed 1 to 6 and need 50 exp for step 1 up to 400 for step 6.
        int[] need = { 50, 100, 150, 200, 300, 400 };
        for (int i = 0; i < need.Length; i++) tables.mOfficerStarProList[i + 1] = new OfficerStarPro { tId = i + 1, tUplvNeedExp = need[i] };
        // A star of 0 leaves mOfficerStarPro null. For example, i = 1 gives star 1 and 20 exp,
        // pointing at step 1, which needs 50.
        int[] stars = { 1, 0, 6, 3, 0, 0 };
        int[] exps = { 20, 45, 0, 10, 0, 0 };
        for (int i = 1; i <= 6; i++)
        {
            // Hero rows 101 to 106 must already be in the table.
            HeroPro heroPro = tables.heroProList[100 + i];
            HeroNamePro name = new HeroNamePro { tId = i, tStarEatSelfExp = 10, tStarEatOtherExp = 5 };
            // The table entry and name.mChipPro are one shared ItemPro, and it links back to both
            // the hero row and the name row.
            name.mChipPro = tables.mItemProList[2000 + i] = new ItemPro
            {
                tId = 2000 + i, tName = heroPro.tName + " shard", tImg = "chip" + (100 + i), tType = ItemTypeEnum.ITEM_TYPE_CHIP,
                mHeroPro = heroPro, mHeroNamePro = name,
            };
            heroPro.mHeroNamePro = name;
            heroPro.mSkillPro = new SkillPro { tId = i, tImg = "skill" + i };
            // Player hero i (1 to 6) uses row 100 + i and is at level 20 + i.
            HeroData hero = user.mHeroDataList[i] = new HeroData
            {
                tHeroId = i, tLv = 20 + i, heroPro = heroPro, tStarExp = exps[i - 1],
                mOfficerStarPro = stars[i - 1] > 0 ? tables.mOfficerStarProList[stars[i - 1]] : null,
            };
            // The first skill entry has no SkillPro. The second carries the passive image.
            hero.mHeroSkillDataManager.mHeroSkillDataList.Add(new HeroSkillData());
            hero.mHeroSkillDataManager.mHeroSkillDataList.Add(new HeroSkillData { mSkillPro = new SkillPro { tImg = "passive" + i } });
        }
    }

    static T Widget<T>(Transform parent, string name) where T : Component
    {
        // Widget makes an empty named child under the given parent and returns the component it
        // adds.
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    /// <summary>A child the host built for a field the scene wires elsewhere: kept from running, then destroyed.</summary>
    static void Drop(Component c)
    {
        // Destroy only takes effect at the end of the frame, so the object is switched off first
        // to keep it from running until then.
        c.gameObject.SetActive(false);
        Object.Destroy(c.gameObject);
    }
}
