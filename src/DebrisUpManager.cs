using UnityEngine;

/// <summary>
/// Guild shard-exchange panel: the entry list (DebrisData rows under grid), the detail view and
/// the chosen shard.
/// </summary>
public class DebrisUpManager : MonoBehaviour
{
    public static DebrisUpManager instance;

    /// <summary>
    /// 碎片列表
    /// </summary>
    public UIGrid grid;
    /// <summary>
    /// 兑换详情
    /// </summary>
    public DebrisChangeManager debrisChangeManager;
    /// <summary>
    /// 选中碎片图片
    /// </summary>
    public UISprite selectSprite;
    /// <summary>
    /// 选中碎片名称
    /// </summary>
    public UILabel selectName;
    /// <summary>
    /// 碎片数量
    /// </summary>
    public UILabel overNumLab;

    /// <summary>
    /// Shards one exchange gives, set by the detail view before SelectHero.
    /// </summary>
    public int overNum;
    /// <summary>
    /// Seat id of the chosen entry.
    /// </summary>
    public int selectNum;

    void Awake()
    {
        instance = this;
    }

    public void SelectHero(ChipExchangeData data)
    {
        ICard card = data.mSecretShopPro.mRewardGoodPro.mCard;
        KitBagAtlasManager.Instance.SetSprite(selectSprite, card.GetImg());
        selectName.text = card.GetName();
        overNumLab.text = "x" + overNum.ToString();
    }

    /// <summary>
    /// Clears the check label of every entry, so only the one clicked next is marked.
    /// </summary>
    public void CleanAllToggleBtnlab()
    {
        foreach (Transform item in grid.transform)
        {
            DebrisData debrisData = item.GetComponent<DebrisData>();
            if (debrisData != null)
            {
                debrisData.checkLab.text = string.Empty;
            }
        }
    }
}
