using UnityEngine;

/// <summary>
/// Hero head of one troop seat in the troop pop-ups. The level shown is the owner's level.
/// </summary>
public class GuildHeroHead : MonoBehaviour
{
    public UISprite heroHead;
    public UISprite heroBack;
    public UILabel lvLab;

    public void Init(TroopSeatData seatData, int userLv)
    {
        // An empty seat keeps a blank head.
        if (seatData.mHeroPro != null)
        {
            KitBagAtlasManager.Instance.SetSprite(heroHead, seatData.mHeroPro.GetImg());
            heroBack.spriteName = seatData.mHeroPro.tColorTypeImg;
        }
        else
        {
            heroHead.spriteName = string.Empty;
            heroBack.spriteName = string.Empty;
        }
        lvLab.text = "LV " + userLv.ToString();
    }
}
