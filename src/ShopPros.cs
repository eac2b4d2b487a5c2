using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 竞技场兑换表
/// </summary>
public class ArenaExchangePro
{
    public int tIncPrestigeScore;   //增加声望, <= 0 只显示描述
    public string tDesc;
}

/// <summary>
/// 联盟碎片兑换价格表, keyed by exchange number (today's count + 1)
/// </summary>
public class ChipExchangeNumPro
{
    /// <summary>
    /// With no exchange yet today the row used is key 1; after two exchanges it is key 3.
    /// </summary>
    public int tCostContribution;   //消耗贡献
    public int tCostChip;           //碎片数量
}

/// <summary>
/// 神秘商店表
/// </summary>
public class SecretShopPro
{
    public RewardGoodPro mRewardGoodPro;
}

/// <summary>
/// 比武商店表
/// </summary>
public class FairShopPro
{
    public int tId;
    public int tLabel;              //1 碎片页, 2 道具页
    public int tIndex;              //排序, 大的在前
    public int tPrice;
    public int tBuyLimit;
    public TableType tGoodsType;    //TABLE_TYPE_NORMA_ITEM / TABLE_TYPE_GEM
    public int tGoodsId;
    public RewardGoodPro mRewardGoodPro;
}

/// <summary>
/// 每日折扣商品表
/// </summary>
public class DailyGoodsDiscountPro
{
    public int tNowCostGold;        //现价
    public int tSrcCostGold;        //原价
    public int tVipLimit;           //VIP等级需大于此值
    public int tDailyCanBuyNum;     //每日可购买次数
    public string tShowImg;         //"HeroTex/" + tShowImg
    public RewardGoodPro mRewardGoodPro;
}

/// <summary>
/// 第n次购买价格表 (DownLoadDataManger.GetNumPricePro)
/// </summary>
public class NumPricePro
{
    public NumPriceProTypeEnum tType;
    public int tNum;        //第几次购买
    public int tCostGold;
}

/// <summary>
/// 单笔充值奖励表
/// </summary>
public class PayOneRewardPro
{
    public string tUserSeeDesc;
    public string tRewardDesc;
    public RuleRewardPro mRuleRewardPro;
}

/// <summary>
/// VIP等级表
/// </summary>
public class VipLvPro
{
    public int tBuyMuscleNum;   //每日可购买体力次数
}
