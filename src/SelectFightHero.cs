/*
 * Drives one hero seat in the fair arena lineup together with the seat's two skill slots. Init
 * shows the seated hero or an empty seat, InitSkill shows the slot images, and LockSkill stores a
 * view status that Init uses to lock the slots. Clicking the seat switches FairArenaLineUpPanel to
 * its hero list and highlights this seat. If a hero is seated, the click removes it. Clicking a
 * skill slot clears that slot locally and on the server and asks the panel to list skills for it.
 */
using UnityEngine;

public class SelectFightHero : MonoBehaviour {

    /// <summary>
    /// 兵种类型（枪兵、弓弩）
    /// </summary>
    public UISprite heroKind;
    /// <summary>
    /// 英雄头像
    /// </summary>
    public UISprite heroHead;
    /// <summary>
    /// 英雄锁定img
    /// </summary>
    public GameObject lockSpr;

    public UISprite kuang;

    /// <summary>
    ///位置对应的编号(1、2、3 )
    /// </summary>
    public int heroSeatId;
    /// <summary>
    /// 英雄技巧1位置
    /// </summary>
    public GameObject skill1;
    /// <summary>
    /// 英雄技巧2位置
    /// </summary>
    public GameObject skill2;

    private HeroPro mHeroPro;

    private System.Action<int> giveHeroAction;

    /// <summary>
    /// Holds which slot, 1 or 2, was last clicked. It is passed to the panel and sent in the skill
    /// change packet.
    /// </summary>
    private int skillSeatId;
    void Start () {
        UIEventListener.Get(gameObject).onClick += BtnOnClick;

        UIEventListener.Get(skill1.gameObject).onClick += Skill1Setting;
        UIEventListener.Get(skill2.gameObject).onClick += Skill2Setting;
    }
    private void Skill1Setting(GameObject go)
    {
        skillSeatId = 1;
        SelectSprite();

        // The panel receives the seat, the clicked slot object and the slot number, so it can list
        // skills for that exact slot.
        FairArenaLineUpPanel.Instance.InitHeroSkill(heroSeatId, go, skillSeatId);

        skill1.GetComponent<UIButton>().normalSprite = "0000";
        // The slot is reset to "0000", the sprite this class uses for an empty slot. A skill id of
        // 0 in the packet clears the slot on the server before a new skill is picked.
        Singleton<SendPacket>.Instance.FAIL_ARENA_TROOP_SKILL_CHANGE(heroSeatId, 0, skillSeatId);
    }
    private void Skill2Setting(GameObject go)
    {
        skillSeatId = 2;
        SelectSprite();

        FairArenaLineUpPanel.Instance.InitHeroSkill(heroSeatId, go, skillSeatId);

        skill2.GetComponent<UIButton>().normalSprite = "0000";

        // SkillInstruction's equip button paints the chosen skill onto whatever object is stored
        // in this panel field.
        FairArenaLineUpPanel.Instance.skill = skill2;
        Singleton<SendPacket>.Instance.FAIL_ARENA_TROOP_SKILL_CHANGE(heroSeatId, 0, skillSeatId);
    }

	void Update () {
	
	}
    /// <summary>
    /// 初始化英雄位置状态
    /// </summary>
    /// <param name="mHero"></param>
    public void Init(HeroPro mHero)
    {       
        if (mHero == null)
        {
            heroKind.spriteName = "jinka";
            heroHead.spriteName = "kong";
            skill1.GetComponent<UIButton>().isEnabled = false;
            skill2.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            mHeroPro = mHero;
            KitBagAtlasManager.Instance.SetSprite(heroKind, mHeroPro.tColorTypeImg);
            
            KitBagAtlasManager.Instance.SetSprite(heroHead, mHeroPro.tImgName);

            skill1.GetComponent<UIButton>().isEnabled = true;
            skill2.GetComponent<UIButton>().isEnabled = true;
        }
        // The lock uses the status stored by LockSkill, so LockSkill must run before Init for the
        // lock to apply. Outside the Free and None states both slots are disabled, even with a
        // hero seated.
        if (mStatus != FairArenaViewStatusEnum.FairArenaViewStatusEnumFree && mStatus != FairArenaViewStatusEnum.FairArenaViewStatusEnumNone)
        {
            skill1.GetComponent<UIButton>().isEnabled = false;
            skill2.GetComponent<UIButton>().isEnabled = false;
        }
    }
    FairArenaViewStatusEnum mStatus;
    public void LockSkill(FairArenaViewStatusEnum mStatus) 
    {
        this.mStatus = mStatus;
    }
    public void InitSkill(FairArenaTroopSeat mTroop)
    {
        if (mTroop==null)
        {
            skill1.GetComponent<UIButton>().normalSprite = "0000";
            skill2.GetComponent<UIButton>().normalSprite = "0000";
        }
        else
        {
            // mFairSkillList must hold at least two entries. A slot whose entry has no
            // mHeroNamePro shows the empty sprite.
            if (mTroop.mFairSkillList[0].mHeroNamePro == null)
            {
                skill1.GetComponent<UIButton>().normalSprite = "0000";
            }
            else
            {
                skill1.GetComponent<UIButton>().normalSprite = mTroop.mFairSkillList[0].mSkillPro.tImg;
            }
           
            if (mTroop.mFairSkillList[1].mHeroNamePro == null)
            {
                skill2.GetComponent<UIButton>().normalSprite = "0000";
            }
            else
            {

                skill2.GetComponent<UIButton>().normalSprite = mTroop.mFairSkillList[1].mSkillPro.tImg;
            }
        }

    }
    public void DownInit()
    {
        mHeroPro = null;
        Init(mHeroPro);
        InitSkill(null);
       // Refreshes the panel's hero list after this seat empties.
       FairArenaLineUpPanel.Instance.InitHeroHome();
    }
    void GiveUpHero()
    {
     
        DownInit();
        // The seat is cleared on the client before the packet with hero id 0 goes out, and no
        // server reply is awaited.
        Singleton<SendPacket>.Instance.FAIL_ARENA_TROOP_UP_DOWN(heroSeatId, 0);
    }
    public void BtnOnClick(GameObject go)
    {
        // Turns on the hero tab and dims the skill tab, then stores this seat's id so the panel
        // knows where a picked hero goes.
        FairArenaLineUpPanel.Instance.heroHome.value = true;
        FairArenaLineUpPanel.Instance.heroHome.gameObject.GetComponent<UIWidget>().alpha = 1f;
        FairArenaLineUpPanel.Instance.heroSkill.gameObject.GetComponent<UIWidget>().alpha = 0.4f;
        FairArenaLineUpPanel.Instance.heroSeatId = heroSeatId;
        FairArenaLineUpPanel.Instance.InitHeroHome();
        SelectSprite();
        // An empty seat only gets selected. An occupied seat also has its hero removed.
        if (mHeroPro == null)
        {
            return;
        }
        GiveUpHero();
    }

    /// <summary>
    /// 把其它英雄选中状态取消
    /// </summary>
    void SelectSprite()
    {
        // Every sibling seat, this one included, must have a child named "SelectSpr" with a
        // UISprite, or the lookup fails. Only this seat's frame is then highlighted.
        foreach (Transform trans in transform.parent)
        {
            Transform t = trans.FindChild("SelectSpr");
            t.gameObject.GetComponent<UISprite>().spriteName = null;
        }
        kuang.spriteName = "ggg";
    }

}
