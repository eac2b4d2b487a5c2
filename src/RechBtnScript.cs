/*
 * Fills one reward entry for a single-payment reward, showing the reward's description texts and
 * using the first reward good for its icon. If that good is a chip item tied to a hero, tapping
 * the icon opens the hero skill popup at the reward's star level. Otherwise, tapping only logs an
 * error.
 */
using UnityEngine;
using System.Collections.Generic;

public class RechBtnScript : MonoBehaviour {

    public GoodsScript goods;
    public UIAtlas lobbyAtlas;
    public UIAtlas heroAtals;
    public UISprite img,backGround;
    public UISprite DoneSprite;
    public UILabel nameLab, explanLab;
    public UIGrid grid;
    private PayOneRewardPro mPayOnePro;

    private ItemPro itemPro;

    
    HeroPro mHeroPro;
    RewardGoodPro mRewardGoodPro;

    List<RewardGoodPro> rewardGoodProList;

	// Use this for initialization
	void Start () {
        UIEventListener.Get(gameObject).onClick = BtnOnClick;
        UIEventListener.Get(img.gameObject).onClick = ShowHero;
	}
    public void Init(PayOneReward payOneReward)
    {
        mPayOnePro = payOneReward.mPayOneRewardPro;

        
        nameLab.text = mPayOnePro.tUserSeeDesc;
        explanLab.text = mPayOnePro.tRewardDesc;
      
        rewardGoodProList = mPayOnePro.mRuleRewardPro.mRewardGoodProList;
        // Requires at least one reward good, because an empty list makes this index throw.
        RewardGoodPro r=rewardGoodProList[0];
        mRewardGoodPro = r;
        // Attribute rewards take their sprite from the lobby atlas by name. Hero rewards and every
        // other type go through the kit bag atlas manager.
        if (r.mCard.GetTableType() == TableType.TABLE_TYPE_ATTR)
        {
            img.atlas = lobbyAtlas;
            img.spriteName = r.mCard.GetImg();
        }
        else if (r.mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
        {
            KitBagAtlasManager.Instance.SetSprite(img, r.mCard.GetImg());
        }
        else
        {
            KitBagAtlasManager.Instance.SetSprite(img, r.mCard.GetImg());
        }
        if (r.mCard.GetTableType() == TableType.TABLE_TYPE_NORMA_ITEM)///当初道具类型
        {
            ItemPro itempro=(ItemPro)(r.mCard);
            if (itempro.tType == ItemTypeEnum.ITEM_TYPE_CHIP)
            {
                mHeroPro = itempro.mHeroPro;
            }
		    
        }
        // Example: a tPayNum of 2 shows the done mark on the kelingjiang background, while 1 or 0
        // hides it on renwudi.
        if (payOneReward.tPayNum > 1)
        {
            DoneSprite.gameObject.SetActive(true);
            backGround.spriteName = "kelingjiang";
        }
        else
        {
            DoneSprite.gameObject.SetActive(false);
            backGround.spriteName = "renwudi";
        }
    }
    void BtnOnClick(GameObject sender)
    {
    }
    void  ShowHero(GameObject sender)
    {
        // mHeroPro is set only for chip items, so other reward types end in the error branch.
        if (mHeroPro != null)
        {
            GameObject go = PopViewManager.CreatePopPanel("Lobby/ShowHeroSkill");
            go.GetComponent<ShowHeroSkillManager>().Init(mHeroPro,mRewardGoodPro.tStarLv);
            
        }
        else
        {
            Debuger.LogError("rech heroPro not found");
        }
    }
  
}
