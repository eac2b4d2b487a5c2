using UnityEngine;

/// <summary>
/// 玩家属性类型 (UserAttr.GetAttr key, key of the attribute table)
/// </summary>
public enum AttrType
{
    ATTR_LV,                        //等级
    ATTR_VIP_LV,                    //VIP等级
    ATTR_GOLD,                      //钻石
    ATTR_SILVER,                    //银币
    ATTR_MUSCLE,                    //体力
    ATTR_MUSCLE_BUY_NUM,            //今日已购买体力次数
    ATTR_ENERGY,                    //精力
    ATTR_PRESTIGE_SCORE,            //声望
    ATTR_FAIR_ARENA_POINT,          //比武积分
    ATTR_DAILY_ATTR_CAN_USE,        //月卡今日可领
    ATTR_DAILY_CHIP_EXCHANGE_NUM,   //今日碎片兑换次数
    ATTR_SIGN_IN_ID,                //签到id
    ATTR_IS_GET_SIGN_IN_REWARD,     //今日签到奖励已领 (1)
    ATTR_VIP_SIGN_IN_ID,            //VIP签到id
    ATTR_NEW_ONLINE_REWARD_INDEX,   //在线奖励进度
}

/// <summary>
/// 整数配置项 (DownLoadDataManger.GetIntProValue)
/// </summary>
public enum IntProEnum
{
    INT_USER_MUSCLE_MAX_INIT,           //体力上限
    INT_USER_MUSCLE_CD,                 //体力恢复间隔(秒)
    INT_USER_ENERGY_MAX,                //精力上限
    INT_HERO_UP_STAR_EXP_COST_SLIVER,   //升星每点经验花费银币
    INT_MONTH_CARD_ADD_GOLD,            //月卡每日钻石
    INT_PAY_MONTH_CARD_COST,            //月卡价格
    INT_RANKING_VIP_IS_NEED_SHOW,       //排行榜是否显示VIP (1)
    INT_FIVE_STAR_IS_NEED_SHOW,         //是否显示五星好评 (1)
    INT_FIVE_STAR_REWARD_ID,            //五星好评奖励id
    IntProEnumDirectBuyingMonthCard,    //月卡直购 (1)
}

/// <summary>
/// 基础整数配置项 (DownLoadDataManger.GetIntBaseProValue)
/// </summary>
public enum IntBaseProEnum
{
    IntBaseProEnumAllBattleReportShowNum,       //全服战报显示条数
    IntBaseProEnumPersonBattleReportShowNum,    //个人战报显示条数
}

/// <summary>
/// 字符串配置项 (DownLoadDataManger.GetStrProValue): store review URLs
/// </summary>
public enum StrProEnum
{
    STR_PRO_FIVE_STAR_URL_IOS,
    STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER,
    STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_HG,
    STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_ZGFY,
    STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_ZGXC_TGJQ,
    STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_ZHAN_GUO_XIN_CHANG,
    STR_PRO_FIVE_STAR_URL_GOOGLE_PUBGAME,
    STR_PRO_FIVE_STAR_URL_TSTORE,
}

/// <summary>
/// 奖励对应的表类型. Read from packets as an int, so the numbers are the server's.
/// </summary>
public enum TableType
{
    TABLE_TYPE_BASE,        //base
    TABLE_TYPE_ATTR,        //属性
    TABLE_TYPE_HERO,        //英雄
    TABLE_TYPE_NORMA_ITEM,  //道具
    TABLE_TYPE_GEM,         //宝石
}

/// <summary>
/// 道具类型
/// </summary>
public enum ItemTypeEnum
{
    ITEM_TYPE_BASE,
    ITEM_TYPE_CHIP, //英雄碎片
}

/// <summary>
/// 英雄品质: 0 - 白, 1 - 绿, 2 - 蓝, 3 - 紫
/// </summary>
public enum HeroColorTypeEnum
{
    HeroColorTypeEnumWhite = 0,
    HeroColorTypeEnumGreen = 1,
    HeroColorTypeEnumBlue = 2,
    HeroColorTypeEnumPurple = 3,
}

/// <summary>
/// 玩法功能界面id. The ids come from the server; none is named by the client.
/// </summary>
public enum FeatureEnterProIdEnum
{
    FeatureEnterProIdEnumNone = 0,
}

