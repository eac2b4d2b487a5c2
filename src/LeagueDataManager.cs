using System.IO;
using System.Collections.Generic;

/// <summary>
/// The player's guild settings.
/// </summary>
public class League
{
    public string tNoticeStr = string.Empty;
    public int tLvLimit;
    public LeagueEnterConditionEnum tLeagueEnterCondition;
}

/// <summary>
/// One guild member.
/// </summary>
public class LeagueUser
{
    public int tUserId;
    public string tNickName = string.Empty;
    public int tLv;
    public int tBattleEffect;
    /* spendable contribution */
    public int tContribute;
    /* total contribution */
    public int tContributeSum;
    /* epoch time of the last contribution */
    public int tContributeTime;
    public LeaguePositionPro mLeaguePositionPro;
    /* avatar hero */
    public HeroPro mHeadImgHeroPro;
}

/// <summary>
/// The player's guild: settings and members; the position rows (1001 leader .. 4001 member) are DownLoadDataManger's.
/// </summary>
public class LeagueDataManager
{
    public League mLeague = new League();
    public List<LeagueUser> mLeagueUserList = new List<LeagueUser>();

    /* the member whose id is the player's; null outside a guild */
    public LeagueUser GetSelfLeagueUser()
    {
        int selfUserId = Singleton<UserDataManager>.Instance.mUserAttr.tUserId;
        return mLeagueUserList.Find(o => o.tUserId == selfUserId);
    }

    /// <summary>
    /// New settings: notice, enter condition, level limit.
    /// </summary>
    public void LeagueSetChange(BinaryReader br)
    {
        mLeague.tNoticeStr = Singleton<PacketManager>.Instance.GetString(br);
        mLeague.tLeagueEnterCondition = (LeagueEnterConditionEnum)br.ReadInt32();
        mLeague.tLvLimit = br.ReadInt32();
    }

    /// <summary>
    /// The kicked member's user id.
    /// </summary>
    public void LeagueKick(BinaryReader br)
    {
        int userId = br.ReadInt32();
        mLeagueUserList.RemoveAll(o => o.tUserId == userId);
    }

    /// <summary>
    /// Promotion or demotion: user id, new position id. The member object keeps its identity, so open panels
    /// holding it see the new position.
    /// </summary>
    public void LeaguePositionChange(BinaryReader br)
    {
        int userId = br.ReadInt32();
        int positionId = br.ReadInt32();
        Dictionary<int, LeaguePositionPro> positions = Singleton<UserDataManager>.Instance.downLoadDataManager.mLeaguePositionProDic;
        LeagueUser leagueUser = mLeagueUserList.Find(o => o.tUserId == userId);
        if (leagueUser == null || !positions.ContainsKey(positionId))
        {
            Debuger.LogError("LeaguePositionChange not found, userId = " + userId + " positionId = " + positionId);
            return;
        }
        leagueUser.mLeaguePositionPro = positions[positionId];
    }
}
