/*
 * Root of the client's data, reached through Singleton<UserDataManager>.Instance by other classes
 * such as VipDataManager and TroopBattleManager. The tables, the player's attributes and each
 * feature manager are created together with the instance by the field initializers, so replacing
 * Instance through the singleton's setter starts them all fresh. ChangeHeroStar applies a star-up
 * result from a server packet to a hero in mHeroDataList and looks the new star up in the
 * downloaded tables.
 */
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Root of the client's data: the downloaded tables, the player's attributes and every feature manager.
/// </summary>
public class UserDataManager
{
    /// <summary>
    /// Other managers read the tables through this field; for example,
    /// TroopBattleManager.InitEnemyTroop looks up hero records here.
    /// </summary>
    public DownLoadDataManger downLoadDataManager = new DownLoadDataManger();
    public UserAttr mUserAttr = new UserAttr();
    public TroopBattleManager troopDataManager = new TroopBattleManager();

    public FairArenaDataManager mFairArenaDataManager = new FairArenaDataManager();
    public FairShopDataManager mFairShopDataManager = new FairShopDataManager();
    public SignInDataManager mSignInDataManager = new SignInDataManager();
    public SortDataManager mSortDataManager = new SortDataManager();
    public ArenaDataManager mArenaDataManager = new ArenaDataManager();
    public SystemMailManager mSystemMailManager = new SystemMailManager();
    public StarSoulDataManager mStarSoulDataManager = new StarSoulDataManager();
    public FeatureEnterDataManager mFeatureEnterDataManager = new FeatureEnterDataManager();

    public LeagueDataManager mLeagueDataManager = new LeagueDataManager();
    public LeagueTaskDataManager mLeagueTaskDataManager = new LeagueTaskDataManager();
    public VipDataManager mVipDataManager = new VipDataManager();
    public OnlineRewardDataManager mOnlineRewardDataManager = new OnlineRewardDataManager();
    public KitBagDataManager mKitBagDataManager = new KitBagDataManager();
    public DailyDiscountDataManager mDailyDiscountDataManager = new DailyDiscountDataManager();
    public DailyRefreshManager mDailyRefreshManager = new DailyRefreshManager();
    public MonthCardDataManager mMonthCardDataManager = new MonthCardDataManager();
    public PaymentDataManager mPaymentDataManager = new PaymentDataManager();
    public IllustrationsDataManager mIllustrationsDataManager = new IllustrationsDataManager();
    public MailDataManager mMailDataManager = new MailDataManager();

    /// <summary>
    /// The player's heroes keyed by tHeroId.
    /// </summary>
    public Dictionary<int, HeroData> mHeroDataList = new Dictionary<int, HeroData>();

    /// <summary>
    /// Star-up result: hero id, new star (0 = none) and star exp inside that star. An unknown hero is logged
    /// and its fields are still read.
    /// </summary>
    public void ChangeHeroStar(BinaryReader br)
    {
        // All three fields are read before the hero check, so the reader ends past this record
        // whether or not the hero is found, and whatever follows in the packet still lines up.
        int heroId = br.ReadInt32();
        int starId = br.ReadInt32();
        int starExp = br.ReadInt32();
        if (!mHeroDataList.ContainsKey(heroId))
        {
            Debuger.LogError("ChangeHeroStar hero not found, heroId = " + heroId);
            return;
        }
        HeroData heroData = mHeroDataList[heroId];
        // Any star id missing from mOfficerStarProList, not only 0, sets mOfficerStarPro to null,
        // so code that reads this field must handle null.
        heroData.mOfficerStarPro = downLoadDataManager.mOfficerStarProList.ContainsKey(starId) ? downLoadDataManager.mOfficerStarProList[starId] : null;
        // The star exp is stored even when the star lookup gave null.
        heroData.tStarExp = starExp;
    }
}
