/*
 * Runs the popup that opens when the player picks a city on the war map. Init stores the player's
 * city and the picked city and enables one of the two buttons. Either button moves the player
 * marker to the picked city through CountryWarManager and then hides the popup.
 */
using UnityEngine;

public class CityTipsScript : MonoBehaviour 
{
    public UIButton attackBtn;
    public UIButton defenseBtn;

    private CityManager mMycity;
    private CityManager mOtherCity;
	
    void Start () 
    {
       UIEventListener.Get(attackBtn.gameObject).onClick = GoAttack;
       UIEventListener.Get(defenseBtn.gameObject).onClick = GoDefense;
    }

    public void Init(CityManager myCity, CityManager otherCity)
    {
        mMycity = myCity;
        mOtherCity = otherCity;
        // A city of the player's own country can only be defended and an enemy city can only be
        // attacked, so exactly one button is enabled.
        if (mMycity.country == mOtherCity.country)
        {
            attackBtn.isEnabled = false;
            defenseBtn.isEnabled = true;
        }
        else
        {
            attackBtn.isEnabled = true;
            defenseBtn.isEnabled = false;
        }            
    }

    private void GoAttack(GameObject sender)
    {
        // The target changes to the player's country on the client at once, with no server reply
        // awaited. Its sprite is the country's: "wei01", "shu01" or "wu01".
        CountryWarManager.instance.cityBtns[mOtherCity.id - 1].country = mMycity.country;
        CountryWarManager.instance.cityBtns[mOtherCity.id - 1].img.spriteName = mMycity.country.ToString().ToLower() + "01";
        // playPos must be set before ShowMoveTips, because that method places the marker at the
        // city whose id is in playPos.
        CountryWarManager.instance.playPos = mOtherCity.id;
        CountryWarManager.instance.ShowMoveTips();
        this.gameObject.SetActive(false);
    }

    private void GoDefense(GameObject sender)
    {
        CountryWarManager.instance.playPos = mOtherCity.id;
        CountryWarManager.instance.ShowMoveTips();
        this.gameObject.SetActive(false);
    }
}
