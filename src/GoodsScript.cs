using UnityEngine;

/// <summary>
/// One reward good: icon and count.
/// </summary>
public class GoodsScript : MonoBehaviour
{
    public UISprite icon;
    public UILabel numLab;

    public void Init(RewardGoodPro rewardGoodPro)
    {
        KitBagAtlasManager.Instance.SetSprite(icon, rewardGoodPro.mCard.GetImg());
        numLab.text = rewardGoodPro.mRewardNum.ToString();
    }
}
