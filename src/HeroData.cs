using System.Collections.Generic;

/// <summary>
/// One of a hero's other skills.
/// </summary>
public class HeroSkillData
{
    public SkillPro mSkillPro;
}

/// <summary>
/// A hero's skills besides its main one, in slot order.
/// </summary>
public class HeroSkillDataManager
{
    public List<HeroSkillData> mHeroSkillDataList = new List<HeroSkillData>();
}

/// <summary>
/// A hero the player owns.
/// </summary>
public class HeroData : ICard
{
    /* instance id */
    public int tHeroId;
    public int tLv;
    /* star exp inside the current star */
    public int tStarExp;
    public HeroPro heroPro;
    /* current star; null without a star */
    public OfficerStarPro mOfficerStarPro;
    public HeroSkillDataManager mHeroSkillDataManager = new HeroSkillDataManager();

    /* star sprite, e.g. "xing03" for 3 stars; empty without a star */
    public string StarImg
    {
        get { return mOfficerStarPro == null ? string.Empty : "xing0" + mOfficerStarPro.tId; }
    }

    public int GetId()
    {
        return tHeroId;
    }

    /* main skill */
    public SkillPro GetSkillPro()
    {
        return heroPro.mSkillPro;
    }

    public string GetImg()
    {
        return heroPro.tImgName;
    }

    public string GetName()
    {
        return heroPro.tName;
    }

    public TableType GetTableType()
    {
        return TableType.TABLE_TYPE_HERO;
    }
}
