using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 英雄表: one row per colour variant of a hero
/// </summary>
public class HeroPro : ICard
{
    public int tId;
    public string tName;
    public string tImgName;                 //头像 sprite, "HeroTex/" + tImgName 大图
    public string tColorTypeImg;            //品质框 sprite
    public HeroColorTypeEnum tColorType;
    public string tRankerTypeImg;           //兵种 sprite
    public SkillPro mSkillPro;
    public HeroNamePro mHeroNamePro;

    /* 兵种图标名 */
    public string RankerTypeName
    {
        get { return tRankerTypeImg; }
    }

    public string GetImg()
    {
        return tImgName;
    }

    public string GetName()
    {
        return tName;
    }

    public TableType GetTableType()
    {
        return TableType.TABLE_TYPE_HERO;
    }
}

/// <summary>
/// 英雄名表: shared by all colour variants of one hero
/// </summary>
public class HeroNamePro
{
    public int tId;
    public int tIsUseInFairArena;       //0 = 比武不可用
    public int tFairArenaSkillNum;      //比武技能数
    public int tStarEatSelfExp;         //吃自己碎片的升星经验
    public int tStarEatOtherExp;        //吃其他碎片的升星经验
    public List<HeroPro> mHeroProList = new List<HeroPro>();
    public Dictionary<int, HeroNamePro> mFairArenaExcludeDic = new Dictionary<int, HeroNamePro>();  //比武互斥英雄
    public ItemPro mChipPro;            //碎片
}

/// <summary>
/// 技能表
/// </summary>
public class SkillPro
{
    public int tId;
    public string tImg;
    public string tSkillName;
    public string tDesc;
}

/// <summary>
/// 英雄品质表
/// </summary>
public class HeroColorPro
{
    public CommonColorTypePro mCommonColorTypePro;
}

/// <summary>
/// 通用品质表
/// </summary>
public class CommonColorTypePro
{
    public string tBgSpriteName2;
}

/// <summary>
/// 英雄星级表, keyed by star 1..6; tUplvNeedExp is the exp from star tId - 1 to star tId
/// </summary>
public class OfficerStarPro
{
    public int tId;
    public int tUplvNeedExp;

    /* 从0星升到starLv星所需总经验 */
    public static int GetAllExperience(int starLv)
    {
        Dictionary<int, OfficerStarPro> starList = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList;
        int allExp = 0;
        for (int lv = 1; lv <= starLv; lv++)
        {
            if (starList.ContainsKey(lv))
            {
                allExp += starList[lv].tUplvNeedExp;
            }
        }
        return allExp;
    }

    /* 总经验能达到的星级 (0 .. 最高星) */
    public static int ReturnLv(int allExp)
    {
        Dictionary<int, OfficerStarPro> starList = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList;
        int lv = 0;
        int needExp = 0;
        while (starList.ContainsKey(lv + 1))
        {
            needExp += starList[lv + 1].tUplvNeedExp;
            if (allExp < needExp)
            {
                break;
            }
            lv++;
        }
        return lv;
    }
}

/// <summary>
/// 星魂层表: 12 souls and their lines
/// </summary>
public class StarSoulLayerPro
{
    public AdditionData additionData = new AdditionData();     //整层加成
    public List<StarSoulPro> starSoulProList = new List<StarSoulPro>();
    public List<StarSoulLinePro> starSoulLineProList = new List<StarSoulLinePro>();
}

/// <summary>
/// 星魂表
/// </summary>
public class StarSoulPro
{
    public AdditionData additionData = new AdditionData();
}

/// <summary>
/// 星魂连线表: open once every soul of tCostSoulId is composed
/// </summary>
public class StarSoulLinePro
{
    public int[] tCostSoulId = new int[0];
    public AdditionData additionData = new AdditionData();
}
