using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hero picker of the star-up screen: the player's heroes as ChipheroPrefab cards, a page at a
/// time. A card click hands its hero to ChipUpManager and closes the picker; a swipe on a card
/// turns the page.
/// </summary>
public class ChipSelectHero : MonoBehaviour
{
    public UIGrid grid;
    /// <summary>
    /// 英雄卡片 (ChipheroPrefab)
    /// </summary>
    public GameObject heroPrefab;
    public GameObject closeBtn;
    /// <summary>
    /// 每页英雄数
    /// </summary>
    public int pageSize = 8;

    private List<HeroData> mHeroList = new List<HeroData>();

    private int page;

    /// <summary>
    /// The first load is only added as a child, so it initialises itself here.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = Close;
        Init();
    }

    public void Init()
    {
        mHeroList = new List<HeroData>(Singleton<UserDataManager>.Instance.mHeroDataList.Values);
        page = 0;
        ShowPage();
    }

    public void Close(GameObject go)
    {
        gameObject.SetActive(false);
    }

    public void SelectBefore(GameObject go)
    {
        if (page > 0)
        {
            page--;
            ShowPage();
        }
    }

    public void SelectAfter(GameObject go)
    {
        if ((page + 1) * pageSize < mHeroList.Count)
        {
            page++;
            ShowPage();
        }
    }

    void ShowPage()
    {
        foreach (Transform item in grid.transform)
        {
            // Hidden at once so the grid lines up only the new page.
            item.gameObject.SetActive(false);
            Destroy(item.gameObject);
        }
        for (int i = page * pageSize; i < mHeroList.Count && i < (page + 1) * pageSize; i++)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, heroPrefab);
            go.name = i.ToString();
            ChipheroPrefab card = go.GetComponent<ChipheroPrefab>();
            card.manager = this;
            card.isUsed = IsUsed(mHeroList[i]);
            card.IsUsed.SetActive(card.isUsed);
            card.Init(mHeroList[i]);
        }
        grid.repositionNow = true;
    }

    /// <summary>
    /// A hero is in use when a seat of the player's own troop holds it.
    /// </summary>
    bool IsUsed(HeroData heroData)
    {
        foreach (TroopSeatData seat in Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList.Values)
        {
            if (seat.mHeroPro != null && seat.mHeroPro.tId == heroData.heroPro.tId)
            {
                return true;
            }
        }
        return false;
    }
}
