/*
 * Fills one row of the battle-power ranking. When the row is tapped, it opens that player's troop
 * through the panel's troop view.
 */
using UnityEngine;

public class ZOBJScript : MonoBehaviour {

    public UILabel numLab, lvLab, vipLab, nameLab, attLab;
    public UISprite bkgd;

    SortBattleEffect mSortBattleEffect;
    // Use this for initialization
	void Start () {
	
	}
    public void Init(SortBattleEffect sortBattleEffect)
    {
        mSortBattleEffect = sortBattleEffect;
        // The parity of the rank picks the sprite. For example, rank 7 gets quedingzhandou at
        // alpha 0.729, and rank 8 gets danrenguankatiao.
        if (mSortBattleEffect.mSortId % 2 == 0)
        {
            bkgd.spriteName = "danrenguankatiao";
        }
        else
        {
            bkgd.spriteName = "quedingzhandou";
            bkgd.alpha = 0.729f;
        }
        if (mSortBattleEffect.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
        {
            bkgd.color = new Color(10 / 255f, 187 / 255f, 195 / 255f, 1);
        }
        else
        {
            bkgd.color = new Color(1, 1, 1, bkgd.alpha);
        }
        // The VIP label follows a config switch: 0 hides it and any other value shows it. Its text
        // is still set below either way.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RANKING_VIP_IS_NEED_SHOW) == 0)
        {
            vipLab.gameObject.SetActive(false);
        }
        else
        {
            vipLab.gameObject.SetActive(true);
        }
        numLab.text = mSortBattleEffect.mSortId.ToString();
        lvLab.text = mSortBattleEffect.mLv.ToString();
        vipLab.text = "V" + mSortBattleEffect.tVipLv.ToString();
        nameLab.text = mSortBattleEffect.mNickName;
        attLab.text = mSortBattleEffect.mBattleEffect.ToString();
    }
    void OnClick()
    {
        // The reply to this request reaches RankManager, which activates the troop view and calls
        // SetHead. By then, the Init call here has stored the level.
        Singleton<SendPacket>.Instance.LEAGUE_USER_TROOP(mSortBattleEffect.mUserId);
        RankManager.instance.TroopScript.Init(mSortBattleEffect, mSortBattleEffect.mUserId);
    }

}
