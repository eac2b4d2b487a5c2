/*
 * Fills one exchangeable fragment entry in the fragment list. When clicked, it marks itself as the
 * checked entry, sends its data to the exchange panel and records its seat as the selection.
 */
using UnityEngine;

public class DebrisData : MonoBehaviour
{
    /// <summary>
    /// 英雄图片
    /// </summary>
    public UISprite heroSprite;
    /// <summary>
    /// 英雄碎片
    /// </summary>
    public UILabel heroName;
    /// <summary>
    /// 查看碎片
    /// </summary>
    public UILabel checkLab;
    /// <summary>
    /// 位置id
    /// </summary>
    public int seatId;
    /// <summary>
    /// 碎片数据
    /// </summary>
    private ChipExchangeData mDebrisPro;

    public void Init(ChipExchangeData chipPro)
    {
        mDebrisPro = chipPro;
        KitBagAtlasManager.Instance.SetSprite(heroSprite, mDebrisPro.mSecretShopPro.mRewardGoodPro.mCard.GetImg());
        //如果是碎片
        //获取后位英雄的名称
        ItemPro itemPro = mDebrisPro.mSecretShopPro.mRewardGoodPro.mCard as ItemPro;
        // When the reward card is an item linked to a hero, the hero's name is shown in place of
        // the item's name.
        if (itemPro != null && itemPro.mHeroPro!=null)
        {
            heroName.text = itemPro.mHeroPro.GetName();
        }        
        else
        {
            heroName.text = mDebrisPro.mSecretShopPro.mRewardGoodPro.mCard.GetName();
        }
    }

    void OnClick()
    {
        // Clearing every entry's label first leaves this entry as the only one showing the check
        // text.
        DebrisUpManager.instance.CleanAllToggleBtnlab();
        checkLab.text = LabelDescManager.GetStr("DebrisUpManager_Start_debrisData_checkLab");
        DebrisUpManager.instance.debrisChangeManager.Init(mDebrisPro);
        DebrisUpManager.instance.selectNum = seatId;
    }
}
