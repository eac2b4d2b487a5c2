using UnityEngine;

/// <summary>
/// Reward slot of the daily discount: icon and count.
/// </summary>
public class RewardItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel numLab;

    public void Init(RewardGoodPro rewardGoodPro)
    {
        KitBagAtlasManager.Instance.SetSprite(icon, rewardGoodPro.mCard.GetImg());
        numLab.text = rewardGoodPro.mRewardNum.ToString();
    }
}
