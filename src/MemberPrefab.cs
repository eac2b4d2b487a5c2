/*
 * Fills one row of the guild member list and colours every label green when the row is the local
 * user. A click passes the member to the detail popup's Init and requests that member's troop.
 */
using UnityEngine;

public class MemberPrefab : MonoBehaviour
{
	public UILabel mingchen;
	public UILabel dengji;
	public UILabel zhiwei;
	public UILabel zhandouli;
	public UILabel gongxianjin;
	public UILabel time;
	private LeagueUser user;

	internal void Init(LeagueUser leagueUser)
	{
		mingchen.text = leagueUser.tNickName;
		dengji.text = leagueUser.tLv.ToString();
		// With no position data, the position label keeps its previous text.
		if(leagueUser.mLeaguePositionPro!=null)
		zhiwei.text = leagueUser.mLeaguePositionPro.tName;
		zhandouli.text = leagueUser.tBattleEffect.ToString();
		gongxianjin.text = leagueUser.tContributeSum.ToString();
		time.text = TimeManager.GetTimeBeforeStr(leagueUser.tContributeTime);
		user = leagueUser;
	    if(leagueUser.tUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
        {
	        mingchen.color = Color.green;
            dengji.color = Color.green;
            zhiwei.color = Color.green;
            zhandouli.color = Color.green;
            gongxianjin.color = Color.green;
			time.color = Color.green;
        }
    }

	void OnClick()
	{
		// Detail.Init only fills the header. The popup's buttons and hero grid are rebuilt when it
		// is next enabled.
		GuildManager.instance.Detail.Init(user);
		Singleton<SendPacket>.Instance.LEAGUE_USER_TROOP(user.tUserId);
	}
}
