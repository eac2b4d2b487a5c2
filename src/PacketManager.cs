/*
 * Decodes each incoming packet: Receive reads the leading Int16 opcode, Parse hands the same
 * reader to the data manager that owns that opcode's body, and only then is OnReceiveEvent raised,
 * so listening panels see data that is already updated. Each manager reads the body in place, so
 * the order of its reads must follow the server's layout, and GetString is the string reader they
 * share. An opcode with no case in Parse leaves its body unread but still raises the event.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// Incoming packets: reads the opcode, lets the data managers parse the body, then tells the listening panels.
/// </summary>
public class PacketManager
{
    /// <summary>
    /// Raised with the opcode of every packet received, after its body is parsed.
    /// </summary>
    public static event Action<Opcodes> OnReceiveEvent;

    /* Int16 byte count, then UTF-8 */
    public string GetString(BinaryReader br)
    {
        // The length counts bytes, not characters; a length of 0 gives an empty string. E.g. bytes
        // 05 00 followed by the five bytes of "Hello" read as "Hello".
        short len = br.ReadInt16();
        return Encoding.UTF8.GetString(br.ReadBytes(len));
    }

    public void Receive(byte[] packet)
    {
        // The reader and its stream are disposed once Parse and every event handler return, so
        // neither a manager nor a listener may keep the reader.
        using (BinaryReader br = new BinaryReader(new MemoryStream(packet)))
        {
            // BinaryReader reads little-endian, so a packet starting E9 03 is opcode 1001,
            // USER_ATTR_CHANGE.
            Opcodes opcode = (Opcodes)br.ReadInt16();
            Parse(opcode, br);
            // The event field is null when nothing has subscribed, and this check skips the call
            // then. The event is raised even for opcodes that Parse did not handle.
            if (OnReceiveEvent != null)
            {
                OnReceiveEvent(opcode);
            }
        }
    }

    /// <summary>
    /// Body-less opcodes (requests only, match results, entering the battle) parse nothing.
    /// </summary>
    void Parse(Opcodes opcode, BinaryReader br)
    {
        // Fetched once per packet, so every case below works on the same manager instances.
        UserDataManager user = Singleton<UserDataManager>.Instance;
        FairArenaDataManager fairArena = user.mFairArenaDataManager;
        SystemMailManager systemMail = user.mSystemMailManager;
        switch (opcode)
        {
            /* player */
            case Opcodes.USER_ATTR_CHANGE:
                user.mUserAttr.ChangeAttr(br);
                break;
            case Opcodes.FEATURE_ENTER_INIT:
                user.mFeatureEnterDataManager.InitFeatureEnterData(br);
                break;
            case Opcodes.FEATURE_ENTER_CHANGE:
                user.mFeatureEnterDataManager.ChangeFeatureEnterData(br);
                break;

            /* heroes */
            case Opcodes.HERO_UP_STAR_2:
                // This body holds two parts read one after the other from the same reader: the
                // hero star change, then the item count and (id, count) pairs. Swapping the two
                // calls would misread both.
                user.ChangeHeroStar(br);
                user.mKitBagDataManager.ChangeItemData(br);
                break;

            /* sign-in, star soul */
            case Opcodes.SIGN_IN_GET_REWARD:
                user.mSignInDataManager.SetSignInGetRewardMsg(br);
                break;
            case Opcodes.VIP_SIGN_STATUS_INIT:
                user.mSignInDataManager.InitVipSignStatus(br);
                break;
            case Opcodes.STAR_SOUL_LAYER_INIT:
                user.mStarSoulDataManager.InitStarSoulLayerData(br);
                break;

            /* shop, payment, online reward */
            case Opcodes.DAILY_GOODS_DISCOUNT_BUY:
                user.mDailyDiscountDataManager.InitDailyGoodsDiscountCount(br);
                break;
            case Opcodes.MONTH_CARD_INIT:
            // The init push and the claim reply share one body layout: end time, claimed-today
            // flag, gold per claim.
            case Opcodes.MONTH_CARD_GET_REWARD:
                user.mMonthCardDataManager.InitMonthCard(br);
                break;
            case Opcodes.ONLINE_REWARD_GET_NEW:
                user.mOnlineRewardDataManager.InitOnlineRewardNew(br);
                break;

            /* guild */
            case Opcodes.LEAGUE_USER_TROOP:
                // This is the reply to the request that JObjScript.OnClick sends. The enemy troop
                // is stored here before the event lets the waiting popup show.
                user.troopDataManager.InitEnemyTroop(br);
                break;
            case Opcodes.LEAGUE_SET_CHANGE:
                user.mLeagueDataManager.LeagueSetChange(br);
                break;
            case Opcodes.LEAGUE_KICK:
                user.mLeagueDataManager.LeagueKick(br);
                break;
            case Opcodes.LEAGUE_POSITION_UP:
            // Promotion and demotion share one body, user id then new position id, so one handler
            // serves both.
            case Opcodes.LEAGUE_POSITION_DOWN:
                user.mLeagueDataManager.LeaguePositionChange(br);
                break;

            /* rankings */
            case Opcodes.SORT_INTO:
                user.mSortDataManager.InitSortData(br);
                break;
            case Opcodes.SORT_PAY_SUM:
                user.mSortDataManager.SortPaySumInit(br);
                break;
            case Opcodes.SORT_GOLD_USE:
                user.mSortDataManager.SortGoldUseInit(br);
                break;
            case Opcodes.SORT_SHOW_PRO_INIT:
                user.mSortDataManager.SortShowProInit(br);
                break;
            case Opcodes.SORT_ARENA:
                user.mSortDataManager.InitSortArena(br);
                break;

            /* mail */
            case Opcodes.SYSTEM_MAIL_INIT:
                systemMail.SystemMailInit(br);
                break;
            case Opcodes.SYSTEM_MAIL_GET_REWARD:
                systemMail.SystemMailGetReward(br);
                break;
            case Opcodes.SYSTEM_MAIL_CHANGE_PRO:
                systemMail.SystemMailChangePro(br);
                break;
            case Opcodes.GM_SYSTEM_MAIL_INIT:
                systemMail.GmSystemMailInit(br);
                break;
            case Opcodes.SYSTEM_GM_REMOVE:
                systemMail.SystemGmRemove(br);
                break;
            case Opcodes.GM_REWARD_MAIL_INIT:
                systemMail.InitGmRewardList(br);
                break;
            case Opcodes.SYSTEM_CUSTOM_REWARD_MAIL_REMOVE:
                systemMail.SystemCustomRewardMailRemove(br);
                break;

            /* arena */
            case Opcodes.ARENA_INIT:
                user.mArenaDataManager.InitArenaShowData(br);
                break;
            case Opcodes.ARENA_EXCHANGE:
                user.mArenaDataManager.SetArenaExchangeMsg(br);
                break;

            /* fair arena */
            case Opcodes.FAIR_ARENA_ENTER_INIT:
                fairArena.InitFairArenaEnterData(br);
                break;
            case Opcodes.FAIR_ARENA_PRO_INIT:
                fairArena.InitProData(br);
                break;
            case Opcodes.FAIR_ARENA_USER_INIT:
            // These three opcodes carry the same user-data body, so buying a life or claiming
            // today's rank reward refreshes the whole user record.
            case Opcodes.FAIR_ARENA_BUY_LIFE:
            case Opcodes.FAIR_ARENA_TODAY_GET_RANK_REWARD:
                fairArena.InitFairArenaUserData(br);
                break;
            case Opcodes.FAIR_ARENA_TROOP_INIT:
            case Opcodes.FAIL_ARENA_TROOP_UP_DOWN:
                // true marks the player's own troop; the enemy troop case below passes false.
                fairArena.InitFairArenaTroopSeat(br, true);
                break;
            case Opcodes.FAIL_ARENA_TROOP_SKILL_CHANGE:
                fairArena.ChangeFairArenaTroopSeat(br, true);
                break;
            case Opcodes.FAIR_ARENA_STATUS_INIT:
                fairArena.InitFairArenaStatus(br);
                break;
            case Opcodes.FAIR_ARENA_ENEMY_TROOP_INIT:
                // The enemy's user data comes first in the body, and its troop seats follow on the
                // same reader, so these two calls must stay in this order.
                fairArena.InitEnemyFairArenaUserData(br);
                fairArena.InitFairArenaTroopSeat(br, false);
                break;
            case Opcodes.ARENA_BATTLE_OVER:
                fairArena.InitFairArenaBattleOverMsg(br);
                break;
            case Opcodes.FAIR_ARENA_TODAY_RANK_GET:
                fairArena.InitFairArenaTodayRank(br);
                break;
            case Opcodes.FAIR_ARENA_GET_HALL_RANK:
                fairArena.InitHallRank(br);
                break;
            case Opcodes.FAIR_ARENA_ALL_BATTLE_REPORT_INIT:
                fairArena.InitTotalBattleReport(br);
                break;
            case Opcodes.FAIR_ARENA_PERSON_BATTLE_REPORT_INIT:
                fairArena.InitPersonBattleReport(br);
                break;
            case Opcodes.FAIR_ARENA_ALL_BATTLE_REPORT_CHANGE:
                // Both report-change opcodes use one method, which is told the list to update and
                // the report type.
                fairArena.ChangeBattleReport(br, fairArena.mTotalFairArenaBattleReportList, FairArenaBattleReportTypeEnum.FairArenaBattleReportTypeEnumAll);
                break;
            case Opcodes.FAIR_ARENA_PERSON_BATTLE_REPORT_CHANGE:
                fairArena.ChangeBattleReport(br, fairArena.mPersonFairArenaBattleReportList, FairArenaBattleReportTypeEnum.FairArenaBattleReportTypeEnumPerson);
                break;
            case Opcodes.FAIR_ARENA_SHOP_LOG_INIT:
                user.mFairShopDataManager.InitFairShopLog(br);
                break;
            case Opcodes.FAIR_ARENA_SHOP_LOG_CHANGE:
                user.mFairShopDataManager.FairShopLogChange(br);
                break;
            case Opcodes.FAIR_ARENA_SHOP_BUY:
                user.mFairShopDataManager.FairShopBuyGoods(br);
                break;
        }
    }
}
