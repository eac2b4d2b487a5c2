/*
 * Fills one row of the spending ranking with rank, level, VIP, name and amount spent. On tap, it
 * requests that player's troop.
 */
using UnityEngine;

public class XObjScript : MonoBehaviour {

    public UILabel numLab, lvLab, vipLab, nameLab,costLab;
    public UISprite bkgd;

    SortGoldUse mSortGoldUse;
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(SortGoldUse  mSortGoldUse)
    {
        this.mSortGoldUse = mSortGoldUse;
        // Even ranks use danrenguankatiao. Odd ranks use quedingzhandou and drop alpha to 0.729,
        // which the non-own color below keeps.
        if (mSortGoldUse.mSortId % 2 == 0)
        {
            bkgd.spriteName = "danrenguankatiao";
        }
        else
        {
            bkgd.spriteName = "quedingzhandou";
            bkgd.alpha = 0.729f;
        }
        // The player's own row is tinted (10, 187, 195) and made fully opaque, whatever its
        // parity.
        if (mSortGoldUse.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
        {
            bkgd.color = new Color(10 / 255f, 187 / 255f, 195 / 255f, 1);
        }
        else
        {
            bkgd.color = new Color(1, 1, 1, bkgd.alpha);
        }
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RANKING_VIP_IS_NEED_SHOW) == 0)
        {
            vipLab.gameObject.SetActive(false);
        }
        else
        {
            vipLab.gameObject.SetActive(true);
        }
        numLab.text = mSortGoldUse.mSortId.ToString();
        lvLab.text = mSortGoldUse.mLv.ToString();
        vipLab.text = "V" + mSortGoldUse.tVipLv.ToString();
        nameLab.text = mSortGoldUse.mNickName;
        costLab.text = mSortGoldUse.tGoldUseNum.ToString();
    }
    void OnClick()
    {
        // Sends the troop request, then passes this spending entry to the troop view so it shows
        // the name and level before the reply arrives.
        Singleton<SendPacket>.Instance.LEAGUE_USER_TROOP(mSortGoldUse.mUserId);
        RankManager.instance.TroopScript.Init(mSortGoldUse, mSortGoldUse.mUserId);
    }

}
