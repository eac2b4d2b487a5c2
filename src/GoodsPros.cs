using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A table row shown as a card: its name and image.
/// </summary>
public abstract class CardPro : ICard
{
    public string tName;
    public string tImg;

    public string GetImg()
    {
        return tImg;
    }

    public string GetName()
    {
        return tName;
    }

    public abstract TableType GetTableType();
}

/// <summary>
/// 道具表
/// </summary>
public class ItemPro : CardPro
{
    public int tId;                     //1999 = 万能升星碎片
    public ItemTypeEnum tType;
    public HeroPro mHeroPro;            //碎片对应英雄, 非碎片为null
    public HeroNamePro mHeroNamePro;    //碎片对应英雄名

    public override TableType GetTableType()
    {
        return TableType.TABLE_TYPE_NORMA_ITEM;
    }
}

/// <summary>
/// 装备表
/// </summary>
public class EquipPro
{
    public string tImg;

    public string GetImg()
    {
        return tImg;
    }
}

/// <summary>
/// 宝石表
/// </summary>
public class GemPro : CardPro
{
    public int tId;

    public override TableType GetTableType()
    {
        return TableType.TABLE_TYPE_GEM;
    }
}

/// <summary>
/// 玩家属性表 (金币, 体力...), keyed by AttrType
/// </summary>
public class UserAttrPro : CardPro
{
    public AttrType tId;

    public override TableType GetTableType()
    {
        return TableType.TABLE_TYPE_ATTR;
    }
}

/// <summary>
/// 展示用奖励物品表 (比武积分...), keyed by ShowRewardGoodsEnum
/// </summary>
public class ShowRewardGoodsPro : CardPro
{
    public ShowRewardGoodsEnum tId;
    public TableType tTableType;    //按哪种表类型展示

    public override TableType GetTableType()
    {
        return tTableType;
    }
}

/// <summary>
/// 一个奖励/消耗: 数量 + 物品
/// </summary>
public class RewardGoodPro
{
    public ICard mCard;
    public int mRewardNum;
    public int tStarLv;     //英雄奖励的星级

    public RewardGoodPro()
    {
    }

    public RewardGoodPro(int num, ICard card)
    {
        mRewardNum = num;
        mCard = card;
    }
}

/// <summary>
/// 奖励组表; [0] is the headline reward
/// </summary>
public class RuleRewardPro
{
    public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();
}

/// <summary>
/// 装备进阶消耗
/// </summary>
public class EquipTurnOfferPro
{
    public ICard mCard;
    public int tNum;    //所需数量
}
