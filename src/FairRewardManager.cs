/*
 * Lists today's tournament rank rewards. Init picks the configured reward entries whose tId
 * matches today's reward id, fills a pooled list of FairReward rows, and shows the player's own
 * rank. The caller initialises it right after creating the panel; Start only wires the close
 * button.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 锦标赛奖励管理器
/// </summary>
public class FairRewardManager : MonoBehaviour {

    /// <summary>
    /// 预设体
    /// </summary>
    public GameObject prefab;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject closeBtn;
    /// <summary>
    /// 网格
    /// </summary>
    public UIGrid grid;
    /// <summary>
    /// 自己的排名
    /// </summary>
    public UILabel selfRankLab;

    /// <summary>
    /// 每日赛奖励
    /// </summary>
    List<FairReward> mFairReward = new List<FairReward>();
	// Use this for initialization
	void Start () {
        UIEventListener.Get(closeBtn).onClick += Close;
	}

    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }
	// Update is called once per frame
	void Update () {
	}

    public void Init()
    {
        int id = Singleton<UserDataManager>.Instance.mFairArenaDataManager.tTodayFairArenaRewardId;
        int rank = Singleton<UserDataManager>.Instance.mFairArenaDataManager.tTodaySelfScoreRank;
        // All config entries sharing today's id become the tiers shown. If none match, the loop
        // below hides every row.
        List<FairArenaRankRewardPro> dailyFairArenaReward = Singleton<UserDataManager>.Instance.downLoadDataManager.
            mFairArenaRankRewardPro.FindAll(o => o.tId == id);
        int n = 0;
        foreach (FairArenaRankRewardPro temp in dailyFairArenaReward)
        {
            // The pool grows only when there are more tiers than rows, and leftover rows are
            // hidden afterwards.
            if (n >= mFairReward.Count)
            {
                GameObject obj = NGUITools.AddChild(grid.gameObject, prefab);
                mFairReward.Add(obj.GetComponent<FairReward>());
            }
            mFairReward[n].gameObject.SetActive(true);
            mFairReward[n].Init(temp);
            n++;
        }

        for (int i = n; i < mFairReward.Count; i++)
        {
            mFairReward[i].gameObject.SetActive(false);
        }

        // Only ranks 1 to 9999 are shown as numbers. Zero, negative values, and 10000 or more show
        // the fallback text instead.
        if(rank > 0 && rank <10000)
        {
            selfRankLab.text = rank.ToString();
        }
        else
        {
            selfRankLab.text = LabelDescManager.GetStr("FairArena_Rank_NowYouRank");
        }
        
    }

}
