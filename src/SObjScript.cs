/*
 * Fills one row of the score ranking. When the row is tapped, it requests that player's troop and
 * gives the troop view the row's name and level.
 */
using UnityEngine;

public class SObjScript : MonoBehaviour {

    public UILabel numLab, lvLab, vipLab, nameLab, integralLab, postLab;
    public UISprite bkgd;

    SortScoreData mSortScoreData;
    // Use this for initialization
	void Start () {
	
	}

    public void Init(SortScoreData sortScoreData)
    {
        mSortScoreData = sortScoreData;
        // Rows alternate by rank parity: rank 4 gets danrenguankatiao with the prefab's alpha,
        // while rank 3 gets quedingzhandou at alpha 0.729.
        if (mSortScoreData.mSortId % 2 == 0)
        {
            bkgd.spriteName = "danrenguankatiao";
        }
        else
        {
            bkgd.spriteName = "quedingzhandou";
            bkgd.alpha = 0.729f;
        }
        if (mSortScoreData.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
        {
            bkgd.color = new Color(10/255f, 187/255f, 195/255f, 1);
        }
        else
        {
            // Other players' rows turn white but keep the alpha chosen above; the own row is
            // tinted and made fully opaque.
            bkgd.color = new Color(1, 1, 1, bkgd.alpha);
        }
        // A config value of 0 hides the VIP label, and any other value shows it.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum .INT_RANKING_VIP_IS_NEED_SHOW) == 0)
        {
            vipLab.gameObject.SetActive(false);
        }
        else
        {
            vipLab.gameObject.SetActive(true);
        }
        numLab.text = mSortScoreData.mSortId.ToString();
        lvLab.text = mSortScoreData.mLv.ToString();
        vipLab.text = "V" + mSortScoreData.tVipLv.ToString();
        nameLab.text = mSortScoreData.mNickName;
        integralLab.text = mSortScoreData.mScore.ToString();
        postLab.text = mSortScoreData.mBanneretPro.tName;
    }
    /// <summary>
    /// NGUI calls this on a click of the row's collider. The request goes out before the troop view
    /// is filled from this row.
    /// </summary>
    void OnClick()
    {
        Singleton<SendPacket>.Instance.LEAGUE_USER_TROOP(mSortScoreData.mUserId);
        RankManager.instance.TroopScript.Init(mSortScoreData, mSortScoreData.mUserId);
    }
}
