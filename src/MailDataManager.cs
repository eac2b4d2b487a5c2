/*
 * Sorts ordinary mails into display tabs by their type and counts the unread ones per tab.
 * GetMailShowTypeEnum maps each mail's MailTypeEnum to a MailShowTypeEnum tab. GetMailUnOpenNum
 * walks the whole list and counts the mails whose open flag is 0 and whose mapped tab is the one
 * asked for.
 */
using System.Collections.Generic;

/// <summary>
/// An ordinary mail (battle, arena, guild reports).
/// </summary>
public class MailData
{
    /* 0 = unread */
    public int tIsOpen;
    public MailTypeEnum tMailTypeEnum;

    /* the tab this kind of mail is shown in */
    public MailShowTypeEnum GetMailShowTypeEnum()
    {
        // Any type not named below falls to the base tab; plunder defence reports go to the battle
        // tab, not the arena one.
        switch (tMailTypeEnum)
        {
            case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_WIN:
            case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_LOSE:
                return MailShowTypeEnum.MAIL_SHOW_TYPE_ARENA;
            case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_WIN:
            case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_LOSE:
                return MailShowTypeEnum.MAIL_SHOW_TYPE_BATTLE;
            case MailTypeEnum.MAIL_TYPE_LEAGUE_BOSS_WIN:
            case MailTypeEnum.MAIL_TYPE_LEAGUE_BOSS_FAIL:
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_WIN:
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_FAIL:
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_EQUAL:
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_ENEMY_DISMISS:
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_MISS_MATCH:
            case MailTypeEnum.MAIL_TYPE_LEAGUE_WAR_WEEK_REWARD:
            case MailTypeEnum.MAIL_TYPE_LEAGUE_LEADER_DELATE:
                return MailShowTypeEnum.MAIL_SHOW_TYPE_LEAGUE;
            default:
                return MailShowTypeEnum.MAIL_SHOW_TYPE_BASE;
        }
    }
}

/// <summary>
/// The ordinary mails.
/// </summary>
public class MailDataManager
{
    public List<MailData> mMailDataList = new List<MailData>();

    /* unread mails of one tab */
    public int GetMailUnOpenNum(MailShowTypeEnum mailShowType)
    {
        int num = 0;
        foreach (MailData mailData in mMailDataList)
        {
            // Counted afresh on each call with no cache, so a mail whose tIsOpen changes is
            // reflected on the next call; e.g. two unread arena-defence mails and one read one
            // give 2 for the arena tab.
            if (mailData.tIsOpen == 0 && mailData.GetMailShowTypeEnum() == mailShowType)
            {
                num++;
            }
        }
        return num;
    }
}
