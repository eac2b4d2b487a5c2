using UnityEngine;

/// <summary>
/// 公告消息类型
/// </summary>
public enum NoticeMsgTypeEnum
{
    /// <summary>
    /// Blank lines do not affect numbering; each member is one past the previous.
    /// </summary>
    NOTICE_MSG_BASE, //base
    NOTICE_MSG_ITEM_BOX, //宝箱抽中5★ 幸运宝箱抽中6★ 获得军威宝箱抽中6★传世宝箱抽中6★
    NOTICE_MSG_ARENA_CHANGE, // 竞技排名
    NOTICE_MSG_PLUNDER_WANG_REACH, //抢矿王
    NOTICE_MSG_PLUNDER_KING_REACH, //抢矿神
    NOTICE_MSG_ARENA_GET_REWARD, //竞技场军阶奖励

    NOTICE_MSG_WINE_BUY_MSG, //伤药中出现指定2星品质酒杯
    NOTICE_MSG_HERO_TURN_MSG,        //伤药中翻出指定英雄
    NOTICE_MSG_EQUIP_TURN_MSG,        //伤药中翻出指定装备
    NOTICE_MSG_LUCKY_BOX_HERO,//幸运宝箱开出指定英雄消息


    /// <summary>
    /// VIP_LV_UP is 10, following LUCKY_BOX_HERO at 9.
    /// </summary>
    NOTICE_VIP_LV_UP, //VIP等级提升
    NOTICE_RUNES_EXCHANGE,
    NOTICE_STAR_SOUL,

    NOTICE_MSG_TYPE_LV_UP, //宝器升级到三级
    NOTICE_MSG_TYPE_HERO_UP_STAR, // 武将星级提升到指定品质

    NOTICE_MSG_TYPE_TEAM_BATTLE_WIN, //群战获得第一名

    NOTICE_MSG_TYPE_SCORE_BOX, // 获得积分宝箱
    NOTICE_MSG_TYPE_LEAGUE_DAILY_OVER,//公会日常任务完成
    NOTICE_MSG_TYPE_LEAGUE_CREATE, //公会创建成功
    NOTICE_MSG_EQUIP_ADD_GEM,//三个3星宝石镶嵌时候出现
    NOTICE_MSG_GATE_STAR_CROSS,//过关斩将星数大于一定值，并且排名在一定范围内
    NOTICE_MSG_SERVER_MSG,
    /// <summary>
    /// MAX is 22; inserting anywhere above shifts it and every later value.
    /// </summary>
    NOTICE_MSG_MAX,
}
