using UnityEngine;

public class JObjScript : MonoBehaviour {

    public UILabel numLab, lvLab, vipLab, nameLab, gateLab;
    public UISprite bkgd;

    SortGateData mSortGateData;

    /// <summary>
    /// Gate-progress row, drawn like the other ranking rows; the gate label is the chapter and
    /// gate text.
    /// </summary>
    public void Init(SortGateData sortGateData)
    {
        mSortGateData = sortGateData;
        if (mSortGateData.mSortId % 2 == 0)
        {
            bkgd.spriteName = "danrenguankatiao";
        }
        else
        {
            bkgd.spriteName = "quedingzhandou";
            bkgd.alpha = 0.729f;
        }
        if (mSortGateData.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
        {
            bkgd.color = new Color(10 / 255f, 187 / 255f, 195 / 255f, 1);
        }
        else
        {
            bkgd.color = new Color(1, 1, 1, bkgd.alpha);
        }
        vipLab.gameObject.SetActive(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RANKING_VIP_IS_NEED_SHOW) != 0);
        numLab.text = mSortGateData.mSortId.ToString();
        lvLab.text = mSortGateData.mLv.ToString();
        vipLab.text = "V" + mSortGateData.tVipLv.ToString();
        nameLab.text = mSortGateData.mNickName;
        gateLab.text = mSortGateData.GetGateChapterStr();
    }

    void OnClick()
    {
        // The popup is filled now and shown when the LEAGUE_USER_TROOP reply arrives.
        Singleton<SendPacket>.Instance.LEAGUE_USER_TROOP(mSortGateData.mUserId);
        RankManager.instance.TroopScript.Init(mSortGateData, mSortGateData.mUserId);
    }
}
