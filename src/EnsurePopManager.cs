using UnityEngine;

/// <summary>
/// Fight confirmation pop-up. For the abyss boss, OK enters the fight when the activity allows it,
/// otherwise tells why.
/// </summary>
public class EnsurePopManager : MonoBehaviour
{
    public UITexture heroTex;
    public UILabel nameLab;
    public UILabel lvLab;
    public UILabel hpLab;
    public GameObject okBtn;
    public GameObject cancelBtn;

    private ActivityDevilShowData mActivityDevilShowData;

    void Start()
    {
        UIEventListener.Get(okBtn).onClick = Ensure;
        UIEventListener.Get(cancelBtn).onClick = Close;
    }

    public void InitDemonFighting(ActivityDevilShowData data)
    {
        mActivityDevilShowData = data;
        heroTex.mainTexture = Resources.Load("HeroTex/" + data.mActivityDevilPro.mHeroPro.tImgName) as Texture;
        nameLab.text = data.mActivityDevilPro.mHeroPro.tName;
        lvLab.text = "LV:" + data.GetLv().ToString();
        hpLab.text = data.GetRemainHp().ToString() + "/" + data.GetSumHp().ToString();
    }

    /// <summary>
    /// The fight multiplier (GlobalModule.devilMuti) is already set by DemonManager, so the fight
    /// scene is loaded straight away.
    /// </summary>
    void Ensure(GameObject go)
    {
        Errcode errcode = mActivityDevilShowData.IsCanEnter();
        if (errcode == Errcode.ERR_OK)
        {
            PopViewManager.ClosePopPanel(gameObject);
            GlobalModule.Instance.LoadLevel("Fighting");
        }
        else
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("Errcode_" + errcode.ToString()));
        }
    }

    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
