using System;
using UnityEngine;

/// <summary>
/// Scene-wide services: text tips, the confirm box, the loading mask, resource checks, scene loads,
/// and what the fight scene needs to know. Awake connects the client to the server.
/// </summary>
public class GlobalModule : MonoBehaviour
{
    public static GlobalModule Instance;

    public PlatDataManager mPlatDataManager = new PlatDataManager();
    public LanguageControlManager mLanguageControlManager = new LanguageControlManager();

    /// <summary>
    /// Devil fight multiplier: 1 single entry, 2 double entry.
    /// </summary>
    public int devilMuti = 1;
    public FightingWith playerFightingWith;
    public string fightingTargetUserNickName = string.Empty;
    public int fightingTargetUserId;

    /* Filled by the scene */
    public UILabel tipLabel;
    public GameObject tipObj;
    public GameObject confirmObj;
    public UILabel confirmLabel;
    public GameObject confirmOkBtn;
    public GameObject loadingObj;

    /// <summary>
    /// Runs when the open confirm box is accepted; cleared once run.
    /// </summary>
    private Action mOnEnsure;

    void Awake()
    {
        Instance = this;
        GameServer.Connect(Singleton<PacketManager>.Instance.Receive);
        if (confirmOkBtn != null)
        {
            UIEventListener.Get(confirmOkBtn).onClick = OnConfirmOk;
        }
    }

    public void ShowTextTips(string text)
    {
        tipLabel.text = text;
        tipObj.SetActive(true);
    }

    public void ShowTips(string text, Action onEnsure)
    {
        confirmLabel.text = text;
        mOnEnsure = onEnsure;
        confirmObj.SetActive(true);
    }

    void OnConfirmOk(GameObject go)
    {
        confirmObj.SetActive(false);
        Action onEnsure = mOnEnsure;
        mOnEnsure = null;
        if (onEnsure != null)
        {
            onEnsure();
        }
    }

    public void ShowLoading()
    {
        loadingObj.SetActive(true);
    }

    public void CloseLoading()
    {
        loadingObj.SetActive(false);
    }

    /// <summary>
    /// True when the player has at least gold gold; otherwise shows a tip and returns false.
    /// </summary>
    public bool IsGoldEnough(int gold)
    {
        return IsRequestEnough(AttrType.ATTR_GOLD, gold, null);
    }

    /// <summary>
    /// True when the player has at least needNum of attrType; the caller then sends by itself.
    /// When short it shows a tip and returns false; onEnough is the send to run once the
    /// shortfall is bought, and this client has no top-up step, so it is not run here.
    /// </summary>
    public bool IsRequestEnough(AttrType attrType, int needNum, Action onEnough)
    {
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(attrType) >= needNum)
        {
            return true;
        }

        ShowTextTips(LabelDescManager.GetStr(attrType == AttrType.ATTR_GOLD ? "GlobalModule_GoldNotEnough" : "GlobalModule_RequestNotEnough"));
        return false;
    }

    public void LoadLevel(string sceneName)
    {
        Application.LoadLevel(sceneName);
    }
}
