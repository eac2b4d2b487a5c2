/*
 * Runs the ranking panel with five tabs (score, story progress, battle power, total recharge,
 * total spending), each with its own grid and row prefab. Start requests the overview and shows a
 * loading view; the reply closes it and builds the battle-power list. The score, story and
 * battle-power tabs build from data already held when their grid is empty. The recharge and
 * spending tabs send a request and build only when its reply arrives. Every builder spreads row
 * creation over frames and writes the player's own rank and value to the shared name and
 * description labels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class RankManager : MonoBehaviour {

    public GameObject GrayBagd;
    public GameObject closeBtn;
    public GameObject sObj, jObj, zObj, cObj, xObj;
    public UIGrid sGrid, jGrid, zGrid, cGrid, xGrid;
    public GameObject toggle0, toggle1, toggle2, toggle3, toggle4;
    public UILabel nameLab, descLab,costTipLab,rechargeTipLab;
    /// <summary>
    /// Set in Start and read by row clicks and by the troop reply handler. It holds whichever panel
    /// ran Start last.
    /// </summary>
    public static RankManager instance;
    public RankShowTroopScript TroopScript;
    private UIScrollView mScrollView;

    void Awake()
    {
        // Only the score grid's parent is looked up, and every tab click resets this one scroll
        // view.
        mScrollView = sGrid.transform.parent.GetComponent<UIScrollView>();
    }

    // Use this for initialization
	void Start () {
        // The recharge and spending tabs are shown only when the sort data manager says so. When a
        // tab is hidden, its tip label and grid are hidden with it.
        IsShowRechargeOrCost(Singleton<UserDataManager>.Instance.mSortDataManager.mIsNeedShowPaySumSort, toggle3, rechargeTipLab, cGrid); 
        IsShowRechargeOrCost(Singleton<UserDataManager>.Instance.mSortDataManager.mIsNeedShowGoldUseSort, toggle4, costTipLab, xGrid);
        UIEventListener.Get(closeBtn).onClick = GetClose;
        UIEventListener.Get(toggle0).onClick = ClickToggle0;
        UIEventListener.Get(toggle1).onClick = ClickToggle1;
        UIEventListener.Get(toggle2).onClick = ClickToggle2;
        UIEventListener.Get(toggle3).onClick = ClickToggle3;
        UIEventListener.Get(toggle4).onClick = ClickToggle4;
        // Unity runs OnEnable before Start, so the reply handler is already subscribed when this
        // request goes out.
        Singleton<SendPacket>.Instance.SORT_INTO();
        GlobalModule.Instance.ShowLoading();
        instance = this;
	}

    /// <summary>
    /// When isShow is true, only the tab is activated; the label and grid keep their current active
    /// state.
    /// </summary>
    void IsShowRechargeOrCost(bool isShow,GameObject obj,UILabel lab,UIGrid grid)
    {
        Debuger.Log(isShow);
        if (isShow)
        {
            obj.SetActive(true);
        }
        else
        {
            obj.SetActive(false);
            lab.gameObject.SetActive(false);
            grid.gameObject.SetActive(false);
        }
    }
     void OnEnable()
     {
         PacketManager.OnReceiveEvent += OnReceive;
     }
     void OnDisable(){
         PacketManager.OnReceiveEvent -= OnReceive;
     }
     private void OnReceive(Opcodes opCode)
     {
         switch (opCode)
         {
             case Opcodes.SORT_INTO:
                 GlobalModule.Instance.CloseLoading();
                 Init();
                 break;
             case Opcodes.LEAGUE_USER_TROOP:
                 // The clicked row has already filled in the name and level. SetHead now adds the
                 // portrait, the battle power and the hero rows.
                 instance.TroopScript.gameObject.SetActive(true);
                 instance.TroopScript.SetHead();
                 break;
             case Opcodes.SORT_PAY_SUM:
                 // The string form of StartCoroutine lets StopCoroutine by name cancel a build
                 // still running from an earlier reply before it restarts.
                 StopCoroutine("InitSortAddRechargeList");
                 StartCoroutine("InitSortAddRechargeList");
                 break;
             case Opcodes.SORT_GOLD_USE :
                 StopCoroutine("InitSortAddCostList");
                 StartCoroutine("InitSortAddCostList");
                 break;
         }
     }

     void Init()
     {
         // Only the battle-power list is built when the overview arrives. The other tabs build or
         // request their lists on first click.
         StartCoroutine(InitSortBattleEffectList());
     }
     IEnumerator InitRankOfScoreList()
     {
         List<SortScoreData> RankOfScoreList = Singleton<UserDataManager>.Instance.mSortDataManager.mSortScoreDataList;
         int count = 0;
         foreach (SortScoreData s in RankOfScoreList)
         {
             GameObject obj = Instantiate(sObj) as GameObject;
             obj.GetComponent<SObjScript>().Init(s);
             obj.transform.parent = sGrid.transform;
             obj.transform.localPosition = Vector3.zero;
             obj.transform.localScale = sGrid.transform.localScale;
             // When the player's own entry is found, its rank goes to the name label and its score
             // to the description label. If the player is not in the list, the labels keep their
             // earlier text.
             if (s.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
             {
                 Debuger.LogError("0000");
                 nameLab.text = s.mSortId.ToString();
                 descLab.text = "声望积分：" + s.mScore.ToString();
             }
             count++;
             // Yields a frame after every fifth row. For example, 12 rows pause after rows 5 and
             // 10, and the final reposition covers the last two.
             if (count % 5 == 0)
             {
                 sGrid.repositionNow = true;
                 yield return null;
             }
         }
         sGrid.repositionNow = true;
     }
     IEnumerator InitRankOfCourseList()
     {
         List<SortGateData> RankOfCourseList = Singleton<UserDataManager>.Instance.mSortDataManager.mSortGateData;
         int count = 0;
         foreach (SortGateData j in RankOfCourseList)
         {
             GameObject obj = Instantiate(jObj) as GameObject;
             obj.GetComponent<JObjScript>().Init(j);
             obj.transform.parent = jGrid.transform;
             obj.transform.localPosition = Vector3.zero;
             obj.transform.localScale = jGrid.transform.localScale;
             if (j.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
             {
                 Debuger.LogError("1111");
                 nameLab.text = j.mSortId.ToString();
                 descLab.text = "剧情进度：" + j.mGatePro.tName;
             }
             count++;
             // This also yields after each of the first four rows, so the top of the list appears
             // one row per frame. For example, 12 rows pause after rows 1, 2, 3, 4, 5 and 10.
             if (count % 5 == 0 || count < 5)
             {
                 jGrid.repositionNow = true;
                 yield return null;
             }
         }
         jGrid.repositionNow = true;
     }
     IEnumerator InitSortBattleEffectList()
     {
         List<SortBattleEffect> SortBattleEffectList = Singleton<UserDataManager>.Instance.mSortDataManager.mSortBattleEffectList;
         int count = 0;
         foreach (SortBattleEffect z in SortBattleEffectList)
         {
             GameObject obj = Instantiate(zObj) as GameObject;
             obj.GetComponent<ZOBJScript>().Init(z);
             obj.transform.parent = zGrid.transform;
             obj.transform.localPosition = Vector3.zero;
             obj.transform.localScale = zGrid.transform.localScale;
             if (z.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
             {
                 nameLab.text = z.mSortId.ToString();
                 descLab.text = "战斗力：" + z.mBattleEffect.ToString();
             }
             count++;
             if (count % 5 == 0 || count < 5)
             {
                 zGrid.repositionNow = true;
                 yield return null;
             }
         }
         zGrid.repositionNow = true;
     }
     IEnumerator InitSortAddRechargeList()
     {
         // A repeated reply restarts this builder: the rows of the earlier run are removed first.
         foreach (Transform row in cGrid.transform)
         {
             Destroy(row.gameObject);
         }
         List<SortPaySum> sortAddRechargeList = Singleton<UserDataManager>.Instance.mSortDataManager.mSortPaySumList;
         Debuger.LogError(sortAddRechargeList.Count);
         int count = 0;
         foreach (SortPaySum c in sortAddRechargeList)
         {
             GameObject obj = Instantiate(cObj) as GameObject;
             obj.GetComponent<CObjScript>().Init(c);
             obj.transform.parent = cGrid.transform;
             obj.transform.localPosition = Vector3.zero;
             obj.transform.localScale = cGrid.transform.localScale;
             if (c.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
             {
                 nameLab.text = c.mSortId.ToString();
                 descLab.text = LabelDescManager.GetStr("Ranking_AddRechargeTip") + c.tPaySumNum.ToString();
             }
             count++;
             if (count % 5 == 0 || count < 5)
             {
                 cGrid.repositionNow = true;
                 yield return null;
             }
         }
         // The tip shows the player's own total from a separate field. It is set whether or not
         // the player appears among the rows.
         rechargeTipLab.text = LabelDescManager.GetStr("Ranking_AddRechargeTip") + Singleton<UserDataManager>.Instance.mSortDataManager.tSelfPaySumNum.ToString();
         cGrid.repositionNow = true;
     }
     IEnumerator InitSortAddCostList()
     {
         foreach (Transform row in xGrid.transform)
         {
             Destroy(row.gameObject);
         }
         List<SortGoldUse> sortAddCostList = Singleton<UserDataManager>.Instance.mSortDataManager.mSortGoldUseList;
         int count = 0;
         foreach (SortGoldUse x in sortAddCostList)
         {
             GameObject obj = Instantiate(xObj) as GameObject;
             obj.GetComponent<XObjScript>().Init(x);
             obj.transform.parent = xGrid.transform;
             obj.transform.localPosition = Vector3.zero;
             obj.transform.localScale = xGrid.transform.localScale;
             if (x.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
             {
                 nameLab.text = x.mSortId.ToString();
                 descLab.text = LabelDescManager.GetStr("Ranking_AddCostTip") + x.tGoldUseNum.ToString();
             }
             count++;
             if (count % 5 == 0 || count < 5)
             {
                 xGrid.repositionNow = true;
                 yield return null;
             }
         }
         // As with the recharge tip, the player's own spending total comes from its own field, not
         // from a row.
         costTipLab.text = LabelDescManager.GetStr("Ranking_AddCostTip") + Singleton<UserDataManager>.Instance.mSortDataManager.tSelfGoldUseNum.ToString();
         xGrid.repositionNow = true;
     }
     void ClickToggle0(GameObject sender)
     {
         // A non-empty grid means the list was already built, so switching back to this tab only
         // resets the scroll position.
         if(sGrid.transform.childCount==0)
         {
         StartCoroutine(InitRankOfScoreList ());
         }
         mScrollView.ResetPosition();
     }
     void ClickToggle1(GameObject sender)
     {
         if(jGrid.transform.childCount==0)
         {
         StartCoroutine(InitRankOfCourseList ());
         }
         mScrollView.ResetPosition();
     }
     void ClickToggle2(GameObject sender)
     {
         if(zGrid.transform.childCount==0)
         {
         StartCoroutine(InitSortBattleEffectList ());
         }
         mScrollView.ResetPosition();
     }
    void ClickToggle3(GameObject sender)
    {
        // Asks the server for recharge data instead of building now; the SORT_PAY_SUM reply starts
        // the builder. Each click made before rows exist sends another request, and each reply
        // restarts the build.
        if (cGrid.transform.childCount == 0)
        {

            Singleton<SendPacket>.Instance.SORT_PAY_SUM();
        }
        mScrollView.ResetPosition();
    }
    void ClickToggle4(GameObject sender)
    {
        if (xGrid.transform.childCount == 0)
        {

            Singleton<SendPacket>.Instance.SORT_GOLD_USE();
        }
        mScrollView.ResetPosition();
    }

    void GetClose(GameObject sender){
        // Builders are stopped before the score and story lists are cleared, so none of them is
        // still iterating a list as it is emptied. Battle-power, recharge and spending data are
        // left as they are.
        StopAllCoroutines();
        Singleton<UserDataManager>.Instance.mSortDataManager.mSortGateData.Clear();
        Singleton<UserDataManager>.Instance.mSortDataManager.mSortScoreDataList.Clear();
        LobbyManager.Instance.ShowMenuScrollView(0.3f);
        // Plays the panel's tween in reverse. ClosePanel, which removes the panel through
        // PopViewManager, is not called here.
        GetComponent<UIPlayTween>().Play(false);
    }
    public void ClosePanel()
    {
         PopViewManager.ClosePopPanel(gameObject);
    }

}
