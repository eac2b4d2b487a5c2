using UnityEngine;

/// <summary>
/// 邮件显示类型
/// </summary>
public enum MailShowTypeEnum
{
    MAIL_SHOW_TYPE_BASE, //base
    MAIL_SHOW_TYPE_BATTLE,//战斗
    MAIL_SHOW_TYPE_ARENA,//竞技
    MAIL_SHOW_TYPE_LEAGUE,//联盟
    /// <summary>
    /// MAX is 4, one past the last group; add new groups above it.
    /// </summary>
    MAIL_SHOW_TYPE_MAX,
}
