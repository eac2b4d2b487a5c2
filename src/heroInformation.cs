using UnityEngine;
using System;

/// <summary>
/// Hero detail pop-up. The caller picks which buttons show; put-on hands the hero to the caller's
/// action and closes, give-up only closes.
/// </summary>
public class heroInformation : MonoBehaviour
{
    public GameObject skillBtn;
    public GameObject friendBtn;
    /// <summary>
    /// 上阵
    /// </summary>
    public GameObject shangBtn;
    /// <summary>
    /// 放弃
    /// </summary>
    public GameObject giveUpBtn;
    public UISprite heroHead;
    public UISprite heroKind;
    public UILabel heroName;

    private HeroPro heroPro;

    private Action<HeroPro> selectHeroAction;

    void Start()
    {
        UIEventListener.Get(shangBtn).onClick = PutOn;
        UIEventListener.Get(giveUpBtn).onClick = Close;
    }

    public void Init(HeroPro heroPro, Action<HeroPro> selectHeroAction)
    {
        this.heroPro = heroPro;
        this.selectHeroAction = selectHeroAction;
        KitBagAtlasManager.Instance.SetSprite(heroHead, heroPro.tImgName);
        heroKind.spriteName = heroPro.tColorTypeImg;
        heroName.text = heroPro.tName;
    }

    void PutOn(GameObject go)
    {
        if (selectHeroAction != null)
        {
            selectHeroAction(heroPro);
        }
        Close(go);
    }

    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
