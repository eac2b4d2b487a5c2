/*
 * Runs the hero star-up panel that feeds shard items to a chosen hero. SelectHero is called from
 * the hero list cards. It stores the hero, redraws its portrait and stars, and rebuilds the shard
 * grid with the hero's own shards first. Each ChipUpPrefab card reaches this panel through the
 * static instance, queues shards in rewardDic with AddReward or RemoveReward, then calls
 * UpdateProgress, which projects the star level from current plus queued experience and animates
 * the bar toward it. Confirm sends the queued list after a silver check, and the HERO_UP_STAR_2
 * reply clears the queue and redraws the same hero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChipUpManager : MonoBehaviour
{
    public UISprite heroHead;

    public UISprite heroBack;
  
    public UISprite chipPic;

    public UILabel heroName;

    public UITexture heroPic;

    public GameObject selectHeroBtn;

    public UIProgressBar bar;

    public UILabel barText;

    /// <summary>
    /// Set by SelectHero and handed back to it when the server reply redraws the panel; it picks
    /// the green or red text of usedLab.
    /// </summary>
    private bool isUsed;

    /// <summary>
    /// 选择碎片英雄（碎片界面）
    /// </summary>
    public GameObject selectHeroPanel;

    /// <summary>
    /// Set in Start only when empty, and cleared by OnDestroy and Close; the shard cards and hero
    /// list cards call this panel only through this reference.
    /// </summary>
    public static ChipUpManager instance;

    public GameObject CloseBtn;

    /// <summary>
    /// The hero being fed, null until SelectHero runs; Experience, UpdateProgress and CreateShow
    /// read its hero name entry, which is why ChipUpPrefab.OnClick checks it for null before
    /// queueing.
    /// </summary>
    public HeroData data;

    /// <summary>
    /// Star sprites in order; InitStar lights the first n of them, so a level larger than
    /// star.Length would index past the array.
    /// </summary>
    public UISprite[] star;

    public GameObject usedBack;

    public UILabel usedLab;

    public UIGrid grid;

    public GameObject chipPrefab;

    public GameObject confirmBtn;

    private int overNum;

    /// <summary>
    /// Queued shards, one entry per item kind keyed by its ItemPro; mRewardNum is the count and
    /// mCard holds the ItemData that Experience reads back.
    /// </summary>
    private Dictionary<ItemPro, RewardGoodPro> rewardDic = new Dictionary<ItemPro, RewardGoodPro>();

    public UILabel CostMoney;

    // 是否首次加载
    private bool isFirst = true;

    //特效相关
    public GameObject ChipNum;

    /// <summary>
    /// Parent for the floating labels that CreateShow(itemData) spawns from the ChipNum prefab.
    /// </summary>
    public GameObject ChipPosition;


    /// <summary>
    /// 是否满级
    /// </summary>
    public bool isFull = false;

    /// <summary>
    /// stepNeedExp is the experience the current star step needs, the bar's denominator. stepExp is
    /// the experience gained inside that step. Both are 1 at full star, and ChipUpPrefab uses
    /// stepNeedExp - stepExp to cap each click.
    /// </summary>
    public int stepNeedExp;

    public int stepExp;

    /// <summary>
    /// Star level the bar currently shows: set directly on the first UpdateProgress after
    /// SelectHero, afterwards stepped by one per bar wrap in AddProgress and MinProgress, so it can
    /// lag the projected level while an animation runs.
    /// </summary>
    private int barLevel;

    /// <summary>
    /// 加经验图片拖动动画
    /// </summary>
    public GameObject tweenpanel; 

    /// <summary>
    /// Listeners are wired before the first InitChip, which with no hero chosen yet lists every
    /// shard in bag order; Init then blanks all hero fields.
    /// </summary>
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }

        UIEventListener.Get(selectHeroBtn).onClick += ShowSelectHero;
        UIEventListener.Get(CloseBtn).onClick = Close;
        UIEventListener.Get(confirmBtn).onClick = Confirm;
        InitChip();
        Init();
    }
     
    void OnDestroy()
    { 
        instance = null;
    }
 
    /// <summary>
    /// Builds a fresh list from the queued values on each read, so the packet gets its own list
    /// rather than the dictionary.
    /// </summary>
    private List<RewardGoodPro> GetList
    {
        get
        {
            return new List<RewardGoodPro>(rewardDic.Values);
        }
    }

    /// <summary>
    /// Nothing is sent while the queue is empty. The silver checked is Experience times the
    /// per-experience price from configuration, e.g. 40 experience at 5 each checks for 200; the
    /// same send is passed to IsRequestEnough as a callback, and when the check returns true the
    /// request goes out at once.
    /// </summary>
    private void Confirm(GameObject go)
    {
        if (Experience == 0)
        {
            return;
        }

        //判断金币是否充足
        if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER,
            Experience * Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_HERO_UP_STAR_EXP_COST_SLIVER),
            () => Singleton<SendPacket>.Instance.HERO_UP_STAR_2(data.GetId(), GetList)))
        {
            Singleton<SendPacket>.Instance.HERO_UP_STAR_2(data.GetId(), GetList);
        }
    }

    /// <summary>
    /// Resets to the no-hero state; stars are hidden through alpha 0 rather than deactivated, so
    /// InitStar can show them again by restoring alpha.
    /// </summary>
    private void Init()
    {
        chipPic.gameObject.SetActive(false);
        heroName.text = string.Empty;

        foreach (UISprite mSprite in star)
        {
            mSprite.alpha = 0;
        }
        bar.value = 0;
        barText.text = string.Empty;

        CostMoney.text = string.Empty;
    }

    /// <summary>
    /// Rebuilds the grid from the bag, where only normal-table items of chip type qualify. With a
    /// hero chosen, its own shard card comes first and item 1999 second, each removed from the list
    /// so it is not added twice, and the rest follow in bag order. Cards are created fresh, so
    /// their queued counts start at zero.
    /// </summary>
    private void InitChip()
    {
        // Scrolls back to the start before the content is replaced.
        this.grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();

        foreach (Transform t in this.grid.transform)
        {
            Destroy(t.gameObject);
        }

        List<ItemData> listData = new List<ItemData>();

        foreach (var item in Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList)
        {
            if (item.Value.GetTableType() == TableType.TABLE_TYPE_NORMA_ITEM &&
                item.Value.mItemPro.tType == ItemTypeEnum.ITEM_TYPE_CHIP)
            {
                listData.Add(item.Value);
            }
        }

        if (data != null)
        {
            ItemData mSelfItem = listData.Find((ItemData a) =>
            {
                return a.mItemPro.mHeroNamePro.tId == data.heroPro.mHeroNamePro.tId;
            });

            // Remove does nothing when Find returned null, so a missing own shard simply skips
            // this card.
            listData.Remove(mSelfItem);

            if (mSelfItem != null)
            {
                GameObject mChipObj = NGUITools.AddChild(this.grid.gameObject, chipPrefab);
                ChipUpPrefab mChipPrefab = mChipObj.GetComponent<ChipUpPrefab>();
                mChipPrefab.Init(mSelfItem);
            }

            //万能升星碎片
            ItemData mOtherItem = listData.Find((ItemData a) =>
            {
                return a.mItemPro.tId == 1999;
            });

            listData.Remove(mOtherItem);

            if (mOtherItem != null)
            {
                GameObject mChipObj = NGUITools.AddChild(this.grid.gameObject, chipPrefab);
                ChipUpPrefab mChipPrefab = mChipObj.GetComponent<ChipUpPrefab>();
                mChipPrefab.Init(mOtherItem);
            }
        }

        foreach (ItemData data in listData)
        {
            GameObject mChipObj = NGUITools.AddChild(this.grid.gameObject, chipPrefab);
            ChipUpPrefab mChipPrefab = mChipObj.GetComponent<ChipUpPrefab>();
            mChipPrefab.Init(data);
        }

        // Asks the grid to lay out the new children on its next update.
        this.grid.repositionNow = true;
    }

    /// <summary>
    /// The shared reference is cleared before the panel closes, so later card calls through
    /// instance no longer reach this panel.
    /// </summary>
    private void Close(GameObject go)
    {

        instance = null;

        PopViewManager.ClosePopPanel(this.gameObject);
    }

    /// <summary>
    /// The list panel is created once from Resources and kept as a child; later taps reactivate it
    /// and call its Init to refresh it.
    /// </summary>
    private void ShowSelectHero(GameObject go)
    {
        if (selectHeroPanel != null)
        {
            selectHeroPanel.SetActive(true);
            selectHeroPanel.GetComponent<ChipSelectHero>().Init();
        }
        else
        {
            GameObject mPrefab = Resources.Load("PopView/Lobby/ChipSelectpanel", typeof(GameObject)) as GameObject;
            selectHeroPanel = NGUITools.AddChild(this.gameObject, mPrefab);
        }
    }

    /// <summary>
    /// Order matters here. rewardDic is cleared and isFirst set before UpdateProgress, so the bar
    /// jumps to the hero's current progress with nothing queued instead of animating from the
    /// previous hero. InitStar then redraws the current star, and InitChip rebuilds the cards with
    /// this hero's shard first.
    /// </summary>
    public void SelectHero(HeroData data, bool isUsed)
    {
        this.data = data;
        this.isUsed = isUsed;

        KitBagAtlasManager.Instance.SetSprite(heroHead, data.GetImg());
        heroBack.spriteName = data.heroPro.tColorTypeImg;
        chipPic.gameObject.SetActive(true);
        KitBagAtlasManager.Instance.SetSprite(chipPic, data.heroPro.mHeroNamePro.mChipPro.GetImg());

        heroName.text = data.GetName();
        Texture mTexture = Resources.Load("HeroTex/" + data.heroPro.tImgName.Trim()) as Texture;
        heroPic.mainTexture = mTexture;
        usedBack.SetActive(true);
        // The [RRGGBB] prefix is NGUI colour markup: green when isUsed, red otherwise.
        if (isUsed)
        {
            usedLab.text = "[00FF00]" + LabelDescManager.GetStr("ChipUpManager_SelectHero_usedLab");
        }
        else
        {
            usedLab.text = "[FF0000]" + LabelDescManager.GetStr("ChipUpManager_SelectHero_usedLab1");
        }

        // Current star id, or 0 when the hero has no star record.
        int num = (data.mOfficerStarPro != null) ? data.mOfficerStarPro.tId : 0;

        rewardDic.Clear();

        isFirst = true;

        UpdateProgress();

        InitStar(num);

        InitChip();
    }

    /// <summary>
    /// Shows every star in black and turns the first num white; e.g. num 3 with five sprites gives
    /// three white and two black.
    /// </summary>
    private void InitStar(int num)
    {
        foreach (UISprite mSprite in star)
        {
            mSprite.alpha = 1;
            mSprite.color = Color.black;
        }

        for (int i = 0; i < num; i++)
        {
            star[i].color = Color.white;
        }
    }

    /// <summary>
    /// Queues a single shard and spawns its label under ChipPosition; unlike the counted overload
    /// it does not check isFull.
    /// </summary>
    public void AddReward(ItemData itemData)
    {
        if (rewardDic.ContainsKey(itemData.mItemPro))
        {
            rewardDic[itemData.mItemPro].mRewardNum++;
        }
        else
        {
            rewardDic.Add(itemData.mItemPro, new RewardGoodPro(1, itemData));
        }

        CreateShow(itemData);
    }

    /// <summary>
    /// Returns false and shows a tip without queueing when the projected star is already full;
    /// otherwise it adds num to the entry and spawns one label for the combined experience under
    /// tweenpanel.
    /// </summary>
    public bool AddReward(ItemData itemData, int num)
    {
        if (isFull)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("ChipUpManager_AddReward_ShowTextTips"));
            return false;
        }
        if (rewardDic.ContainsKey(itemData.mItemPro))
        {
            rewardDic[itemData.mItemPro].mRewardNum += num;
        }
        else
        {
            rewardDic.Add(itemData.mItemPro, new RewardGoodPro(num, itemData));
        }
        CreateShow(itemData, num);
        return true;
    }

    /// <summary>
    /// Takes back one shard. An entry at count 1 is removed, so no zero-count item is sent, and an
    /// item that is not queued is ignored.
    /// </summary>
    public void RemoveReward(ItemData itemData)
    {
        if (rewardDic.ContainsKey(itemData.mItemPro))
        {
            if (rewardDic[itemData.mItemPro].mRewardNum == 1)
            {
                rewardDic.Remove(itemData.mItemPro);
            }
            else
            {
                rewardDic[itemData.mItemPro].mRewardNum--;
            }
        }
    }

    /// <summary>
    /// Sums queued experience per entry: shards of the selected hero give tStarEatSelfExp each,
    /// others give tStarEatOtherExp. E.g. 3 own shards at 10 and 5 others at 2 give 30 + 10 = 40;
    /// an empty queue gives 0.
    /// </summary>
    public int Experience
    {
        get
        {
            int num = 0;
            foreach (KeyValuePair<ItemPro, RewardGoodPro> pair in rewardDic)
            {
                if (((ItemData)pair.Value.mCard).mItemPro.mHeroNamePro.tId == data.heroPro.mHeroNamePro.tId)
                {
                    num += ((ItemData)pair.Value.mCard).mItemPro.mHeroNamePro.tStarEatSelfExp * pair.Value.mRewardNum;
                }
                else
                {
                    num += ((ItemData)pair.Value.mCard).mItemPro.mHeroNamePro.tStarEatOtherExp * pair.Value.mRewardNum;
                }
            }
            return num;
        }
    }

    /// <summary>
    /// Projects the star level from the hero's stored star experience plus GetAllExperience of its
    /// current star plus queued Experience, then shows progress inside that level. E.g. if the
    /// total is 130, ReturnLv gives 2, GetAllExperience(2) is 100 and the entry at 3 needs 50, the
    /// bar reads 30/50 = 0.6.
    /// </summary>
    public void UpdateProgress()
    {
        isFull = false;
        int level = OfficerStarPro.ReturnLv(data.tStarExp + OfficerStarPro.GetAllExperience((data.mOfficerStarPro != null) ? data.mOfficerStarPro.tId : 0) + Experience);

        InitStar(level);

        stepNeedExp = 0;
        stepExp = 0;

        if (level > 0)
        {
            // Level 6 is treated as the top. Both step values become 1, so the bar reads full and
            // the division below is never by zero, and isFull blocks further queueing.
            if (level == 6)
            {
              
                //满级经验设置为1
                stepExp = stepNeedExp = 1;
                isFull = true ;
            }
            else
            {
                
                stepNeedExp = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[(level + 1)].tUplvNeedExp;
                stepExp = data.tStarExp + OfficerStarPro.GetAllExperience((data.mOfficerStarPro != null) ? data.mOfficerStarPro.tId : 0) + Experience - OfficerStarPro.GetAllExperience(level);
            }
        }
        else
        {
            // Below star 1 the step is the first entry's requirement, and all experience counts
            // toward it.
            stepNeedExp = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[1].tUplvNeedExp;
            stepExp = data.tStarExp + OfficerStarPro.GetAllExperience((data.mOfficerStarPro != null) ? data.mOfficerStarPro.tId : 0) + Experience;
        }

        // The first call after SelectHero sets the bar directly and records barLevel; later calls
        // animate through FreshProgress.
        if (isFirst)
        {
            bar.value = 1f * stepExp / stepNeedExp;
            isFirst = false;
            barLevel = level;
        }
        else
        {
            FreshProgress(1f * stepExp / stepNeedExp, level);
        }

        barText.text = stepExp + "/" + stepNeedExp;

        // The displayed cost uses the same formula that Confirm checks.
        CostMoney.text = (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_HERO_UP_STAR_EXP_COST_SLIVER) * Experience).ToString();
    }
    /// <summary>
    /// Stops any running bar animation first, because each animation step starts a new coroutine
    /// and two chains would move the bar at once. A higher target level, or a higher value at the
    /// same level, fills the bar and plays audio 1026; otherwise the bar drains.
    /// </summary>
    private void FreshProgress(float value, int level)
    {
        StopAllCoroutines();
        if (barLevel < level)
        {
            StartCoroutine(AddProgress(value, level));
            AudioManager.Instance.PlayAudio(1026);
        }
        else if (barLevel > level)
        {
            StartCoroutine(MinProgress(value, level));
        }
        else if (bar.value < value)
        {
            StartCoroutine(AddProgress(value, level));
            AudioManager.Instance.PlayAudio(1026);
        }
        else
        {
            StartCoroutine(MinProgress(value, level));
        }
    }

    /// <summary>
    /// Adds 0.02 every 0.02 s. At 1 it wraps to 0 and raises barLevel until it reaches level, then
    /// fills to value. E.g. 0.5 at star 2 to 0.3 at star 3 is 25 + 15 steps, about 0.8 s. Once
    /// barLevel is 6, the top star, it shows value (a full bar) at once.
    /// </summary>
    IEnumerator AddProgress(float value, int level)
    {
        if (barLevel == 6)
        {
            bar.value = value;
        }
        else if (barLevel < level)
        {
            bar.value += 0.02f;

            if (bar.value >= 1)
            {
                bar.value = 0;
                barLevel++;
            }
            yield return new WaitForSeconds(0.02f);
            StartCoroutine(AddProgress(value, level));
        }
        else if (barLevel == level && bar.value < value)
        {
            bar.value += 0.02f;
            if (bar.value >= value)
            {
                bar.value = value;
            }
            yield return new WaitForSeconds(0.02f);
            StartCoroutine(AddProgress(value, level));
        }
    }

    /// <summary>
    /// Subtracts 0.05 every 0.02 s. At 0 the bar wraps to 1 and barLevel drops until it reaches
    /// level, then the bar drains to value. E.g. 0.2 at star 3 to 0.6 at star 2 takes about 4 steps
    /// to wrap and 8 more, near 0.24 s. At the same level, a bar at exactly 0 is left as it is.
    /// </summary>
    IEnumerator MinProgress(float value, int level)
    {
        if (barLevel > level)
        {
            bar.value -= 0.05f;

            if (bar.value <= 0)
            {
                bar.value = 1;
                barLevel--;
            }
            yield return new WaitForSeconds(0.02f);
            StartCoroutine(MinProgress(value, level));
        }
        else if (barLevel == level)
        {
            if (bar.value == 0)
            {
                yield break;
            }

            if (bar.value > value)
            {
                bar.value -= 0.05f;
                if (bar.value <= value)
                {
                    bar.value = value;
                }
                yield return new WaitForSeconds(0.02f);
                StartCoroutine(MinProgress(value, level));
            }
        }
    }

    private void OnEnable()
    {
        // Subscribes only while enabled, so a disabled panel does not handle the reply; OnDisable
        // removes the same handler.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    private void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// Only the star-up reply is handled. The grid and display are reset, the queue is cleared, and
    /// SelectHero is re-run with the stored hero and isUsed, so stars, bar and card counts are
    /// redrawn from data.
    /// </summary>
    private void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.HERO_UP_STAR_2:
                InitChip();
                Init();
                rewardDic.Clear();
                SelectHero(data, isUsed);
                break;
        }
    }

    /// <summary>
    ///创建升星数值显示
    /// </summary>
    private void CreateShow(ItemData itemData)
    {
        GameObject go = NGUITools.AddChild(ChipPosition, ChipNum);

        UILabel num = go.GetComponent<UILabel>();

        // Green text marks the hero's own shard, blue another hero's; the value is the experience
        // of one shard.
        if (itemData.mItemPro.mHeroNamePro.tId == data.heroPro.mHeroNamePro.tId)
        {
            num.text = string.Format(LabelDescManager.GetStr("ChipUpManager_CreateShow_label0"), itemData.mItemPro.mHeroNamePro.tStarEatSelfExp);

            num.color = Color.green;
        }
        else
        {
            num.text = string.Format(LabelDescManager.GetStr("ChipUpManager_CreateShow_label0"), itemData.mItemPro.mHeroNamePro.tStarEatOtherExp);

            num.color = Color.blue;
        }
    }

    /// <summary>
    ///创建升星数值显示
    /// </summary>
    private void CreateShow(ItemData itemData, int num)
    {
        // Parented to tweenpanel, the destination of InitTween's flying clone, and showing the
        // experience of all num shards.
        GameObject go = NGUITools.AddChild(tweenpanel, ChipNum);

        UILabel uinum = go.GetComponent<UILabel>();

        if (itemData.mItemPro.mHeroNamePro.tId == data.heroPro.mHeroNamePro.tId)
        {
            uinum.text = string.Format(LabelDescManager.GetStr("ChipUpManager_CreateShow_label0"), (itemData.mItemPro.mHeroNamePro.tStarEatSelfExp * num));

            uinum.color = Color.green;
        }
        else
        {
            uinum.text = string.Format(LabelDescManager.GetStr("ChipUpManager_CreateShow_label0"), (itemData.mItemPro.mHeroNamePro.tStarEatOtherExp * num));

            uinum.color = Color.blue;
        }
    }

    /// <summary>
    /// 经验图片移动Tween动画
    /// </summary>
    public void InitTween(GameObject go)
    {
        // 为了不改变祖先的大小和缩放，直接使用实例来创建克隆  
        GameObject temp = (GameObject)Instantiate(go);
        // The clone loses its collider so it cannot take taps while it flies.
        Destroy(temp.GetComponent<BoxCollider>());
        temp.transform.parent = tweenpanel.transform;
        // 设为初始物体的位置  
        temp.transform.position = go.transform.position;
        // 设为初始物体的局部缩放比例  
        temp.transform.localScale = new Vector3(1f, 1f, 1f);
        // Moves to tweenpanel and shrinks to zero, both over 0.7 s; the clone is destroyed after 1
        // s, once both have finished.
        iTween.MoveTo(temp, tweenpanel.transform.position, 0.7f);
        TweenScale mtween = temp.AddComponent<TweenScale>();
        mtween.from = new Vector3(1f, 1f, 1f);
        mtween.to = Vector3.zero;
        mtween.duration = 0.7f;
        Destroy(temp, 1f);
    }
}
