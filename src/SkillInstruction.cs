/*
 * Shows one skill's name, description and image in a popup. Init must run first, because it stores
 * the hero seat, skill slot and skill that the equip button later uses. Equipping paints the
 * skill's image on the slot the lineup panel has stored and sends the skill change. Close and
 * uninstall only hide the popup.
 */
using UnityEngine;

public class SkillInstruction : MonoBehaviour {

    /// <summary>
    /// 技巧名称
    /// </summary>
    public UILabel skillName;
    /// <summary>
    /// 技巧说明
    /// </summary>
    public UILabel skillDic;
    /// <summary>
    /// 技巧图片
    /// </summary>
    public UISprite skillPic;
    /// <summary>
    /// 确定按钮
    /// </summary>
    public GameObject equipmentBtn;
    /// <summary>
    /// 卸载按钮
    /// </summary>
    public GameObject uninstallBtn;
    /// <summary>
    /// 返回按钮
    /// </summary>
    public GameObject closeBtn;
    /// <summary>
    /// 武将位置id
    /// </summary>
    private int heroSeatId;
    /// <summary>
    /// 技巧位置Id
    /// </summary>
    private int skillSeatId;
    /// <summary>
    /// 技巧
    /// </summary>
    private FairArenaSkillOffer mFairSkill;


	void Start () {
        UIEventListener.Get(equipmentBtn).onClick += ButtonClick;
        UIEventListener.Get(uninstallBtn).onClick += ButtonClick;
        UIEventListener.Get(closeBtn).onClick += ButtonClick;
	}
	
	void Update () {
	
	}
    private void ButtonClick(GameObject go)
    {
        // The sender is compared to the three button objects, because all three share this one
        // handler.
        if (go==closeBtn)
        {
            this.gameObject.SetActive(false);
        }
        if (go == equipmentBtn)
        {
            GameObject skill = FairArenaLineUpPanel.Instance.skill;
            print(skill.name);
            // The target is the panel's stored slot object, so a slot must have been stored there
            // before the popup opens.
            skill.GetComponent<UIButton>().normalSprite = skillPic.spriteName;
            print(heroSeatId + "  " + mFairSkill.mHeroNamePro.tId + "    " + skillSeatId);
            // The skill is sent by its hero name id together with the seat and slot given to Init.
            Singleton<SendPacket>.Instance.FAIL_ARENA_TROOP_SKILL_CHANGE(heroSeatId, mFairSkill.mHeroNamePro.tId, skillSeatId);
            this.gameObject.SetActive(false);
        }
        if (go == uninstallBtn)
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 技巧说明初始化
    /// </summary>
    /// <param name="mFairSkill"></param>
    public void Init(FairArenaSkillOffer mFairSkill,int heroSeatId,int skillSeatId)
    {
        this.heroSeatId = heroSeatId;
        this.mFairSkill = mFairSkill;
        this.skillSeatId = skillSeatId;

        skillName.text = mFairSkill.mSkillPro.tSkillName;
        skillDic.text = mFairSkill.mSkillPro.tDesc;
        skillPic.spriteName = mFairSkill.mSkillPro.tImg;
    }

}
