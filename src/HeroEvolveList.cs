/*
 * Lists every hero that can pay one evolve offer. Init rebuilds the rows from mAllOfferList and
 * pre-checks the ids in mSelectHeroDataList. Rows call Choose before they check themselves. The
 * select button calls heroEvolveManager.ShowStep1 and then writes the checked hero ids into
 * heroEvolveManager.list.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroEvolveList : MonoBehaviour {
    public GameObject grid;
    public GameObject prefab;
    public List<EvolveListPosition> evolveList;
    public HeroEvolveManager heroEvolveManager;
    public HeroOfferShowData heroOfferShowData;
    
    public UIButton SelectBtn;

    void Start()
    {
        UIEventListener.Get(SelectBtn.gameObject).onClick = Select;
    }

    void Select(GameObject go)
    {
        // ShowStep1 runs before GetSelectNum, so anything it reads from heroEvolveManager.list
        // still holds the previous selection.
        heroEvolveManager.ShowStep1(go);
        GetSelectNum();
    }

    public void Init(HeroOfferShowData data)
    {
        // Rows from the previous offer are destroyed and a new list is started.
        foreach (var a in evolveList)
        {
            Destroy(a.gameObject);
        }
        evolveList = new List<EvolveListPosition>();
        heroOfferShowData = data;
        List<HeroData> dataList = data.mAllOfferList;

        int num = 0;
        foreach (HeroData heroData in dataList)
        {
            GameObject obj = NGUITools.AddChild(grid, prefab);
            // Rows are named 0, 1, 2 and so on, and num ends as the row count. A count of 0 turns
            // on the manager's empty Tip.
            obj.name = (num++).ToString();
            EvolveListPosition listPosition = obj.GetComponent<EvolveListPosition>();
            listPosition.heroEvolveList = this;
            evolveList.Add(listPosition);
            if (data.mSelectHeroDataList.ContainsKey(heroData.tHeroId))
            {
                listPosition.Init(heroData, true);
            }
            else
            {
                listPosition.Init(heroData, false); 
            }
        }
        grid.GetComponent<UIGrid>().repositionNow = true;
        if (num == 0)
        {
            heroEvolveManager.Tip.gameObject.SetActive(true);
        }
        else
        {
            heroEvolveManager.Tip.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// With a cost of 1, every check is cleared and the click is allowed, which makes the list
    /// single-select. Otherwise the click is allowed while fewer than mCostNum rows are checked.
    /// For example, with cost 3 and 3 rows checked, it returns false.
    /// </summary>
    public bool Choose()
    {
        if (heroOfferShowData.mCostNum == 1)
        {
            foreach (var a in evolveList)
            {
                a.isChecked = false;
                a.Check.enabled = false;
            }
            return true;
        }
        
        int count = 0;
        foreach (var a in evolveList)
        {
            if (a.isChecked)
            {
                count++;
            }
        }
        if (count < heroOfferShowData.mCostNum)
        { return true; }
        else
        { return false; }
       

        
    }

    public  void GetSelectNum()
    {
        List<int> selectIds = new List<int>();
        foreach (var a in evolveList)
        {
            
            if(a.isChecked)
            {
                selectIds.Add(a.heroData.tHeroId);
            }
        }
        // heroEvolveManager.list is replaced with a new list object, not filled in place.
        heroEvolveManager.list = selectIds;
    }
}
