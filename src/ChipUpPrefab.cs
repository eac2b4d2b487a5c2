/*
 * Shows one shard card in the star-up grid: the item icon, the hero name and the queued/owned
 * counts. The card keeps its own queued count num in step with ChipUpManager's rewardDic. A tap on
 * the card queues shards through AddReward and UpdateProgress. A tap on the NotUse overlay takes
 * back one shard through RemoveReward.
 */
using UnityEngine;

public class ChipUpPrefab : MonoBehaviour
{
    public UISprite chipPic;

    public UISprite NotUse;

    public UILabel ChipName;

    private ItemData data;

    public UILabel Number;

    /// <summary>
    /// Reads the owned count from the bag by item id on every use, so the label always shows the
    /// current amount.
    /// </summary>
    private int ItemNum
    {
        get
        {
            return Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList[data.GetId()].GetNum();
        }
    }

    private int num = 0;

    // Use this for initialization
    void Start()
    {
        // The overlay starts almost transparent while nothing is queued.
        NotUse.alpha = 0.01f;

        UIEventListener.Get(NotUse.gameObject).onClick = Remove;
    }

    /// <summary>
    /// Removes one shard per tap, while a click on the card can add up to 10.
    /// </summary>
    private void Remove(GameObject go)
    {
        if (num == 0)
        {
            return;
        }

        num--;

        if (num == 0)
        {
            NotUse.alpha = 0.01f;
        }

        Number.text = num + "/" + ItemNum;
        ChipUpManager.instance.RemoveReward(data);
        ChipUpManager.instance.UpdateProgress();
    }

    public void Init(ItemData data)
    {
        this.data = data;

        KitBagAtlasManager.Instance.SetSprite(chipPic, data.GetImg());

        //碎片名改为英雄名
        ChipName.text = data.mItemPro.mHeroPro.GetName();

        Number.text = "0/" + ItemNum;
    }

    /// <summary>
    /// Adds up to 10 per click, capped by shards left and by stepNeedExp - stepExp. E.g. 25 owned
    /// with 20 queued adds 5. At full star stepNeedExp - stepExp is 0, so only the tip appears.
    /// </summary>
    void OnClick()
    {
        // Stops when no hero is chosen or every owned shard is already queued.
        if (ChipUpManager.instance.data == null || num >= ItemNum)
        {
            return;
        }

        int addNum = 10;

        // 剩余碎片数量
        if (num + 10 > ItemNum)
        {
            addNum = ItemNum - num;
        }

        // 升星所需碎片数量
        if (addNum > ChipUpManager.instance.stepNeedExp - ChipUpManager.instance.stepExp)
        {
            addNum = ChipUpManager.instance.stepNeedExp - ChipUpManager.instance.stepExp;
        }

        // 是否满级
        if (ChipUpManager.instance.isFull)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("ChipUpPrefab_OnClick_ShowTextTips"));
          
        }

        if (addNum != 0)
        {
            ChipUpManager.instance.AddReward(data, addNum);
            ChipUpManager.instance.UpdateProgress();

            //经验图片拖动动画
            ChipUpManager.instance.InitTween(this.gameObject);
        }
      
        num += addNum;

        if (num > 0)
        {
            NotUse.alpha = 1f;
        }
        else
        {
            NotUse.alpha = 0.01f;
        }
        Number.text = num + "/" + ItemNum;
        
    }
}
