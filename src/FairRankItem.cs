using UnityEngine;
using LitJson;

/// <summary>
/// Fills one ranking row through three Init overloads: today's tournament ranking, the previous
/// period's hall, and a hero-score ranking. Each overload writes the rank, level, name and score
/// labels and shows userSpr when the row belongs to the local player. Only the hero-score overload
/// keeps its data, and that is what makes the row's click open that player's troop view.
/// </summary>
public class FairRankItem : MonoBehaviour {

    /// <summary>
    /// 排名
    /// </summary>
    public UILabel rankLab;
    /// <summary>
    /// 等级
    /// </summary>
    public UILabel lvLab;
    /// <summary>
    /// 姓名
    /// </summary>
    public UILabel nameLab;
    /// <summary>
    /// 总战力
    /// </summary>
    public UILabel scoreLab;

    public UISprite cupSpr;

    public UISprite userSpr;

    public UITexture bkgd;

    /// <summary>
    /// Non-null only after Init(SortHeroScore); ShowTroop checks it before acting.
    /// </summary>
    SortHeroScore mHeroScore;


    void Start()
    {
        UIEventListener.Get(gameObject).onClick += ShowTroop;
        
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(FairArenaTodaySort mSort)
    {
        // Ranks 1 to 3 swap the number label for a cup sprite. Any other rank leaves cupSpr and
        // rankLab in whatever state the prefab or an earlier Init set.
        switch(mSort.tRankId)
        {
            case 1:
                cupSpr.gameObject.SetActive(true);
                cupSpr.spriteName = "ui_no1_icon";
                rankLab.gameObject.SetActive(false);
                break;
            case 2:
                cupSpr.gameObject.SetActive(true);
                rankLab.gameObject.SetActive(false);
                cupSpr.spriteName = "ui_no2_icon";
                break;
            case 3:
                cupSpr.gameObject.SetActive(true);
                cupSpr.spriteName = "ui_no3_icon";
                rankLab.gameObject.SetActive(false);
                break;
        }

        // userSpr marks the local player's own row by comparing user ids.
        if(mSort.tUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
        {
            userSpr.gameObject.SetActive(true);
        }
        else
        {
            userSpr.gameObject.SetActive(false);
        }

        // The number text is written even for ranks 1 to 3, where its label has been hidden.
        rankLab.text = mSort.tRankId.ToString();
        lvLab.text = mSort.tLv.ToString();
        nameLab.text = mSort.tNickName;
        scoreLab.text = mSort.tScore.ToString();

    }
    /// <summary>
    /// 上期排名
    /// </summary>
    /// <param name="mSort"></param>
    public void Init(FairArenaHall mSort)
    {
        // Previous-period rows get no cup or background handling; only the own-row marker and the
        // labels are set.
        if (mSort.tUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
        {
            userSpr.gameObject.SetActive(true);
        }
        else
        {
            userSpr.gameObject.SetActive(false);
        }

        rankLab.text = mSort.tRankId.ToString();
        lvLab.text = mSort.tLv.ToString();
        nameLab.text = mSort.tNickName;
        scoreLab.text = mSort.tScore.ToString();
    }

    /// <summary>
    ///召唤师战力排行榜
    /// </summary>
    /// <param name="mHeroScore"></param>
    public void Init(SortHeroScore mHeroScore)
    {
        this.mHeroScore = mHeroScore;
        // Same cup handling as today's ranking, plus a coloured background texture for the top
        // three, loaded from Resources.
        switch (mHeroScore.mSortId)
        {
            case 1:
                cupSpr.gameObject.SetActive(true);
                cupSpr.spriteName = "ui_no1_icon";
                rankLab.gameObject.SetActive(false);
                bkgd.mainTexture = Resources.Load("prefab/ui_mingci_bg_r") as Texture;
                break;
            case 2:
                cupSpr.gameObject.SetActive(true);
                rankLab.gameObject.SetActive(false);
                cupSpr.spriteName = "ui_no2_icon";
                bkgd.mainTexture = Resources.Load("prefab/ui_mingci_bg_b") as Texture;
                break;
            case 3:
                cupSpr.gameObject.SetActive(true);
                cupSpr.spriteName = "ui_no3_icon";
                rankLab.gameObject.SetActive(false);
                bkgd.mainTexture = Resources.Load("prefab/ui_mingci_bg_s") as Texture;
                break;
        }

        if(mHeroScore.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
        {
            userSpr.gameObject.SetActive(true);
        }
        else
        {
            userSpr.gameObject.SetActive(false);
        }
        rankLab.text = mHeroScore.mSortId.ToString();
        lvLab.text = mHeroScore.mLv.ToString();
        nameLab.text = mHeroScore.mNickName;
        // The score here is tHeroScore rather than a tournament score.
        scoreLab.text = mHeroScore.tHeroScore.ToString();

    }

    /// <summary>
    /// 显示编队
    /// </summary>
    void ShowTroop(GameObject go)
    {
        // Rows set up by the other overloads leave mHeroScore null, so clicking them does nothing.
        if (mHeroScore != null)
        {
            // Requests the player's troop from the server and, in the same step, initialises
            // RankManager's troop view with this row's data.
            Singleton<SendPacket>.Instance.LEAGUE_USER_TROOP(mHeroScore.mUserId);
            RankManager.instance.TroopScript.Init(mHeroScore, mHeroScore.mUserId);
        }
    }

}
