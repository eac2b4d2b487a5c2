/*
 * Init(LeagueUser) must run before the popup is enabled: it stores the member and fills the
 * header, and the grid and buttons are only built in OnEnable. Calling Init on a popup that is
 * already active changes the header only. The promote, demote and kick buttons each open a confirm
 * tip and send the matching league packet with the member's id. While the popup is enabled it
 * listens for promote and demote replies to recompute the buttons.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Detail popup for one guild member. Once a user has been stored, OnEnable rebuilds the hero grid
/// and the action buttons.
/// </summary>
public class GuildMemberDetail : MonoBehaviour
{
	public UISprite UserHead;
	public UILabel UserName;
	public UILabel UserLv ;
	public UILabel Gongxian;
	public UIGrid gird;
	public UIButton shengzhi;
	public UILabel shengzhiLabel;
	public UIButton jiangzhi;
	public UILabel jiangzhiLabel;
	public UIButton qingli;
	public GameObject prefab;
	public GameObject CloseObj;

	private	LeagueUser user;

    /// <summary>
    /// These field initializers look up each label once, when the component is created.
    /// </summary>
    string shengZhi     = LabelDescManager.GetStr("GuildMemberDetail_shengZhi");
    string jiangZhi     = LabelDescManager.GetStr("GuildMemberDetail_jiangZhi");
    string huizhang     = LabelDescManager.GetStr("GuildMemberDetail_huizhang");
    string fuhuizhang   = LabelDescManager.GetStr("GuildMemberDetail_fuhuizhang");
    string ganbu        = LabelDescManager.GetStr("GuildMemberDetail_ganbu");
    string chengyuan    = LabelDescManager.GetStr("GuildMemberDetail_chengyuan");
    string queding      = LabelDescManager.GetStr("GuildMemberDetail_queding");
    string tichu        = LabelDescManager.GetStr("GuildMemberDetail_tichu");

	/// <summary>
	/// SetName sets upToStr and downToStr, and the promote and demote confirm texts put them into
	/// their format strings.
	/// </summary>
	private string upToStr = string.Empty;

	private string downToStr = string.Empty;

	// Use this for initialization
	void Start()
	{
		UIEventListener.Get(CloseObj).onClick = Close;
		EventDelegate.Add(shengzhi.onClick,ShengZhi);
		EventDelegate.Add(jiangzhi.onClick, JiangZhi);
		EventDelegate.Add(qingli.onClick, TiChu);
	    
	}

	void TiChu()
	{
        // Only kicking hides the popup after confirmation. Promote and demote keep it open and
        // wait for OnReceive to refresh the buttons.
        GlobalModule.Instance.ShowTips(tichu, () =>
        {
            Singleton<SendPacket>.Instance.LEAGUE_KICK(user.tUserId);
            gameObject.SetActive(false);
        });
	}
	void JiangZhi()
	{
        GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("GuildMemberDetail_DownSeatTips"), downToStr), () =>
        {

            Singleton<SendPacket>.Instance.LEAGUE_POSITION_DOWN(user.tUserId);
        });
	}
	void ShengZhi()
	{
        GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("GuildMemberDetail_UpSeatTips"), upToStr), () =>
        {

            Singleton<SendPacket>.Instance.LEAGUE_POSITION_UP(user.tUserId);
        });
	    
	}

	void SetName()
	{
		// A member viewing their own entry gets no action buttons.
		if(Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().tUserId == user.tUserId)
		{
			qingli.gameObject.SetActive(false);
			shengzhi.gameObject.SetActive(false);
			jiangzhi.gameObject.SetActive(false);
			return;
		}
		else
		{
			shengzhi.gameObject.SetActive(true);
			jiangzhi.gameObject.SetActive(true);
			qingli.gameObject.SetActive(true);
		}
		Debuger.Log("user.mLeaguePositionPro.tId " + user.mLeaguePositionPro.tId);
		// Each branch checks the member's position id and, in some cases, the viewer's. 1001 hides
		// all actions. 2001 gets buttons only when the viewer is 1001. For 3001, a viewer at 2001
		// gets demote and kick without any permission check. 4001 cannot be demoted. Cases that
		// break, and unlisted ids, fall to the permission checks at the end, and unlisted ids keep
		// the labels and strings from the previous call.
		switch(user.mLeaguePositionPro.tId)
		{
			case 1001:
				upToStr = string.Empty;
				downToStr = string.Empty;
				shengzhi.gameObject.SetActive(false);
				jiangzhi.gameObject.SetActive(false);
				qingli.gameObject.SetActive(false);
				return;
			case 2001:
				if (Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().mLeaguePositionPro.tId !=
				    1001)
				{
					qingli.gameObject.SetActive(false);
					shengzhi.gameObject.SetActive(false);
					jiangzhi.gameObject.SetActive(false);
					return;
				}
			    shengzhiLabel.text = shengZhi + huizhang;
			    jiangzhiLabel.text = jiangZhi + ganbu;
			    upToStr = huizhang;
				downToStr = ganbu;
				break;
			case 3001:
				if (Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().mLeaguePositionPro.tId ==
				    2001)
				{
					upToStr = fuhuizhang;
					downToStr = chengyuan;
					shengzhiLabel.text = shengZhi + fuhuizhang;
					jiangzhiLabel.text = jiangZhi + chengyuan;
					shengzhi.gameObject.SetActive(false);
					return;
				}
			    upToStr = fuhuizhang;
				downToStr = chengyuan;
				shengzhiLabel.text = shengZhi + fuhuizhang;
				jiangzhiLabel.text = jiangZhi + chengyuan;
				break;
			case 4001:
				upToStr = ganbu;
				downToStr = string.Empty;
				shengzhiLabel.text = shengZhi + ganbu;
				jiangzhi.gameObject.SetActive(false);
				qingli.gameObject.SetActive(Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().
					mLeaguePositionPro.tPermissionOfKickOut);
				shengzhi.gameObject.SetActive(Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().
					mLeaguePositionPro.tPermissionOfUpPos);
				return;
		}
		// Kick visibility follows the viewer's tPermissionOfKickOut. Promote and demote both
		// follow tPermissionOfUpPos.
		qingli.gameObject.SetActive(Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().
			mLeaguePositionPro.tPermissionOfKickOut);
		shengzhi.gameObject.SetActive(Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().
			mLeaguePositionPro.tPermissionOfUpPos);
		jiangzhi.gameObject.SetActive(Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().
			mLeaguePositionPro.tPermissionOfUpPos);

		
	}

	void Init()
	{
        // Old heads are destroyed before one GuildHeroHead is added per entry in
        // mEnemyTroopSeatDataList. Each head gets this member's level.
        foreach (Transform trans in gird.transform)
        {
            Destroy(trans.gameObject);
        }
	    Dictionary<int, TroopSeatData> Data = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
        foreach (KeyValuePair<int, TroopSeatData> dic in Data)
        {
	        GameObject obj = NGUITools.AddChild(gird.gameObject, prefab);
			GuildHeroHead head=obj.GetComponent<GuildHeroHead>();
	        head.Init(dic.Value,user.tLv);
        }
		gird.repositionNow = true;
	}

	

	void Close(GameObject go)
	{
		gameObject.SetActive(false);
	}

	internal void Init(LeagueUser user)
	{
		this.user = user;
		KitBagAtlasManager.Instance.SetSprite(UserHead, user.mHeadImgHeroPro.tImgName);
		UserName.text = LabelDescManager.GetStr("guildManager_Application_nicheng") +" "+ user.tNickName;
		UserLv.text = "LV: "+user.tLv;
		Gongxian.text = string.Format(LabelDescManager.GetStr("GuildMemberDetail_Contribute"),
			" "+ user.tContribute +"/"+ user.tContributeSum);
	}

	void OnEnable()
	{
        if (user != null)
        {
            Init();
            SetName();
        }
        // Subscribing here and unsubscribing in OnDisable means replies are handled only while the
        // popup is visible.
        PacketManager.OnReceiveEvent += OnReceive;
	}

	void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}

	void OnReceive(Opcodes protocolID)
	{
		switch (protocolID)
		{
			// Both replies run SetName again against the stored user object.
			case Opcodes.LEAGUE_POSITION_UP:
			case Opcodes.LEAGUE_POSITION_DOWN:
				SetName();
				break;
		}
	}
}
