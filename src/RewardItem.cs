/// <summary>
/// Reward slot of the daily discount: icon and count, as a reward good shows them.
/// </summary>
public class RewardItem : GoodsScript
{
}
