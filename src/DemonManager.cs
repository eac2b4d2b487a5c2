/*
 * Shows a boss's portrait, level, reward text and remaining HP, a countdown until it can be
 * attacked again, and a once-a-second energy check. Two start buttons store a multiplier of 1 or 2
 * and then open the same fight confirmation popup. ShowCountDown reads mActivityDevilShowData as
 * soon as Start runs it, so Init has to have been called by then. Both coroutines tick by starting
 * a fresh copy of themselves after each one-second wait instead of looping.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 深渊Boss模块
/// </summary>
public class DemonManager : MonoBehaviour
{
    public UISprite backGround;
    public UITexture heroTextrue;
    public UILabel titleLab;
    public UILabel HPLab;
    public UILabel LVLab;
    public UILabel CaptionLab;
    public UILabel timeLab;
    public UILabel oneStartLabel;
    public UILabel doubleStartLabel;
    public GameObject startGame;
    public GameObject startGameDoubleGame;
    public UIProgressBar proGress;

    /// <summary>
    /// Set by Init; read by the countdown and by both start handlers, which pass it on to the
    /// confirmation popup.
    /// </summary>
    public ActivityDevilShowData mActivityDevilShowData;
    void Start()
    {
        StartCoroutine(ShowCountDown());
        StartCoroutine(RefreshEnergyNum());
        UIEventListener.Get(startGame).onClick = GameStart;
        UIEventListener.Get(startGameDoubleGame).onClick = GameStartDouble;
        PlotManager.Instance.energyInfo.SetActive(true);
    }

    public void Init(ActivityDevilShowData activityDevilShowData,string nameLab)
    {
        PlotManager.Instance.energyInfo.SetActive(true);
        mActivityDevilShowData = activityDevilShowData;
        heroTextrue.mainTexture = Resources.Load("HeroTex/" + activityDevilShowData.mActivityDevilPro.mHeroPro.tImgName) as Texture;
        HPLab.text = LabelDescManager.GetStr("DemonManager_Init_HPLab") + activityDevilShowData.GetRemainHp().ToString() + "/" + activityDevilShowData.GetSumHp().ToString();
        LVLab.text = "LV:" + activityDevilShowData.mActivityDevilPro.tLv.ToString();
        CaptionLab.text = activityDevilShowData.mActivityDevilPro.tRewardStr;
        // Multiplying by 1f forces float division, so 300 of 1200 HP gives 0.25 instead of integer
        // 0.
        proGress.value = activityDevilShowData.GetRemainHp() * 1f / activityDevilShowData.GetSumHp();

        // Clears the shared title so only this panel's own titleLab shows the boss name.
        PlotManager.Instance.titleLabel.text = string.Empty;
        titleLab.text = nameLab;
        int costMuscle = activityDevilShowData.mActivityDevilPro.mElitePro.tCostMuscle;
        oneStartLabel.text = string.Format(LabelDescManager.GetStr("Resources_PopView_Lobby@DemonPanel_GrayBagd_EnterBtn_Label"),costMuscle);
        // The double button's label shows twice the single cost, so a cost of 10 is shown as 20.
        doubleStartLabel.text = string.Format(LabelDescManager.GetStr("Resources_PopView_Lobby@DemonPanel_GrayBagd_DoubleEnterBtn_Label"), costMuscle*2);
    }

    IEnumerator ShowCountDown()
    {
        // Seconds left until the attack cooldown ends, measured against the synced clock.
        int timeCount = TimeManager.GetFitureSyn(mActivityDevilShowData.mActivityDevilData.tAtkCd);

        if (timeCount > 0)
        {
            timeLab.text = TimeManager.GetTimeString(timeCount, "mm:ss");
            // After one second a new coroutine is started to redraw the label, until the remaining
            // time reaches zero.
            yield return new WaitForSeconds(1);
            StartCoroutine(ShowCountDown());
        }
        else
        {
            // At zero the chain stops and the label is left showing a fixed zero time.
            timeLab.text = "00:00:00";
        }
    }

    IEnumerator RefreshEnergyNum()
    {
        //体力打满，停止计数
        int energyNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ENERGY);
        // Energy, its cap and the recovery time are read before the one-second wait, so the check
        // below uses values from a second earlier.
        int maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_ENERGY_MAX);
        int nextTime = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.tEnergyCd);
        yield return new WaitForSeconds(1);
        // Once recovery time has passed, a recovery request is sent only if energy is below the
        // cap, and the chain stops either way; otherwise the check repeats next second.
        if (nextTime <= 0)
        {
            if (energyNum < maxNum)
            {
                Singleton<SendPacket>.Instance.USER_ENERGY_RECOVER();
            }
        }
        else
        {
            StartCoroutine(RefreshEnergyNum());
        }
    }

    void GameStart(GameObject sender)
    {
        // The multiplier is kept on GlobalModule for the fight flow; GameStartDouble differs only
        // by storing 2 here.
        GlobalModule.Instance.devilMuti = 1;
        EnsurePopManager mEnsurePopManager = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
        mEnsurePopManager.InitDemonFighting(mActivityDevilShowData);
    }

    void GameStartDouble(GameObject sender)
    {
        GlobalModule.Instance.devilMuti = 2;
        EnsurePopManager mEnsurePopManager = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
        mEnsurePopManager.InitDemonFighting(mActivityDevilShowData);
    }

    private void HideSelf()
    {
        gameObject.SetActive(false);
    }
}
