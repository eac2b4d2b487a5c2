/*
 * Runs the country war map. Start registers itself as the static instance, wires the panel buttons
 * and a click handler on every city, then puts the player marker on city 7. A city click checks
 * reach against the downloaded distance table and opens CityTipsScript, whose buttons write
 * playPos back here.
 */
using UnityEngine;
using System.Collections.Generic;

public class CountryWarManager : MonoBehaviour 
{
    public static CountryWarManager instance;
    public CityTipsScript mCityTipsScript;

    public GameObject shopBtn;
    public GameObject showTipsBtn;
    public GameObject tips;
    /// <summary>
    /// Ordered so that the city with id n sits at index n - 1; playPos and city ids index this
    /// array that way.
    /// </summary>
    public CityManager[] cityBtns;
    public UIButton closeBtn;
    public GameObject closeTipsBtn;
    public GameObject moveObj;
    public int playPos;

    private Dictionary<int, CountryWarDistancePro> mDistanceDic = new Dictionary<int, CountryWarDistancePro>();
    
    void Start () 
    {
        instance = this;
        UIEventListener.Get(closeBtn.gameObject).onClick = ClosePanel;
        UIEventListener.Get(closeTipsBtn).onClick = CloseTips;
        UIEventListener.Get(shopBtn).onClick = ShowShop;

        for (int i = 0; i < cityBtns.Length; i++)
        {
            UIEventListener.Get(cityBtns[i].gameObject).onClick = TipsShow;
        }


        Init();
	}

    private void Init()
    {
        playPos = 7;
        ShowMoveTips();
    }

    void OnDestroy()
    {
        // Clearing the static reference stops CityTipsScript from reaching a destroyed manager
        // through instance.
        instance = null;
    }

    private void ClosePanel(GameObject sender)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
        PopViewManager.CreatePopPanel("Lobby/MutiFightingInPanel");
    }

    private void TipsShow(GameObject sender)
    {
        int cityId = sender.GetComponent<CityManager>().id;
        mDistanceDic = Singleton<UserDataManager>.Instance.downLoadDataManager.mCountryWarDistanceDic;
        // Only entries whose tCityId equals the current position are tested, and each such entry
        // gives its own result. If none matches, the click does nothing.
        foreach (CountryWarDistancePro mDistance in mDistanceDic.Values)
        {
            if (mDistance.tCityId == playPos)
            {
                
                // A city of the same country as the player's current city opens the popup at any
                // distance. Otherwise the distance entry decides.
                if (mDistance.isCanMove(playPos, cityId) ||cityBtns[playPos - 1].country==cityBtns[cityId - 1].country)
                {
                    tips.SetActive(true);
                    mCityTipsScript.Init(cityBtns[playPos - 1], cityBtns[cityId - 1]);
                }
                else
                {                   
                    GlobalModule.Instance.ShowTextTips("距离过远，无法到达战场！");
                }
            }
        }
            
    }

    private void ShowShop(GameObject sender)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
        PopViewManager.CreatePopPanel("Lobby/MallPanel");
    }

    public void ShowMoveTips()
    {
        moveObj.transform.position = cityBtns[playPos - 1].transform.position;
    }

    private void CloseTips(GameObject sender)
    {
        tips.SetActive(false);
    }
}
