/*
 * Shows one required material on the evolve screen, with its icon and an owned/needed count. There
 * are three Init overloads: an equipment evolve entry, a hero or item offer, or a plain owned
 * equipment shown by level. A click uses whichever data was stored. The equip entry goes to
 * Equipment_Evolve.ShowStep2, and the offer opens heroEvolveManager's hero list or equip list
 * depending on isHero.
 */
using UnityEngine;

public class EvolvePosition : MonoBehaviour {
    public UISprite pic;
    public UISprite head;
    public UILabel laber;
    public bool isHero;
    public bool isEquip;
    public HeroEvolveManager heroEvolveManager;
    public HeroOfferShowData heroOfferShowData;
   

    //for equip
    public Equipment_Evolve equipment_Evolve;
    public EquipTurnShowData equipTurnShowData;

    public string Get02Name(HeroColorPro i)
    {
        return i.mCommonColorTypePro.tBgSpriteName2;
    }

   

    public void Init(EquipTurnShowData data)
    {
        equipTurnShowData = data;
        KitBagAtlasManager.Instance.SetSprite(pic,data.offerPro.mCard.GetImg());
        pic.spriteName = data.offerPro.mCard.GetImg();
        head.spriteName = string.Empty;
        isEquip = true;
        // The label reads owned/needed, and a short owned count is wrapped in NGUI colour tags.
        // For example, 2 owned of 5 needed gives "[FF0000]2[-]/5", which shows the 2 in red.
        if (data.tOwnNum >= data.offerPro.tNum)
        {
            laber.text = data.tOwnNum + "/" + data.offerPro.tNum;
        }
        else
        {
            laber.text = "[FF0000]" + data.tOwnNum + "[-]/" + data.offerPro.tNum;
        }
       

    }


    public void Init(HeroOfferShowData data)
    {
        // The already-selected hero ids are copied into heroEvolveManager.list in place. A null
        // selection leaves that list as it was.
        if (data.mSelectHeroDataList != null)
        {
            heroEvolveManager.list.Clear();
            foreach (var d in data.mSelectHeroDataList)
            {
                heroEvolveManager.list.Add(d.Key);
            }
        }
        heroOfferShowData = data;

        // An item shows its icon in pic and blanks head. A hero puts its portrait in head and its
        // colour frame in pic. Any other table type changes neither sprite and leaves isHero as it
        // was.
        if (data.mCard.GetTableType() == TableType.TABLE_TYPE_NORMA_ITEM)
        {
            isHero = false;
            KitBagAtlasManager.Instance.SetSprite(pic, data.mCard.GetImg());
            head.spriteName = string.Empty;
            
        }
        else if (data.mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
        {
            isHero = true;
            KitBagAtlasManager.Instance.SetSprite(head, data.mCard.GetImg());
            pic.spriteName = (data.mCard as HeroData).heroPro.tColorTypeImg;
        }

        if (data.mNowNum >= data.mCostNum)
        {
            laber.text = data.mNowNum + "/" + data.mCostNum;
        }
        else
        {
            laber.text = "[FF0000]" + data.mNowNum + "[-]/" + data.mCostNum;
        }
        pic.Update();
        head.Update();
    }

    void OnClick()
    {
        // This branch is checked first. isEquip is only ever set to true, by the EquipTurnShowData
        // overload, so the offer branch below cannot run on a slot that once showed equipment.
        if (isEquip && equipTurnShowData != null)
        {
            equipment_Evolve.ShowStep2(equipTurnShowData);
            return;
        }
        if (heroOfferShowData != null)
        {
            if (isHero)
            {
                heroEvolveManager.ShowHeroList(heroOfferShowData);
            }
            else
            {
                heroEvolveManager.ShowEquipList(heroOfferShowData);
            }
        }
    }

    /// <summary>
    /// Sets the icon and a level label but stores no data and sets no flag, so a click on this slot
    /// does nothing unless an earlier Init stored data.
    /// </summary>
    internal void Init(EquipData equipData)
    {
        KitBagAtlasManager.Instance.SetSprite(pic, equipData.mEquipPro.GetImg());
        pic.spriteName = equipData.mEquipPro.GetImg();
        head.spriteName = string.Empty;
        laber.text = "Lv " + equipData.tLv;
    }
}
