using UnityEngine;

/// <summary>
/// Detail view for exchanging hero shards for guild contribution. The cost depends on how many
/// exchanges were made today.
/// </summary>
public class DebrisChangeManager : MonoBehaviour
{
    /// <summary>
    /// 英雄碎片
    /// </summary>
    public UISprite heroSprite;
    /// <summary>
    /// 碎片名称
    /// </summary>
    public UILabel heroName;
    /// <summary>
    /// 碎片价格（军团贡献）
    /// </summary>
    public UILabel priceLab;
    /// <summary>
    /// 我的贡献
    /// </summary>
    public UILabel myContributionLab;
    /// <summary>
    ///  兑换次数
    /// </summary>
    public UILabel contributionTimes;
    /// <summary>
    /// 碎片表数据
    /// </summary>
    private ChipExchangeData mChipPro;

    ChipExchangeNumPro numPro;
    public void Init(ChipExchangeData chipPro)
    {
        mChipPro = chipPro;
        KitBagAtlasManager.Instance.SetSprite(heroSprite, mChipPro.mSecretShopPro.mRewardGoodPro.mCard.GetImg());
        heroName.text = mChipPro.mSecretShopPro.mRewardGoodPro.mCard.GetName();
        // Costs are keyed by the next exchange number. Example: 2 exchanges made today selects row
        // 3. Past the last row (rows 1..n), the last row's cost applies.
        int num = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_DAILY_CHIP_EXCHANGE_NUM);
        int row = System.Math.Min(num + 1, Singleton<UserDataManager>.Instance.downLoadDataManager.mChipExchangeNumProDic.Count);
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mChipExchangeNumProDic.ContainsKey(row))
        {
            numPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mChipExchangeNumProDic[row];
        }

        priceLab.text = LabelDescManager.GetStr("DebrisChangeManager_Init_priceLab") + " " + numPro.tCostContribution.ToString();
        myContributionLab.text = LabelDescManager.GetStr("DebrisChangeManager_Init_myContributionLab") + " " + Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().tContribute.ToString();

        contributionTimes.text = string.Format(LabelDescManager.GetStr("DebrisChangeManager_Init_contributionTimes"), num.ToString());
        // The chip cost must be set before SelectHero is called.
        DebrisUpManager.instance.overNum = numPro.tCostChip;
        DebrisUpManager.instance.SelectHero(mChipPro);
    }
}
