/*
 * Shows one hero card in the ChipSelectHero list. Init fills head, frame, level, name and star
 * sprite from a HeroData. A click hands the hero and its isUsed flag to ChipUpManager and closes
 * the list. A horizontal swipe over the card pages the list.
 */
using UnityEngine;

public class ChipheroPrefab : MonoBehaviour
{

    public UISprite heroHead;

    public UISprite heroBack;

    public GameObject IsUsed;

    /// <summary>
    /// Passed unchanged to SelectHero, where it picks the used-label text.
    /// </summary>
    public bool isUsed;

    public UILabel heroLv;

    public UILabel heroName;

    private HeroData data;

    public ChipSelectHero manager;

    /// <summary>
    /// 英雄星级
    /// </summary>
    public UISprite heroStar;

    //初始化相关
    public void Init(HeroData data)
    {
        this.data = data;

        // A missing hero is logged and leaves the card as it was.
        if (data == null)
        {
            Debuger.LogError("is empty");
            return;
        }

        KitBagAtlasManager.Instance.SetSprite(heroHead, data.heroPro.GetImg());

        heroBack.spriteName = data.heroPro.tColorTypeImg;

        heroLv.text = data.tLv.ToString();

        heroName.text = data.GetName();

        heroStar.spriteName =data.StarImg;
    }

    void OnClick()
    {
        ChipUpManager.instance.SelectHero(data, isUsed);

        manager.Close(null);
    }

    private Vector3 mLastPos;

    private Plane mPlane;

    private Transform mTrans;

    /// <summary>
    /// On press, a plane is set through the touch point, facing along the card's back axis. On
    /// release, the touch ray meets that plane and the x offset in world units decides the result:
    /// below -0.2 calls SelectAfter, above 0.2 calls SelectBefore, and anything in between does
    /// nothing.
    /// </summary>
    void OnPress(bool pressed)
    { 

        if (mTrans == null) mTrans = transform;
        //pressed为按下为真，弹起为假
        if (pressed)
        { 
            mLastPos = UICamera.lastWorldPosition;
            mPlane = new Plane(mTrans.rotation * Vector3.back, mLastPos);
        }
        else
        { 
            Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);

            float dist = 0f;
            	
            if (mPlane.Raycast(ray, out dist))
            {
                Vector3 currentPos = ray.GetPoint(dist);
                Vector3 offset = currentPos - mLastPos;
                mLastPos = currentPos;

                if (offset.x < -0.2f)
                {
                    manager.SelectAfter(null);
                }
                else if (offset.x > 0.2f)
                {
                    manager.SelectBefore(null);
                }
            }
        }
    }
}
