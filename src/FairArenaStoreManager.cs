/*
 * Runs the tournament shop panel with a gem tab and a prop tab. Each tab is filled from the shop
 * data by a coroutine that spawns StoreItem rows a few per frame. Gems are built on Start with
 * their tab preselected; props are built only on the first press of their tab. The active tab is
 * locked by disabling its collider. The points label shows the player's tournament points,
 * refreshes after each purchase reply, and closing the panel re-shows the lobby's main view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 锦标赛商店管理器
/// </summary>
public class FairArenaStoreManager : MonoBehaviour {

    /// <summary>
    /// 是否显示宝石
    /// </summary>
    private int IsNeedShowGem = 1;
    /// <summary>
    /// 是否显示道具
    /// </summary>
    private int IsNeedShowProp = 1;
    /// <summary>
    /// 关闭
    /// </summary>
    public GameObject closeBtn;
    /// <summary>
    /// 返回按钮
    /// </summary>
    public GameObject backBtn;
    /// <summary>
    /// 预设
    /// </summary>
    public GameObject prefab;
    /// <summary>
    /// 宝石按钮
    /// </summary>
    public GameObject gemBtn;
    /// <summary>
    /// 道具按钮
    /// </summary>
    public GameObject propBtn;
    /// <summary>
    /// 宝石网格
    /// </summary>
    public UIGrid gemGrid;
    /// <summary>
    /// 道具网格
    /// </summary>
    public UIGrid propGrid;
    /// <summary>
    /// 详细面板
    /// </summary>
    public GameObject detialPanel;
    /// <summary>
    /// Lab显示
    /// </summary>
    public UILabel conquerlab;
    /// <summary>
    /// 拖动控件
    /// </summary>
    public UIScrollView mScrollView;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(closeBtn).onClick += Close;
        UIEventListener.Get(backBtn).onClick += Close;
        UIEventListener.Get(gemBtn).onClick += GemItemShow;
        UIEventListener.Get(propBtn).onClick += PropItemShow;
        // The gem tab starts selected, so its button stays locked until the prop tab is pressed.
        gemBtn.GetComponent<BoxCollider>().enabled = false;
        // The string overloads must be paired, because StopCoroutine(string) only stops coroutines
        // started with StartCoroutine(string).
        StopCoroutine("CreatGem");
        StartCoroutine("CreatGem");
        Init();
	}

    /// <summary>
    /// 商店材料
    /// </summary>
    /// <param name="go"></param>
    void GemItemShow(GameObject go)
    {
        ClearBtn();
        // ClearBtn unlocks both tabs first, then the pressed one is locked, so only the other tab
        // stays clickable.
        go.GetComponent<BoxCollider>().enabled = false;
        mScrollView.ResetPosition();
    }
    /// <summary>
    /// 商店道具
    /// </summary>
    /// <param name="go"></param>
    void PropItemShow(GameObject go)
    {
        ClearBtn();
        go.GetComponent<BoxCollider>().enabled = false;
        // A value of 1 means the props are not built yet. Switching to 2 makes later presses only
        // reset the scroll view, so prop rows are created once per panel.
        if (IsNeedShowProp == 1)
        {
            IsNeedShowProp = 2;
            this.StopCoroutine("CreatProp");
            this.StartCoroutine("CreatProp");
        }
        mScrollView.ResetPosition();
    }
    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
        FairArenaManager.Instance.mainConquer.SetActive(true);
    }
    /// <summary>
    /// 按钮可以按
    /// </summary>
    void ClearBtn()
    {
        gemBtn.GetComponent<BoxCollider>().enabled = true;
        propBtn.GetComponent<BoxCollider>().enabled = true;        
    }


    // Update is called once per frame
    void Update () {
	
	}

    void Init()
    {
        // Re-read from the player attributes each time, so after FAIR_ARENA_SHOP_BUY it shows the
        // updated value.
        conquerlab.text = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_FAIR_ARENA_POINT).ToString();
    }
    /// <summary>
    /// 宝石协同程序
    /// </summary>
    /// <returns></returns>
    IEnumerator CreatGem()
    {
        // Waits one frame before building, so the panel appears before any rows are spawned.
        yield return null;
        List<FairShopPro> mGemList = Singleton<UserDataManager>.Instance.mFairShopDataManager.ShopType(1);
        int returnNum = 3;
        int returnIndex = 0;
        foreach (FairShopPro temp in mGemList)
        {
            GameObject obj = NGUITools.AddChild(gemGrid.gameObject, prefab);
            obj.GetComponent<StoreItem>().Init(temp);
            obj.GetComponent<StoreItem>().detialPanel = detialPanel;
            // Every third item triggers a grid re-layout and a one-frame pause. For example, 7
            // items pause after items 3 and 6, and the final reposition below places item 7.
            if (++returnIndex % returnNum == 0)
            {
                gemGrid.repositionNow = true;
                yield return null;
            }
        }

        // Still needed when the item count is not a multiple of 3, or when the list is empty.
        gemGrid.repositionNow = true;
    }

    /// <summary>
    /// 道具协程
    /// </summary>
    /// <returns></returns>
    IEnumerator CreatProp()
    {
        // Same batching as CreatGem, but for the list from ShopType(2), placed into propGrid.
        yield return null;
        List<FairShopPro> mPropList = Singleton<UserDataManager>.Instance.mFairShopDataManager.ShopType(2);
        int returnNum = 3;
        int returnIndex = 0;
        foreach (FairShopPro temp in mPropList)
        {
            GameObject obj = NGUITools.AddChild(propGrid.gameObject, prefab);
            obj.GetComponent<StoreItem>().Init(temp);
            obj.GetComponent<StoreItem>().detialPanel = detialPanel;
            if (++returnIndex % returnNum == 0)
            {
                propGrid.repositionNow = true;
                yield return null;
            }
        }
        propGrid.repositionNow = true;
    }


    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opCodes)
    {
        switch (opCodes)
        {
            case Opcodes.FAIR_ARENA_SHOP_BUY:
                Init();
                break;
        }
    }
}
