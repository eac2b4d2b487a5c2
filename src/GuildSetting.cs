using UnityEngine;

public class GuildSetting : MonoBehaviour {
	public UIInput Annoucement;

	public UIToggle[] toggles;

	public UIInput lv;

	public UIButton btn;

	public GameObject back;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(back).onClick = Close;
	    EventDelegate.Add(btn.onClick, Click);
		Init();
	}

	/// <summary>
	/// The panel hides before sending. If the level field is empty or not a number, the panel
	/// stays open with the edits and no request goes out.
	/// </summary>
	void Click()
	{
		int lvLimit;
		if (!int.TryParse(lv.value, out lvLimit))
		{
			return;
		}
		gameObject.SetActive(false);
		Debuger.Log(GetIndex());
		Singleton<SendPacket>.Instance.LEAGUE_SET_CHANGE(Annoucement.value,(LeagueEnterConditionEnum)GetIndex(),lvLimit);
	}

	/// <summary>
	/// The first checked toggle gives 1, 2 or 3, and none gives 0. The cast to
	/// LeagueEnterConditionEnum relies on these values. Init maps the other way by enum member.
	/// </summary>
	int GetIndex()
	{
		if (toggles[0].value)
		{
			return 1;
		}
		if (toggles[1].value)
		{
			return 2;
		}
		if (toggles[2].value)
		{
			return 3;
		}
		return 0;
	}

	void Init ()
	{
		League data = Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeague;
		Annoucement.value = data.tNoticeStr;
		// An enter condition not listed here leaves every toggle unchanged.
		switch (data.tLeagueEnterCondition)
		{
			case LeagueEnterConditionEnum.LeagueEnterConditionEveryOne:
				toggles[0].value = true;
				break;
			case LeagueEnterConditionEnum.LeagueEnterConditionEveryNeedAgree:
				toggles[1].value = true;
				break;
			case LeagueEnterConditionEnum.LeagueEnterConditionNoOne:
				toggles[2].value = true;
				break;
			default:
				break;
		}
		lv.value = data.tLvLimit.ToString();
	}

	void Close(GameObject go)
	{
		gameObject.SetActive(false);
	}
}
