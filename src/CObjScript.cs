/*
 * Draws one row of the recharge-sum ranking. Init keeps the SortPaySum, picks the background by
 * rank parity, tints the player's own row, shows the VIP label according to the table flag and
 * fills the labels. NGUI sends OnClick to the row, which requests that user's troop and opens the
 * shared troop popup with the row's data.
 */
using UnityEngine;

public class CObjScript : MonoBehaviour {

    public UILabel numLab, lvLab, vipLab, nameLab, payLab;
    public UISprite bkgd;

    SortPaySum mSortPaySum;

    /// <summary>
    /// Recharge-sum row, drawn like the other ranking rows.
    /// </summary>
    public void Init(SortPaySum sortPaySum)
    {
        mSortPaySum = sortPaySum;
        // Even ranks get one sprite; odd ranks get the other one at alpha 0.729, so ranks 1, 2, 3
        // alternate.
        if (mSortPaySum.mSortId % 2 == 0)
        {
            bkgd.spriteName = "danrenguankatiao";
        }
        else
        {
            bkgd.spriteName = "quedingzhandou";
            bkgd.alpha = 0.729f;
        }
        // The player's own row gets an opaque cyan tint. Other rows get white while keeping the
        // alpha chosen above.
        if (mSortPaySum.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
        {
            bkgd.color = new Color(10 / 255f, 187 / 255f, 195 / 255f, 1);
        }
        else
        {
            bkgd.color = new Color(1, 1, 1, bkgd.alpha);
        }
        vipLab.gameObject.SetActive(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RANKING_VIP_IS_NEED_SHOW) != 0);
        numLab.text = mSortPaySum.mSortId.ToString();
        lvLab.text = mSortPaySum.mLv.ToString();
        vipLab.text = "V" + mSortPaySum.tVipLv.ToString();
        nameLab.text = mSortPaySum.mNickName;
        payLab.text = mSortPaySum.tPaySumNum.ToString();
    }

    void OnClick()
    {
        Singleton<SendPacket>.Instance.LEAGUE_USER_TROOP(mSortPaySum.mUserId);
        RankManager.instance.TroopScript.Init(mSortPaySum, mSortPaySum.mUserId);
    }
}
