using UnityEngine;

/// <summary>
/// 邮件类型
/// </summary>
public enum MailTypeEnum
{
    /// <summary>
    /// Values are implicit and positional, so inserting or reordering members renumbers every later
    /// one.
    /// </summary>
    MAIL_TYPE_BASE, //base
    MAIL_TYPE_ARENA_DEFEND_WIN, //竞技防守胜利
    MAIL_TYPE_ARENA_DEFEND_LOSE, //竞技防守失败
    MAIL_TYPE_PLUNDER_DEFEND_WIN, //抢夺防守成功
    MAIL_TYPE_PLUNDER_DEFEND_LOSE, //抢夺防守失败

    /// <summary>
    /// 伏魔战胜利邮件
    /// </summary>
    MAIL_TYPE_LEAGUE_BOSS_WIN,

    /// <summary>
    /// 伏魔战战败邮件
    /// </summary>
    MAIL_TYPE_LEAGUE_BOSS_FAIL,

    /// <summary>
    /// 联盟战胜利
    /// </summary>
    MAIL_TYPE_LEAGUE_WAR_WIN,

    /// <summary>
    /// 联盟战失败
    /// </summary>
    MAIL_TYPE_LEAGUE_WAR_FAIL,

    /// <summary>
    /// 战斗平局
    /// </summary>
    MAIL_TYPE_LEAGUE_WAR_EQUAL,

    /// <summary>
    /// 敌方解散
    /// </summary>
    MAIL_TYPE_LEAGUE_WAR_ENEMY_DISMISS,

    /// <summary>
    /// 未匹配
    /// </summary>
    MAIL_TYPE_LEAGUE_WAR_MISS_MATCH,

    /// <summary>
    /// 联盟战周结算
    /// </summary>
    MAIL_TYPE_LEAGUE_WAR_WEEK_REWARD,
    MAIL_TYPE_LEAGUE_LEADER_DELATE,
    /// <summary>
    /// SERVER_SEND is 14 and MAX is 15; new kinds go before MAX so it stays last.
    /// </summary>
    MAIL_TYPE_SERVER_SEND,
    MAIL_TYPE_MAX,
}
