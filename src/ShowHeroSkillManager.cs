using UnityEngine;

/// <summary>
/// Hero preview pop-up: picture, name, star level and the hero's skill.
/// </summary>
public class ShowHeroSkillManager : MonoBehaviour
{
    public UITexture heroTex;
    public UILabel heroName;
    /// <summary>
    /// 星级, one sprite per star
    /// </summary>
    public UISprite[] star = new UISprite[6];
    public UILabel skillName;
    public UILabel skillDesc;
    public GameObject closeBtn;

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = Close;
    }

    /// <summary>
    /// Shows the first starLv stars and hides the rest.
    /// </summary>
    public void Init(HeroPro heroPro, int starLv)
    {
        heroTex.mainTexture = Resources.Load("HeroTex/" + heroPro.tImgName) as Texture;
        heroName.text = heroPro.tName;
        for (int i = 0; i < star.Length; i++)
        {
            star[i].gameObject.SetActive(i < starLv);
        }
        if (heroPro.mSkillPro != null)
        {
            skillName.text = heroPro.mSkillPro.tSkillName;
            skillDesc.text = heroPro.mSkillPro.tDesc;
        }
        else
        {
            skillName.text = string.Empty;
            skillDesc.text = string.Empty;
        }
    }

    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
