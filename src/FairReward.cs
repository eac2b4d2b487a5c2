/*
 * Displays one rank-reward row. Init shows the row's title, rank range, description and reward
 * goods, and lights the row when IsCanGetReward is true for its config. A click sends a claim
 * request and flags this row. When the claim reply arrives, only the flagged row shows the tip and
 * drops its highlight. Every enabled row receives that reply, which is why the flag is needed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 锦标赛奖励脚本
/// </summary>
public class FairReward : MonoBehaviour {
    /// <summary>
    /// 物品
    /// </summary>
    public GoodsScript goods;
    /// <summary>
    /// 背景
    /// </summary>
    public UISprite img;
    /// <summary>
    /// 背景测试
    /// </summary>
    public UITexture backGround;
    /// <summary>
    /// 已完成
    /// </summary>
    public UISprite DoneSprite;
    /// <summary>
    /// 名称
    /// </summary>
    public UILabel nameLab;
    /// <summary>
    /// 说明
    /// </summary>
    public UILabel explanLab;
    /// <summary>
    /// 名次范围
    /// </summary>
    public UILabel LvLimitLab;
    /// <summary>
    /// 网格
    /// </summary>
    public UIGrid grid;
    /// <summary>
    /// 数据结构
    /// </summary>
    public FairArenaRankRewardPro rankRewardPro;
    /// <summary>
    /// 回放信息
    /// </summary>
    public UISprite start;
    /// <summary>
    /// 能领取发光
    /// </summary>
    public GameObject canGetLight;
    public FairRewardManager mFairRewardManager;

    /// <summary>
    /// Marks the row whose click sent the pending claim; it is reset once the reply is handled.
    /// </summary>
    private bool isHasGetReward;
	void Start () {
        UIEventListener.Get(gameObject).onClick += ButtonClick;
        isHasGetReward = false;
	}

    /// <summary>
    /// 按钮按下
    /// </summary>
    /// <param name="go"></param>
    void ButtonClick(GameObject go)
    {
        // Sent on any click, whether or not the row is currently lit.
        Singleton<SendPacket>.Instance.FAIR_ARENA_TODAY_GET_RANK_REWARD();
        isHasGetReward = true;
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(FairArenaRankRewardPro mRewards)
    {
        start.gameObject.SetActive(false);
        rankRewardPro = mRewards;
        nameLab.text = rankRewardPro.tTitle;
        // A range that starts at 1 uses the single-rank text with tRankMin only. Other ranges show
        // both ends, for example min 4 and max 10.
        if(rankRewardPro.tRankMin == 1)
        {
            LvLimitLab.text = string.Format(LabelDescManager.GetStr("FairArena_NowYouRank"), rankRewardPro.tRankMin);
        }
        else
        {
            LvLimitLab.text = string.Format(LabelDescManager.GetStr("FairArena_NowYouRankTwo"), rankRewardPro.tRankMin, rankRewardPro.tRankMax);
        }
        
        explanLab.text = rankRewardPro.tDescForSelf;

        // The per-config check drives both the done sprite and the glow together.
        if (Singleton<UserDataManager>.Instance.mFairArenaDataManager.IsCanGetReward(rankRewardPro))
        {
            DoneSprite.gameObject.SetActive(true);
            canGetLight.SetActive(true);
        }
        else
        {
            DoneSprite.gameObject.SetActive(false);
            canGetLight.SetActive(false);
        }


        List<RewardGoodPro> mRewardgoodList = rankRewardPro.mRuleRewardPro.mRewardGoodProList;
        // Removes goods left from a previous Init before adding new ones. Destroy takes effect at
        // the end of the frame.
        foreach (Transform child in grid.transform)
        {
            Destroy(child.gameObject);
        }
        int n = 0;
        foreach (RewardGoodPro temp in mRewardgoodList)
        {
            // Clones the goods template object assigned in the inspector.
            GameObject obj = NGUITools.AddChild(grid.gameObject, goods.gameObject);
            obj.GetComponent<GoodsScript>().Init(temp);
            // Only the first good sets the row's image.
            if (n == 0)
            {
                KitBagAtlasManager.Instance.SetSprite(img, temp.mCard.GetImg());
            }
            n++;


        }

        grid.repositionNow = true;
    }


    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes op)
    {
        switch (op)
        {
            case Opcodes.FAIR_ARENA_TODAY_GET_RANK_REWARD:
                if(isHasGetReward)
                {
                    GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("FairArena_AllReadyGet"));
                    DoneSprite.gameObject.SetActive(false);
                    canGetLight.SetActive(false);
                    isHasGetReward = false;
                }
                break;
        }
    }
}
