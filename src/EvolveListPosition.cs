/*
 * Drives one row of the hero pick list for evolving. Init fills the frame, portrait,
 * level-and-name label, star and skill icons from a HeroData and sets the starting check state. A
 * click toggles the check, but checking first asks the owning HeroEvolveList through Choose.
 * isChecked and Check.enabled always change together.
 */
using UnityEngine;

public class EvolveListPosition : MonoBehaviour {
    public UISprite heroBack;
    public UISprite heroHead;
    public UILabel heroText;
    public UISprite[] heroSkill;
    public UISprite Check;
    public UIButton SelectBtn;
    public HeroData heroData;
    public HeroEvolveList heroEvolveList;
   
    public bool isChecked = false;
    public UISprite heroStar;
    public void Init(HeroData data,bool check)
    {
        // Every skill icon is blanked first, so slots this hero does not fill stay empty.
        foreach (UISprite spr in heroSkill)
        {
            spr.spriteName = string.Empty;
        }
        heroStar.spriteName = data.StarImg;
        heroData = data;
        heroBack.spriteName = data.heroPro.tColorTypeImg;
        KitBagAtlasManager.Instance.SetSprite(heroHead, data.heroPro.tImgName);
        heroText.text = "LV " +data.tLv+" " +heroData.heroPro.tName;
        Check.enabled = check;
        isChecked = check;
        // Slot 0 takes GetSkillPro's icon and the loop starts at 1, so heroSkill needs at least as
        // many slots as mHeroSkillDataList has entries.
        heroSkill[0].spriteName = data.GetSkillPro().tImg;
        for (int i = 1; i < data.mHeroSkillDataManager.mHeroSkillDataList.Count; i++)
        {
            if(data.mHeroSkillDataManager.mHeroSkillDataList[i].mSkillPro!=null)
            heroSkill[i].spriteName = data.mHeroSkillDataManager.mHeroSkillDataList[i].mSkillPro.tImg;
        }
    }

    void Awake()
    {
        UIEventListener.Get(SelectBtn.gameObject).onClick = Select;
        Check.enabled = false;
        isChecked = false;
    }

    void Select(GameObject go)
    {
        // Unchecking never asks Choose. Checking stops here when Choose refuses. When mCostNum is
        // 1, Choose first clears every row, so this row ends up the only one checked.
        if (!isChecked && !heroEvolveList.Choose())
        {
            return; 
        }
        isChecked = !isChecked;
        Check.enabled = !Check.enabled;
    }

}
