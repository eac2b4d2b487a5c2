/*
 * Sets up a sample ranking panel. First it seeds the sample player, two banneret rows and two
 * chapters of three gates into the download tables. It then builds the RankManager panel and moves
 * its five grids under one scroll view. The five toggles become one group with the third one on,
 * and the five row placeholders are replaced by built prefabs. Last, it pushes one state packet
 * and queues replies for the ranking, recharge-sum, gold-use and troop requests.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The ranking panel: five tabs with their row prefabs, the troop popup, and the server's replies.</summary>
    public static GameObject RankManager()
    {
        SampleUser();
        DownLoadDataManger tables = Singleton<UserDataManager>.Instance.downLoadDataManager;
        // Banneret rows are keyed by their tId, so ids 1 and 2 can be looked up directly.
        tables.mBanneretProList[1] = new BanneretPro { tId = 1, tName = "Squire" };
        tables.mBanneretProList[2] = new BanneretPro { tId = 2, tName = "Knight" };
        GateChapterPro chapter1 = new GateChapterPro(), chapter2 = new GateChapterPro();
        // For i = 1..3 this makes gate ids 101–103 in chapter 1 and 201–203 in chapter 2. Each
        // GatePro object is stored both in its chapter's pool and in the global gate list.
        for (int i = 1; i <= 3; i++)
        {
            chapter1.gateProPool[100 + i] = tables.gateProList[100 + i] = new GatePro { tId = 100 + i, tName = "Gate 1-" + i };
            chapter2.gateProPool[200 + i] = tables.gateProList[200 + i] = new GatePro { tId = 200 + i, tName = "Gate 2-" + i };
        }
        tables.gateChapterProList[1] = chapter1;
        tables.gateChapterProList[2] = chapter2;
        // CObjScript shows its VIP label only when this value is nonzero, so 1 turns the label on
        // in every ranking row.
        tables.mIntProDic[IntProEnum.INT_RANKING_VIP_IS_NEED_SHOW] = 1;

        GameObject panel = Host.Build(typeof(RankManager), "RankManager", null, false);
        RankManager rank = panel.GetComponent<RankManager>();
        GameObject scroll = new GameObject("ScrollView");
        scroll.transform.parent = panel.transform;
        scroll.AddComponent<UIScrollView>();
        // All five tab grids now share the single UIScrollView created above.
        foreach (UIGrid grid in new[] { rank.sGrid, rank.jGrid, rank.zGrid, rank.cGrid, rank.xGrid }) grid.transform.parent = scroll.transform;
        foreach (GameObject toggle in new[] { rank.toggle0, rank.toggle1, rank.toggle2, rank.toggle3, rank.toggle4 })
        {
            // NGUI treats toggles with the same nonzero group as exclusive, so at most one tab is
            // on at a time.
            toggle.AddComponent<UIToggle>().group = 1;
        }
        // The third tab (toggle2) starts selected.
        rank.toggle2.GetComponent<UIToggle>().value = true;
        // The placeholders are destroyed first, and then each row field is pointed at a prefab
        // built by Host.Prefab.
        foreach (GameObject placeholder in new[] { rank.sObj, rank.jObj, rank.zObj, rank.cObj, rank.xObj }) Object.Destroy(placeholder);
        rank.sObj = Host.Prefab(typeof(SObjScript), "sObj");
        rank.jObj = Host.Prefab(typeof(JObjScript), "jObj");
        rank.zObj = Host.Prefab(typeof(ZOBJScript), "zObj");
        rank.cObj = Host.Prefab(typeof(CObjScript), "cObj");
        rank.xObj = Host.Prefab(typeof(XObjScript), "xObj");
        // The troop popup builds its hero heads from this prefab and stays hidden until a row's
        // OnClick calls TroopScript.Init.
        rank.TroopScript.prefab = Host.Prefab(typeof(GuildHeroHead), "heroHead");
        rank.TroopScript.gameObject.SetActive(false);
        UIPlayTween close = panel.AddComponent<UIPlayTween>();
        // ClosePanel runs when this tween reports that it has finished.
        EventDelegate.Add(close.onFinished, rank.ClosePanel);
        panel.SetActive(true);

        Host.Push(Opcodes.SORT_SHOW_PRO_INIT, 1, 1);
        Host.Answer(Opcodes.SORT_INTO,
            3, 1002, "Ann", 28, 500, 1, 1001, "Me", 30, 700, 2, 1003, "Bob", 25, 500, 2,
            3, 1002, "Ann", 28, 203, 1001, "Me", 30, 102, 1004, "Cid", 20, 999,
            6, 1002, "Ann", 28, 9000, 1001, "Me", 30, 8000, 1003, "Bob", 25, 7000,
            1004, "Cid", 20, 6000, 1005, "Dee", 19, 5000, 1006, "Eve", 18, 4000,
            3, 5, 3, 1, 3, 2, 3, 9, 6, 5, 3, 1, 0, 0, 0,
            1, 1003, "Bob", 25, 3100, 1, 0, 0, 0, "");
        Host.Answer(Opcodes.SORT_PAY_SUM, 2, 1003, 1, 25, 7000, 600, "Bob", 0, 0, 0, 1001, 2, 30, 8000, 300, "Me", 0, 0, 0, 2, 300);
        Host.Answer(Opcodes.SORT_GOLD_USE, 1, 1002, 1, 28, 9000, 4200, "Ann", 0, 0, 0, 0, 150);
        // LEAGUE_USER_TROOP is the request that CObjScript.OnClick sends, so a clicked recharge
        // row gets this troop reply.
        Host.Answer(Opcodes.LEAGUE_USER_TROOP, 101, 3, 1, 101, 28, 1200, 2, 102, 27, 1100, 3, 103, 26, 900);
        return panel;
    }
}
