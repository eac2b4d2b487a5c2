/*
 * Shows another player's troop in a popup opened from a ranking row. On the row click, one of the
 * Init overloads fills in the name and level and stores the level. When the troop reply arrives,
 * SetHead sets the portrait and total battle power from the troop data manager. It then rebuilds
 * the hero rows, each given that stored level.
 */
using UnityEngine;
using System.Collections.Generic;
public class RankShowTroopScript : MonoBehaviour {

    public UISprite UserHead;
    public UILabel UserName, UserLv, battleEffect;
    public UIGrid gird;
    public GameObject prefab;
    public GameObject CloseObj;
    /// <summary>
    /// Stored by every public Init and passed to each hero row built later, so the rows use the
    /// level from the last Init call.
    /// </summary>
    private int userLv;
    // Use this for initialization
	void Start () {
        UIEventListener.Get(CloseObj).onClick = Close;
	}

    public void Init(SortScoreData sortData, int id)
    {
        UserName.text = LabelDescManager.GetStr("guildManager_Application_nicheng")+":" + sortData.mNickName;
        UserLv.text = LabelDescManager.GetStr("guildManager_Application_dengji")+":" + sortData.mLv.ToString();
        userLv = sortData.mLv;
    }
    public void Init(SortGateData sortData, int id)
    {
        UserName.text = LabelDescManager.GetStr("guildManager_Application_nicheng")+":" + sortData.mNickName;
        UserLv.text = LabelDescManager.GetStr("guildManager_Application_dengji")+":" + sortData.mLv.ToString();
        userLv = sortData.mLv;
    }
    public void Init(SortBattleEffect sortData, int id)
    {
        UserName.text = LabelDescManager.GetStr("guildManager_Application_nicheng")+":" + sortData.mNickName;
        UserLv.text = LabelDescManager.GetStr("guildManager_Application_dengji")+":" + sortData.mLv.ToString();
        userLv = sortData.mLv;
    }
    public void SetHead()
    {
        TroopBattleManager troopData = Singleton<UserDataManager>.Instance.troopDataManager;
        KitBagAtlasManager.Instance.SetSprite(UserHead, troopData.mEnemyImg.GetImg());
        battleEffect.text = LabelDescManager.GetStr("guildManager_Application_zhandouli")+":" + troopData.GetSumBattleEffect(false).ToString();
        Init();
    }
    void Init()
    {
        // Old hero rows are destroyed first, so opening a second player's troop does not stack
        // rows from the first.
        foreach (Transform item in gird.transform)
        {
            Destroy(item.gameObject);
        }
        Dictionary<int, TroopSeatData> mTroopDic = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
        // Adds one hero head per seat entry in the enemy troop dictionary.
        foreach (KeyValuePair<int, TroopSeatData> t in mTroopDic)
        {
            GameObject go = NGUITools.AddChild(gird.gameObject, prefab);
            GuildHeroHead ghh = go.GetComponent<GuildHeroHead>();
            ghh.Init(t.Value,userLv);
        }
        gird.repositionNow = true;
    }
    void Close(GameObject go)
    {
        gameObject.SetActive(false);
    }
    
}
