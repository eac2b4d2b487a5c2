/// <summary>
/// The Int16 at the head of every packet. A request and its reply share one opcode. Values are grouped by
/// area; the mail numbers are the raw ones SystemMailManager.SystemMailOpen sends.
/// </summary>
public enum Opcodes : short
{
    /* player */
    USER_ATTR_CHANGE = 1001,                        //pushed
    /// <summary>
    /// Values must fit in Int16, because PacketManager reads the opcode with ReadInt16.
    /// </summary>
    USER_ENERGY_RECOVER = 1002,                     //request only
    BUY_ACTION_TRACT_CLICK = 1003,                  //request only (click statistics)
    FEATURE_ENTER_INIT = 1010,                      //pushed
    FEATURE_ENTER_CHANGE = 1011,                    //pushed

    /* heroes */
    HERO_UP_STAR_2 = 1101,

    /* sign-in, star soul */
    SIGN_IN_GET_REWARD = 1201,                      //pushed
    VIP_SIGN_STATUS_INIT = 1202,                    //pushed
    STAR_SOUL_LAYER_INIT = 1251,                    //pushed

    /* shop, payment, online reward */
    DAILY_GOODS_DISCOUNT_BUY = 1301,
    /// <summary>
    /// The init push and the claim reply share one body layout.
    /// </summary>
    MONTH_CARD_INIT = 1310,                         //pushed
    MONTH_CARD_GET_REWARD = 1311,
    ONLINE_REWARD_GET_NEW = 1320,

    /* guild */
    LEAGUE_USER_TROOP = 1401,
    LEAGUE_SET_CHANGE = 1402,
    LEAGUE_KICK = 1403,
    /// <summary>
    /// Promotion and demotion replies share one layout: user id, then new position id.
    /// </summary>
    LEAGUE_POSITION_UP = 1404,
    LEAGUE_POSITION_DOWN = 1405,

    /* rankings */
    SORT_INTO = 1501,
    SORT_PAY_SUM = 1502,
    SORT_GOLD_USE = 1503,
    SORT_SHOW_PRO_INIT = 1504,                      //pushed
    SORT_ARENA = 1505,                              //pushed

    /* mail */
    SYSTEM_MAIL_INIT = 1600,                        //pushed
    /// <summary>
    /// SystemMailManager.SystemMailOpen sends these raw numbers, so renumbering breaks it.
    /// </summary>
    SYSTEM_MAIL_GET_REWARD = 1601,                  //open a table mail
    SYSTEM_MAIL_CHANGE_PRO = 1602,                  //pushed
    GM_SYSTEM_MAIL_INIT = 1603,                     //pushed
    SYSTEM_GM_REMOVE = 1604,                        //open a GM text mail
    GM_REWARD_MAIL_INIT = 1605,                     //pushed
    SYSTEM_CUSTOM_REWARD_MAIL_REMOVE = 1609,        //open a GM reward mail

    /* arena */
    ARENA_INIT = 1701,                              //pushed
    ARENA_EXCHANGE = 1702,                          //pushed

    /* fair arena */
    FAIR_ARENA_ENTER_INIT = 1801,                   //pushed
    FAIR_ARENA_PRO_INIT = 1802,                     //pushed
    FAIR_ARENA_USER_INIT = 1803,                    //pushed
    FAIR_ARENA_TROOP_INIT = 1804,                   //pushed
    FAIR_ARENA_STATUS_INIT = 1805,                  //pushed
    FAIR_ARENA_ENEMY_TROOP_INIT = 1806,             //pushed
    /// <summary>
    /// These names are spelled FAIL_ but serve the fair arena. PacketManager uses these exact
    /// names.
    /// </summary>
    FAIL_ARENA_TROOP_UP_DOWN = 1807,                //(sic)
    FAIL_ARENA_TROOP_SKILL_CHANGE = 1808,           //(sic)
    FAIR_ARENA_TROOP_TRUST = 1809,                  //request only
    FAIR_ARENA_BUY_LIFE = 1810,
    /// <summary>
    /// Body-less opcodes have no case in PacketManager.Parse.
    /// </summary>
    FAIR_ARENA_MATCH = 1811,                        //no body
    FAIR_ARENA_MATCH_CANCEL = 1812,                 //no body
    FAIR_ARENA_NOT_MATCH_USER = 1813,               //pushed, no body
    FAIR_ARENA_START_BATTLE = 1814,                 //request only
    FAIR_ARENA_ENTER_BATTLE = 1815,                 //pushed, no body
    /// <summary>
    /// Parsed by the fair-arena manager despite its ARENA_ name.
    /// </summary>
    ARENA_BATTLE_OVER = 1816,                       //pushed
    FAIR_ARENA_TODAY_RANK_GET = 1820,
    FAIR_ARENA_TODAY_GET_RANK_REWARD = 1821,
    FAIR_ARENA_GET_HALL_RANK = 1822,
    FAIR_ARENA_OPEN_BATTLE_REPORT = 1830,           //request only
    FAIR_ARENA_ALL_BATTLE_REPORT_INIT = 1831,       //pushed
    FAIR_ARENA_PERSON_BATTLE_REPORT_INIT = 1832,    //pushed
    FAIR_ARENA_ALL_BATTLE_REPORT_CHANGE = 1833,     //pushed
    FAIR_ARENA_PERSON_BATTLE_REPORT_CHANGE = 1834,  //pushed
    FAIR_ARENA_SHOP_LOG_INIT = 1840,                //pushed
    FAIR_ARENA_SHOP_LOG_CHANGE = 1841,              //pushed
    FAIR_ARENA_SHOP_BUY = 1842,
}