/// <summary>
/// 错误码
/// </summary>
public enum Errcode
{
    ERR_OK = 0,
    ERR_ACTIVITY_NOT_OPEN,  //活动未开启
    ERR_DEVIL_NEED_ENTER,   //魔王已挑战/已击败, 不可进入
}

/// <summary>
/// 联盟加入条件. GuildSetting sends 1..3 (0 when no toggle is checked).
/// </summary>
public enum LeagueEnterConditionEnum
{
    LeagueEnterConditionEveryOne = 1,       //任何人可加入
    LeagueEnterConditionEveryNeedAgree = 2, //需要同意
    LeagueEnterConditionNoOne = 3,          //不允许加入
}

/// <summary>
/// 商店购买点击统计类型
/// </summary>
public enum StatShopBuyTypeEnum
{
    StatShopBuyTypeEnumDailyGoodsDiscount,  //每日折扣
}

/// <summary>
/// 客户端语言
/// </summary>
public enum LanguageEnum
{
    LanguageEnumEnglishSanguo,
}

/// <summary>
/// 渠道
/// </summary>
public enum PlatEnum
{
    PlatEnumBase,
    PlatEnumHGGooglePlay,
    PlatEnumHGIOS,
    PlatEnumPelranex,
    PlatEnumPubGame,
    PlatEnumTStore,
}

/// <summary>
/// 强制登录服务器. None (0) means no server is forced.
/// </summary>
public enum ForceLoginServerEnum
{
    ForceLoginServerEnumNone,
    ForceLoginServerEnumPelviZoOnline,
}

/// <summary>
/// 当前战斗对象
/// </summary>
public enum FightingWith
{
    FairArena,  //比武
}

/// <summary>
/// 排行数据类型
/// </summary>
public enum SortDataEnum
{
    SORT_DATA_ENUM_SCORE,       //积分
    SORT_DATA_ENUM_GATE,        //关卡
    SORT_DATA_BATTLE_EFFECT,    //战力
    SORT_DATA_HERO_SCORE,       //英雄
}

/// <summary>
/// 签到状态
/// </summary>
public enum SignInStatusEnum
{
    SIGN_IN_STATUS_HAS_GET,     //已领取
    SIGN_IN_STATUS_NOW,         //今日可领
    SIGN_IN_STATUS_CAN_NOT_GET, //未到
}

/// <summary>
/// VIP签到状态 (server value). None (0) means nothing is waiting.
/// </summary>
public enum VipSignStatusEnum
{
    VipSignStatusEnumNone,
    VipSignStatusEnumWaitGetReward, //待领取
}

/// <summary>
/// 五星好评奖励状态
/// </summary>
public enum FiveStarRewardStatus
{
    FiveStarRewardStatusNotKick,        //未点击
    FiveStarRewardStatusCountDown,      //倒计时中
    FiveStarRewardStatusHasGetReward,   //已领奖
}

/// <summary>
/// 比武赛制: 1每日赛制, 2周赛制
/// </summary>
public enum FairArenaProTypeEnum
{
    FairArenaProTypeEnumNone = 0,
    FairArenaProTypeEnumDaily = 1,
    FairArenaProTypeEnumWeekday = 2,
}

/// <summary>
/// 比武界面状态. None is 0 and is shown like Free.
/// </summary>
public enum FairArenaViewStatusEnum
{
    FairArenaViewStatusEnumNone = 0,
    FairArenaViewStatusEnumFree,                    //空闲
    FairArenaViewStatusEnumWaitMatch,               //匹配中
    FairArenaViewStatusEnumWaitStartBattleNotClick, //等待开战, 未点击
    FairArenaViewStatusEnumWaitStartBattleHasClick, //等待开战, 已点击
}

/// <summary>
/// 比武开启状态. None (0) is the default: the opening times decide.
/// </summary>
public enum FairArenaOpenStatus
{
    FairArenaOpenStatusNone,
    FairArenaOpenStatusTodayNotOpen,    //今日未开启
}

/// <summary>
/// 比武战报类型
/// </summary>
public enum FairArenaBattleReportTypeEnum
{
    FairArenaBattleReportTypeEnumAll,       //全服
    FairArenaBattleReportTypeEnumPerson,    //个人
}

/// <summary>
/// 展示用奖励物品
/// </summary>
public enum ShowRewardGoodsEnum
{
    ShowRewardGoodsEnumFairArenaScore,  //比武积分
}
