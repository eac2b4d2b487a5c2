using UnityEngine;
using LitJson;

/// <summary>
/// One tournament skill icon in the line-up. Init stores the skill plus its hero and skill seat ids
/// and shows the icon and count. A click passes those stored values to the line-up panel's skill
/// instruction view, so Init has to run before the icon is clicked.
/// </summary>
public class FairArenaSkill : MonoBehaviour
{

    /// <summary>
    /// 技能Icon
    /// </summary>
    public UISprite skillSpr;
    /// <summary>
    /// 锦标赛技能配置
    /// </summary>
    private FairArenaSkillOffer mFairSkill;
    /// <summary>
    /// 武将站位id
    /// </summary>
    private int heroSeatId;
    /// <summary>
    /// 技能站位id
    /// </summary>
    private int skillSeatId;
    /// <summary>
    /// 技能个数
    /// </summary>
    public UILabel skillNum;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(gameObject).onClick += Click;
    }
    void Click(GameObject go)
    {
        GameObject obj = FairArenaLineUpPanel.Instance.skillInstruction;
        obj.SetActive(true);
        obj.GetComponent<SkillInstruction>().Init(mFairSkill, heroSeatId, skillSeatId);
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void Init(FairArenaSkillOffer mFairSkill, int heroSeatId, int skillSeatId)
    {
        this.mFairSkill = mFairSkill;
        this.heroSeatId = heroSeatId;
        this.skillSeatId = skillSeatId;
        skillSpr.spriteName = mFairSkill.mSkillPro.tImg;
        skillNum.text = mFairSkill.mNum.ToString();
        // A count of 0 disables the collider, so clicks are ignored, and dims the icon to half
        // alpha. Any other count restores both, which matters because the same icon can be
        // re-initialised.
        if(mFairSkill.mNum == 0)
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
            gameObject.GetComponent<UISprite>().alpha = 0.5f;
        }
        else
        {
            gameObject.GetComponent<BoxCollider>().enabled = true;
            gameObject.GetComponent<UISprite>().alpha = 1f;
        }
        
    }
}
