/*
 * Holds one map city's state: its owning country, building kind, id and two progress bars, whose
 * fill amounts are set to fixed values at Start.
 */
using UnityEngine;

public class CityManager : MonoBehaviour {

    public UISprite img;
    public Country country;
    public Building building;
    public UISprite shuProgress;
    public UISprite weiProgress;
    /// <summary>
    /// The id is 1-based, because CountryWarManager reads this city at cityBtns[id - 1].
    /// </summary>
    public int id;

    private CountryWarManager countryWarManager;


	void Start () 
    {
        Init();
	}

    private void Init()
    {
        shuProgress.fillAmount = 0.7f;
        weiProgress.fillAmount = 0.8f;
    }

    public enum Country
    { 
        Wei,
        shu,
        wu,
    }

    public enum Building 
    {
        Town,
        City
    }

}
