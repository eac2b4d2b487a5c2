using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hero evolve screen. Step 1 shows the cost slots; a slot opens the hero picker or the item
/// offer, and the picker hands the checked hero ids back in list.
/// </summary>
public class HeroEvolveManager : MonoBehaviour
{
    /// <summary>
    /// 无英雄提示
    /// </summary>
    public UILabel Tip;
    /// <summary>
    /// Chosen hero ids of the open offer.
    /// </summary>
    public List<int> list = new List<int>();
    /// <summary>
    /// 第一步
    /// </summary>
    public GameObject step1;
    /// <summary>
    /// 英雄选择列表
    /// </summary>
    public HeroEvolveList heroList;
    /// <summary>
    /// 道具消耗界面
    /// </summary>
    public GameObject equipList;
    public UISprite equipIcon;
    public UILabel equipName;
    public UILabel equipNum;

    public void ShowStep1(GameObject go)
    {
        step1.SetActive(true);
        heroList.gameObject.SetActive(false);
        equipList.SetActive(false);
    }

    public void ShowHeroList(HeroOfferShowData data)
    {
        step1.SetActive(false);
        equipList.SetActive(false);
        heroList.gameObject.SetActive(true);
        heroList.heroEvolveManager = this;
        heroList.Init(data);
    }

    /// <summary>
    /// Item offer: icon, name and owned/needed, the owned count red when short.
    /// </summary>
    public void ShowEquipList(HeroOfferShowData data)
    {
        step1.SetActive(false);
        heroList.gameObject.SetActive(false);
        equipList.SetActive(true);
        KitBagAtlasManager.Instance.SetSprite(equipIcon, data.mCard.GetImg());
        equipName.text = data.mCard.GetName();
        if (data.mNowNum >= data.mCostNum)
        {
            equipNum.text = data.mNowNum + "/" + data.mCostNum;
        }
        else
        {
            equipNum.text = "[FF0000]" + data.mNowNum + "[-]/" + data.mCostNum;
        }
    }
}
