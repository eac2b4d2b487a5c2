/*
 * Confirmation popup for buying one fair-arena shop entry. Init keeps the entry and fills the
 * sprite, name, "x"-prefixed count and price from it. Start wires the two buttons: OK sends the
 * purchase by the entry's tId and then closes through PopViewManager, while cancel only closes.
 * Init has to run before OK is clicked, because EnsureBuy reads the kept entry.
 */
using UnityEngine;

/// <summary>
/// Fair-arena shop purchase confirmation. OK sends the purchase and closes.
/// </summary>
public class BuyManager : MonoBehaviour
{
    public UISprite goodsSpr;
    public UILabel goodsName;
    public UILabel goodsNum;
    public UILabel money;
    public GameObject okBtn;
    public GameObject cancelBtn;

    private FairShopPro mShopItem;

    void Start()
    {
        UIEventListener.Get(okBtn).onClick = EnsureBuy;
        UIEventListener.Get(cancelBtn).onClick = Close;
    }

    public void Init(FairShopPro shopItem)
    {
        mShopItem = shopItem;
        KitBagAtlasManager.Instance.SetSprite(goodsSpr, shopItem.mRewardGoodPro.mCard.GetImg());
        goodsName.text = shopItem.mRewardGoodPro.mCard.GetName();
        goodsNum.text = "x" + shopItem.mRewardGoodPro.mRewardNum.ToString();
        money.text = shopItem.tPrice.ToString();
    }

    void EnsureBuy(GameObject go)
    {
        // Closing right after the request does not wait for the server's answer.
        Singleton<SendPacket>.Instance.FAIR_ARENA_SHOP_BUY(mShopItem.tId);
        Close(go);
    }

    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
