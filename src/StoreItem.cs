/*
 * Shows one fair arena shop item and its remaining purchases. Init reads how many times the item
 * was bought from the shop's buy log and shows the remaining limit. A sold-out item is dimmed and
 * can't be clicked. The buy button opens a buy confirmation panel and the detail button opens a
 * detail panel, and each receives the stored item.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreItem : MonoBehaviour {

    /// <summary>
    /// 武将图片
    /// </summary>
    public UISprite goodsSpr;
    /// <summary>
    /// 武将名称
    /// </summary>
    public UILabel goodsName;
    /// <summary>
    /// 限购
    /// </summary>
    public UILabel buyLimt;
    /// <summary>
    /// 价格
    /// </summary>
    public UILabel money;
    /// <summary>
    /// 详情面板
    /// </summary>
    public GameObject detialPanel;
    /// <summary>
    /// 再次确定购买
    /// </summary>
    public GameObject buySureBtn;
    /// <summary>
    /// 详情按钮
    /// </summary>
    public GameObject detialBtn;

    /// <summary>
    /// 商品条
    /// </summary>
    private FairShopPro mShopItem;
    
    void Start () {
        UIEventListener.Get(buySureBtn).onClick += EnsureBuy;
        UIEventListener.Get(detialBtn).onClick += DetailShow;
    }
    /// <summary>
    /// 再一次确定购买
    /// </summary>
    /// <param name="go"></param>
    void EnsureBuy(GameObject go)
    {
        // The created panel must carry a BuyManager, which receives this item.
        GameObject go1 = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_BuyEnsurePanel);
        go1.GetComponent<BuyManager>().Init(mShopItem);
    }
    //购买条详情
    void DetailShow(GameObject go)
    {
        detialPanel.SetActive(true);
        detialPanel.GetComponent<MallTips>().Init(mShopItem);
    }
    void Update () {
	
	}

	/// <summary>
    /// 初始化Item
    /// </summary>
    /// <param name="mShopItem">fs商城条数据</param>
    public void Init(FairShopPro mShopItem)
    {
        this.mShopItem = mShopItem;
        //限购次数
        int totalBuyNum = 0;
        Dictionary<int, int> buyNumDic = Singleton<UserDataManager>.Instance.mFairShopDataManager.mBuyLogMap;
        // An item missing from the buy log counts as never bought.
        if (buyNumDic.ContainsKey(mShopItem.tId))
        {
            totalBuyNum = buyNumDic[mShopItem.tId];
        }

        //图片
        KitBagAtlasManager.Instance.SetSprite(goodsSpr, mShopItem.mRewardGoodPro.mCard.GetImg());
        //武将名称
        goodsName.text = mShopItem.mRewardGoodPro.mCard.GetName();
        buyLimt.text = string.Format(LabelDescManager.GetStr("FairArena_Shop_BuyLimit"),mShopItem.tBuyLimit-totalBuyNum);
        // The remainder is the limit minus the bought count. With a limit of 5 and 5 bought it is
        // 0, so the item and its detail button stop taking clicks and the item is drawn at half
        // alpha.
        if (mShopItem.tBuyLimit-totalBuyNum<=0)
        {
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<UIWidget>().alpha = 0.5f;

            detialBtn.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            // Both colliders and full alpha are restored, so an item that is set up again doesn't
            // keep an earlier sold-out state.
            GetComponent<BoxCollider>().enabled = true;
            GetComponent<UIWidget>().alpha = 1f;
            detialBtn.GetComponent<BoxCollider>().enabled = true;
        }
        money.text = mShopItem.tPrice.ToString();
    }
}
