/*
 * Holds the downloaded configuration tables as dictionaries and lists keyed by id or enum, and
 * offers lookups that turn a missing entry into a neutral value: 0 for int settings, an empty
 * string for string settings and null for rows. CreateRewardPro picks a table by its type, looks
 * up the row and wraps it, as the card, in a RewardGoodPro. The lookups only read the tables;
 * nothing here fills or clears them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 下载的配置表 (sic "Manger"). The host fills the tables; rows are linked to each other when filled.
/// </summary>
public class DownLoadDataManger
{
    /* 配置项 */
    public Dictionary<IntProEnum, int> mIntProDic = new Dictionary<IntProEnum, int>();
    public Dictionary<IntBaseProEnum, int> mIntBaseProDic = new Dictionary<IntBaseProEnum, int>();
    public Dictionary<StrProEnum, string> mStrProDic = new Dictionary<StrProEnum, string>();

    /* 第n次购买价格 */
    public List<NumPricePro> mNumPriceProList = new List<NumPricePro>();

    /// <summary>
    /// Keyed by AttrType; CreateRewardPro casts the row id to AttrType to look here, so the enum's
    /// numbers must match the ids it is given.
    /// </summary>
    public Dictionary<AttrType, UserAttrPro> mUserAttrProList = new Dictionary<AttrType, UserAttrPro>();
    public Dictionary<int, HeroPro> heroProList = new Dictionary<int, HeroPro>();
    public Dictionary<int, HeroNamePro> mHeroNameProList = new Dictionary<int, HeroNamePro>();
    public Dictionary<int, SkillPro> skillProList = new Dictionary<int, SkillPro>();
    public Dictionary<int, ItemPro> mItemProList = new Dictionary<int, ItemPro>();
    public Dictionary<int, GemPro> mGemProList = new Dictionary<int, GemPro>();
    public Dictionary<int, RuleRewardPro> mRuleRewardProList = new Dictionary<int, RuleRewardPro>();
    public Dictionary<int, SystemMailPro> mSystemMailProList = new Dictionary<int, SystemMailPro>();
    public Dictionary<int, ArenaExchangePro> mArenaExchangeProList = new Dictionary<int, ArenaExchangePro>();
    public Dictionary<int, ChipExchangeNumPro> mChipExchangeNumProDic = new Dictionary<int, ChipExchangeNumPro>();
    public Dictionary<int, LeaguePositionPro> mLeaguePositionProDic = new Dictionary<int, LeaguePositionPro>();
    public Dictionary<int, VipLvPro> mVipLvProList = new Dictionary<int, VipLvPro>();
    public Dictionary<int, CountryWarDistancePro> mCountryWarDistanceDic = new Dictionary<int, CountryWarDistancePro>();
    public Dictionary<int, SignInPro> mSignInProList = new Dictionary<int, SignInPro>();
    public Dictionary<int, VipSignPro> mVipSignProDic = new Dictionary<int, VipSignPro>();
    public Dictionary<int, StarSoulLayerPro> mStarSoulLayerProDic = new Dictionary<int, StarSoulLayerPro>();
    public Dictionary<int, GateChapterPro> gateChapterProList = new Dictionary<int, GateChapterPro>();
    public Dictionary<int, GatePro> gateProList = new Dictionary<int, GatePro>();
    public Dictionary<int, BanneretPro> mBanneretProList = new Dictionary<int, BanneretPro>();
    public Dictionary<int, OfficerStarPro> mOfficerStarProList = new Dictionary<int, OfficerStarPro>();
    public Dictionary<ShowRewardGoodsEnum, ShowRewardGoodsPro> mShowRewardGoodsProDic = new Dictionary<ShowRewardGoodsEnum, ShowRewardGoodsPro>();
    public List<FairArenaRankRewardPro> mFairArenaRankRewardPro = new List<FairArenaRankRewardPro>();
    public List<FairShopPro> mFairShopProList = new List<FairShopPro>();
    public List<OnlineRewardNewPro> mOnlineRewardNewProList = new List<OnlineRewardNewPro>();
    public List<NoticeFormatPro> mNoticeFormatProList = new List<NoticeFormatPro>();

    /* 整数配置, 没有则为0 */
    public int GetIntProValue(IntProEnum id)
    {
        int value;
        // TryGetValue makes a missing key read as 0 without throwing, so an absent setting and one
        // set to 0 look the same to callers.
        return mIntProDic.TryGetValue(id, out value) ? value : 0;
    }

    /* 基础整数配置, 没有则为0 */
    public int GetIntBaseProValue(IntBaseProEnum id)
    {
        int value;
        return mIntBaseProDic.TryGetValue(id, out value) ? value : 0;
    }

    /* 字符串配置, 没有则为空 */
    public string GetStrProValue(StrProEnum id)
    {
        string value;
        // An absent string setting comes back as string.Empty rather than null, so callers can
        // show or concatenate it directly.
        return mStrProDic.TryGetValue(id, out value) ? value : string.Empty;
    }

    /* 数字的显示文字 (English client: digits) */
    public string GetNumStr(int num)
    {
        return num.ToString();
    }

    /* 第num次购买的价格, 没有则为null */
    public NumPricePro GetNumPricePro(NumPriceProTypeEnum type, int num)
    {
        // Find walks the list in order and returns the first row with both the type and the
        // purchase count, so an earlier duplicate wins; with rows only for purchases 1..3, asking
        // for 4 gives null.
        return mNumPriceProList.Find(o => o.tType == type && o.tNum == num);
    }

    public HeroPro GetHeroPro(int heroProId)
    {
        HeroPro heroPro;
        // Null for an unknown hero id; CreateRewardPro relies on this for the hero case.
        return heroProList.TryGetValue(heroProId, out heroPro) ? heroPro : null;
    }

    /// <summary>
    /// A reward of num of row tableId from the table of tableType, the row itself being the card; null when the row
    /// is missing. isShow marks a reward that is only displayed (every caller shows it), so no player data is made.
    /// </summary>
    public RewardGoodPro CreateRewardPro(TableType tableType, int tableId, int num, bool isShow)
    {
        // Stays null for TABLE_TYPE_BASE, any table type without a case, or an id missing from its
        // table; the check below turns that into a null reward.
        ICard card = null;
        switch (tableType)
        {
            case TableType.TABLE_TYPE_ATTR:
                // ContainsKey before the indexer avoids a KeyNotFoundException on an unknown id;
                // the item and gem cases follow the same pattern.
                if (mUserAttrProList.ContainsKey((AttrType)tableId))
                {
                    card = mUserAttrProList[(AttrType)tableId];
                }
                break;
            case TableType.TABLE_TYPE_HERO:
                card = GetHeroPro(tableId);
                break;
            case TableType.TABLE_TYPE_NORMA_ITEM:
                if (mItemProList.ContainsKey(tableId))
                {
                    card = mItemProList[tableId];
                }
                break;
            case TableType.TABLE_TYPE_GEM:
                if (mGemProList.ContainsKey(tableId))
                {
                    card = mGemProList[tableId];
                }
                break;
        }

        if (card == null)
        {
            return null;
        }
        // num is kept as given: (TABLE_TYPE_GEM, 5, 3) with gem 5 in the table gives a reward of 3
        // whose card is that gem row.
        return new RewardGoodPro(num, card);
    }
}
