/*
 * Shows today's tournament ranking. Start sends FAIR_ARENA_TODAY_RANK_GET, and the matching reply,
 * caught while the panel is enabled, runs Init to fill a pooled grid of FairRankItem rows. The
 * panel also opens the reward list as a child panel. On close it re-shows the lobby's main view
 * that opening this panel hid.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 锦标赛排行榜
/// </summary>
public class FairArenaRank : MonoBehaviour {

    /// <summary>
    /// 关闭
    /// </summary>
    public GameObject closeBtn;
    /// <summary>
    /// 预设
    /// </summary>
    public GameObject prefab;
    /// <summary>
    /// 网格
    /// </summary>
    public UIGrid grid;
    /// <summary>
    /// 奖励按钮
    /// </summary>
    public GameObject rewardBtn;

    public GameObject rewardSpr;
    /// <summary>
    /// FairRankItem脚本列表
    /// </summary>
    List<FairRankItem> mFairRankItem = new List<FairRankItem>();
    void Start()
    {
        Singleton<SendPacket>.Instance.FAIR_ARENA_TODAY_RANK_GET();
        UIEventListener.Get(closeBtn).onClick += Close;
        UIEventListener.Get(rewardBtn).onClick += RewardListShow;
    }

    void RewardListShow(GameObject go)
    {
        // Init is called right after creation because FairRewardManager.Start only wires the close
        // button.
        GameObject obj = PopViewManager.CreateChildPopPanel(PopViewEnum.Lobby_FairRewardPanel, this.transform);
        rewardSpr.SetActive(false);
        obj.GetComponent<FairRewardManager>().Init();
    }
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 初始化每日赛排行榜
    /// </summary>
    public void Init()
    {
        int n = 0;
        List<FairArenaTodaySort> fairArenaTodaySortList = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaTodaySortList;
        foreach(FairArenaTodaySort temp in fairArenaTodaySortList)
        {
            // Grows the pool only when needed. For example, with 5 pooled rows and 3 entries, no
            // row is created, rows 0 to 2 are refilled, and the loop below hides rows 3 and 4.
            if (mFairRankItem.Count <= n)
            {
                GameObject  obj = NGUITools.AddChild(grid.gameObject, prefab);
                mFairRankItem.Add(obj.GetComponent<FairRankItem>());            
            }
            mFairRankItem[n].gameObject.SetActive(true);
            mFairRankItem[n].Init(temp);
            n++;
        }
        for (int i = n; i < mFairRankItem.Count;i++)
        {           
                mFairRankItem[i].gameObject.SetActive(false);
        }

        // Makes UIGrid re-lay out its children, covering both newly added and hidden rows.
        grid.repositionNow = true;

        

        if (Singleton<UserDataManager>.Instance.mFairArenaDataManager.IsCanGetReward())
        {
            rewardSpr.SetActive(true);
        }
        else
        {
            rewardSpr.SetActive(false);
        }
    }

    void Close(GameObject go)
    {
        // Needs FairArenaManager.Instance to be alive; it is cleared when the lobby is destroyed.
        FairArenaManager.Instance.mainConquer.SetActive(true);
        PopViewManager.ClosePopPanel(this.gameObject);
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {

        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes obj)
    {
        switch (obj)
        {
            case Opcodes.FAIR_ARENA_TODAY_RANK_GET:
                Init();
                break;
        }
    }
}
