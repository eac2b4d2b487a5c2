/*
 * Shows a hero card in a list built from IllustrationsData. Init picks the HeroPro variant whose
 * colour type matches the arena's configured hero colour, shows its name and head, and unlocks the
 * card. A tap opens the hero information popup with the skill and friend buttons hidden and the
 * other two shown, and passes that variant and the selection callback on.
 */
using UnityEngine;
using System;

public class ConquerHero : MonoBehaviour
{


    /// <summary>
    /// 头像
    /// </summary>
    public UISprite HeroHeadPic;
    /// <summary>
    /// 英雄品质
    /// </summary>
    public UISprite heroKind;
    /// <summary>
    /// 英雄名
    /// </summary>
    public UILabel heroName;
    /// <summary>
    /// 英雄星
    /// </summary>
    public UISprite heroStar;
    /// <summary>
    /// 锁
    /// </summary>
    public UISprite lockSpr;
    /// <summary>
    /// 数据类
    /// </summary>
    private IllustrationsData heroData;
    /// <summary>
    /// hero属性
    /// </summary>
    private HeroPro heroPro;

    /// <summary>
    /// 选择英雄代理  传进去的代理
    /// </summary>
    private Action<HeroPro> selectHeroAction;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick += HeroDetailShow;
    }
    /// <summary>
    /// 打开英雄详细界面
    /// </summary>
    private void HeroDetailShow(GameObject go)
    {
        GameObject obj = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_HeroInfromation);
        obj.GetComponent<heroInformation>().skillBtn.SetActive(false);

        obj.GetComponent<heroInformation>().friendBtn.SetActive(false);

        obj.GetComponent<heroInformation>().shangBtn.SetActive(true);

        obj.GetComponent<heroInformation>().giveUpBtn.SetActive(true);
        //数值赋予
        obj.GetComponent<heroInformation>().Init(heroPro, selectHeroAction);
    }

    public void Init(IllustrationsData data, Action<HeroPro> selectHeroAction)
    {
        heroData = data;

        //0 - 白 ， 1 - 绿 ， 2 - 蓝  ， 3 - 紫
        HeroColorTypeEnum colorType = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaProData.tHeroColor;

        // The hero must have a variant in that colour: Find returns null otherwise, and heroPro is
        // dereferenced just below.
        heroPro = data.mHeroNamePro.mHeroProList.Find((HeroPro o) =>
        {
            return o.tColorType == colorType;
        });

        this.selectHeroAction = selectHeroAction;

        heroName.text = heroPro.tName;
        lockSpr.gameObject.SetActive(false);

        // Enables the collider that receives the tap registered in Start.
        gameObject.GetComponent<BoxCollider>().enabled = true;

        //头像
        KitBagAtlasManager.Instance.SetSprite(HeroHeadPic, heroPro.tImgName);
    }
}
