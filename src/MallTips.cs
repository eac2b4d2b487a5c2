/*
 * Shows the icon and name of one fair-arena shop entry through its reward card, and hides itself
 * when the close button is clicked.
 */
using UnityEngine;

/// <summary>
/// Detail view of a fair-arena shop entry.
/// </summary>
public class MallTips : MonoBehaviour
{
    public UISprite goodsSpr;
    public UILabel goodsName;
    public GameObject closeBtn;

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = Close;
    }

    public void Init(FairShopPro shopItem)
    {
        // The icon moves to the bag atlas when KitBagAtlasManager has one.
        KitBagAtlasManager.Instance.SetSprite(goodsSpr, shopItem.mRewardGoodPro.mCard.GetImg());
        goodsName.text = shopItem.mRewardGoodPro.mCard.GetName();
    }

    void Close(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
