using System.Collections.Generic;

/// <summary>
/// A chat message.
/// </summary>
public class ChatMsg
{
}

/// <summary>
/// A guild shard-exchange entry.
/// </summary>
public class ChipExchangeData
{
    public SecretShopPro mSecretShopPro;
}

/// <summary>
/// One evolve cost slot: a hero or item needed, how many, how many are owned, and the heroes that can be spent.
/// </summary>
public class HeroOfferShowData
{
    public ICard mCard;
    public int mCostNum;
    public int mNowNum;
    public List<HeroData> mAllOfferList = new List<HeroData>();
    /* preselected heroes keyed by tHeroId; may be null */
    public Dictionary<int, HeroData> mSelectHeroDataList;
}

/// <summary>
/// One equipment evolve cost and how many are owned.
/// </summary>
public class EquipTurnShowData
{
    public int tOwnNum;
    public EquipTurnOfferPro offerPro;
}

/// <summary>
/// A single-recharge reward and how many times it was paid.
/// </summary>
public class PayOneReward
{
    public int tPayNum;
    public PayOneRewardPro mPayOneRewardPro;
}

/// <summary>
/// The reward a sign-in gave.
/// </summary>
public class SignInGetRewardMsg
{
    public int mSignInProId;
    public SignInPro mSignInPro;
}

/// <summary>
/// One day of the sign-in list.
/// </summary>
public class SignInShowData
{
    public SignInPro mSignInPro;
}

/// <summary>
/// One day of the VIP sign-in list.
/// </summary>
public class VipSignInShowData
{
    public VipSignPro mVipSignInPro;
}

/// <summary>
/// Whether one feature screen has been entered.
/// </summary>
public class FeatureEnterData
{
    public FeatureEnterProIdEnum tId;
    public int tIsEnter;
}
