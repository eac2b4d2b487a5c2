using UnityEngine;

/// <summary>
/// What a reward or cost slot shows (RewardGoodPro.mCard): a table row (ItemPro, HeroPro, GemPro, UserAttrPro,
/// ShowRewardGoodsPro) or a player-owned object (ItemData, HeroData).
/// </summary>
public interface ICard
{
    /* 图标名 */
    string GetImg();

    /* 名称 */
    string GetName();

    /* 来源表类型 */
    TableType GetTableType();
}
