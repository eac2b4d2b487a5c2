/*
 * Shows one seat in the fair arena lineup. UpdateHero(heroPro, mSeat) stores a hero and its seat
 * and redraws. With a hero it shows name, portrait, quality frame and kind, but stars and level
 * come from the arena-wide settings rather than from the hero; with none it blanks every field.
 * InitHero blanks the same fields without touching heroPro or mSeat, so a later UpdateHero() draws
 * the stored hero again.
 */
using UnityEngine;

public class FairAernaHeroPosition : MonoBehaviour
{
    /// <summary>
    /// 英雄图片
    /// </summary>
    public UISprite heroPic;
    /// <summary>
    /// 英雄name
    /// </summary>
    public UILabel heroName;
    /// <summary>
    /// 英雄等级
    /// </summary>
    public UILabel heroLv;
    /// <summary>
    /// 英雄ID
    /// </summary>
    public int heroId;
    /// <summary>
    /// 英雄位置
    /// </summary>
    public int seatId;
    /// <summary>
    /// 英雄紫色白色绿色框
    /// </summary>
    public UISprite heroQuatity;
    /// <summary>
    /// 灰色背景框
    /// </summary>
    public UISprite gray;
    /// <summary>
    /// 英雄等级背景框
    /// </summary>
    public UISprite lvSpr;
    /// <summary>
    /// 英雄星级
    /// </summary>
    public UISprite heroStar;
    /// <summary>
    /// 英雄种类
    /// </summary>
    public UISprite heroKind;

    /// <summary>
    /// The hero on this seat, or null for an empty seat; UpdateHero() branches on it.
    /// </summary>
    public HeroPro heroPro;

    public UISprite lockSpr;
    /// <summary>
    /// 战斗胜利所需英雄位置
    /// </summary>
    public UISprite mubiaoSpr;
    /// <summary>
    /// 英雄阵型类
    /// </summary>
    public FairArenaTroopSeat mSeat;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 服务器返回更新
    /// </summary>
    /// <param name="heroPro"></param>
    /// <param name="mSeat"></param>
    public void UpdateHero(HeroPro heroPro,FairArenaTroopSeat mSeat)
    {
        this.heroPro = heroPro;
        this.mSeat = mSeat;
        UpdateHero();

    }
    /// <summary>
    /// 空位
    /// </summary>
    public void InitHero()
    {
        heroPic.spriteName = string.Empty;
        heroName.text = string.Empty;
        heroQuatity.spriteName = string.Empty;
        gray.spriteName = string.Empty;
        heroStar.spriteName = string.Empty;
        heroKind.spriteName = string.Empty;
        lvSpr.spriteName = string.Empty;
        heroLv.text = string.Empty;
        if (mubiaoSpr != null)
        {
            mubiaoSpr.gameObject.SetActive(false);
        }
        heroId = 0;
    }
    public void UpdateHero()
    {
        if (heroPro != null)
        {
            //战斗胜利所需英雄位置
            int tMatchNeedHero = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaProData.tMatchNeedHero;
            KitBagAtlasManager.Instance.SetSprite(heroPic, heroPro.tImgName);
            heroName.text = heroPro.tName;
            // The star sprite name is built from the arena star level, e.g. level 3 gives xing03.
            heroStar.spriteName = "xing0" + Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaProData.tStarLv;
            heroQuatity.spriteName = heroPro.tColorTypeImg;
            heroKind.spriteName = heroPro.RankerTypeName;
            gray.spriteName = "touxiangdi";
            lvSpr.spriteName = "024";
            // The level shown is the arena-wide hero level, so every seat shows the same number.
            heroLv.text = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaProData.tHeroLv.ToString();
            // heroId takes the seat's tId, not an id from heroPro, so mSeat must be set whenever
            // heroPro is.
            heroId = mSeat.tId;


            if (mubiaoSpr != null)
            {
                // The target marker shows on seats 1 to tMatchNeedHero: with 3, seats 1, 2 and 3
                // get it, while 0 and 4 do not.
                if (heroId <= tMatchNeedHero && heroId > 0)
                {
                    mubiaoSpr.gameObject.SetActive(true);

                }
                else
                {
                    mubiaoSpr.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // An empty seat is blanked the same way InitHero does it, so the marker and heroId
            // reset as well.
            heroPic.spriteName = string.Empty;
            heroName.text = string.Empty;
            heroQuatity.spriteName = string.Empty;
            gray.spriteName = string.Empty;
            heroStar.spriteName = string.Empty;
            heroKind.spriteName = string.Empty;
            lvSpr.spriteName = string.Empty;
            heroLv.text = string.Empty;
            if (mubiaoSpr != null)
            {
                mubiaoSpr.gameObject.SetActive(false);
            }
            heroId = 0;
        }
    }
}
