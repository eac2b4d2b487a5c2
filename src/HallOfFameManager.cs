/*
 * Shows the paged hall of fame. Start asks for page 0 and wires the buttons. Page buttons go
 * through NowPage, which validates the new page and requests it. Each FAIR_ARENA_GET_HALL_RANK
 * reply sets nowPage to the page the server returned and calls Init. Init puts the first three
 * entries on the topThree podium and the rest into a reused pool of FairRankItem rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class HallOfFameManager : MonoBehaviour
{
    public GameObject prefab;
    public UIGrid grid;
    public GameObject nextPage;
    public GameObject lastPage;
    public UILabel jieNum;
    public GameObject backBtn;
    public GameObject InstructionBtn;
    public GameObject InstruCtion;
    public GameObject CloseInstr;


    /// <summary>
    /// Writing through NowPage sends a request. OnReceive writes the field directly so the reply
    /// does not trigger another request.
    /// </summary>
    int nowPage = 0;
    public List<HallTopThree> topThree = new List<HallTopThree>();
    List<FairRankItem> mItem = new List<FairRankItem>();
    
    List<FairArenaHall> mHallList = new List<FairArenaHall>();

	// Use this for initialization
	void Start()
	{
	    Singleton<SendPacket>.Instance.FAIR_ARENA_GET_HALL_RANK(0);

		UIEventListener.Get(nextPage).onClick += PageShow;
		UIEventListener.Get(lastPage).onClick += PageShow;
		UIEventListener.Get(InstructionBtn).onClick += InstructionShow;
		UIEventListener.Get(CloseInstr).onClick += InstructionShow;
		UIEventListener.Get(backBtn).onClick += Close;
	}

	void InstructionShow(GameObject go)
	{
		if (go == InstructionBtn)
		{
			InstruCtion.SetActive(true);
		}
		if (go == CloseInstr)
		{
			InstruCtion.SetActive(false);
		}
	}
	void Close(GameObject go)
	{
		// Closing this panel also opens the lobby multi-fight panel.
		PopViewManager.ClosePopPanel(gameObject);
		PopViewManager.CreatePopPanel(PopViewEnum.Lobby_MutiFightingInPanel);
	}

	void PageShow(GameObject go)
	{
		if (go == nextPage)
		{
			NowPage++;
		}
		if (go == lastPage)
		{
			NowPage--;
		}
	}

	int NowPage
	{
		get { return nowPage; }
		set
		{
			// Page 0 cannot be reached with lastPage: from page 1, value 0 shows the first-page
			// tip. The upper check rejects anything above tMaxHallPage. For example, with a
			// maximum of 4, asking for 5 shows the last-page tip.
			if (value <= 0) {
				GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("SelectHeroManager_HomePage"));
				return;
			}
			if (value >= Singleton<UserDataManager>.Instance.mFairArenaDataManager.tMaxHallPage+1) {
				GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("SelectHeroManager_LastPage"));
				return;
			}
			// nowPage moves before the reply arrives, and OnReceive then overwrites it with
			// tCurHallPage.
			nowPage = value;
			Singleton<SendPacket>.Instance.FAIR_ARENA_GET_HALL_RANK(value);
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	void Init()
	{
		mHallList=Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaHallList;
        Debuger.LogError(mHallList.Count);
        jieNum.text = string.Format(LabelDescManager.GetStr("HallOfFame_WhatNum"), Singleton<UserDataManager>.Instance.mFairArenaDataManager.tCurHallPage);
        int num = 0;
		// topThree must hold at least three slots. A slot with no entry gets the empty placeholder
		// Init.
		for (int i = 0; i < 3; i++)
		{
			if (i < mHallList.Count)
				topThree[i].Init(mHallList[i]);
			else
				topThree[i].Init();
		}
		// num counts the entries seen, and entry k from index 3 on uses pooled row k-3, with rows
		// created as needed. For example, 7 entries fill rows 0 to 3 and leave num at 7.
		foreach (FairArenaHall item in mHallList)
		{
			if (num < 3)
				num++;
			else
			{
				if (num - 3 >= mItem.Count)
				{
					GameObject obj = NGUITools.AddChild(grid.gameObject, prefab);
					obj.transform.localScale = new Vector3(.85f, .85f, .85f);
					mItem.Add(obj.GetComponent<FairRankItem>());
				}
				mItem[num - 3].gameObject.SetActive(true);
				mItem[num - 3].Init(item);
				num++;
			}
		}
		// Rows left over from a longer page are hidden. The clamp covers pages with fewer than
		// three entries: with 2 entries, num-3 is -1, so the loop starts at 0 and hides every row.
		for (int i = Mathf.Clamp(num - 3, 0, int.MaxValue); i < mItem.Count; i++)
		{
			mItem[i].gameObject.SetActive(false);
		}

		grid.repositionNow = true;
	}

	void OnEnable()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}

	void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}

	void OnReceive(Opcodes obj)
	{
		switch (obj)
		{
			case Opcodes.FAIR_ARENA_GET_HALL_RANK:
				nowPage = Singleton<UserDataManager>.Instance.mFairArenaDataManager.tCurHallPage;
				Init();
				break;
		}
	}


}
