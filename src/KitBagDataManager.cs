using System.IO;
using System.Collections.Generic;

/// <summary>
/// An item stack in the bag.
/// </summary>
public class ItemData : ICard
{
    public ItemPro mItemPro;
    public int tNum;

    public int GetId()
    {
        return mItemPro.tId;
    }

    public int GetNum()
    {
        return tNum;
    }

    public string GetImg()
    {
        return mItemPro.GetImg();
    }

    public string GetName()
    {
        return mItemPro.GetName();
    }

    public TableType GetTableType()
    {
        return mItemPro.GetTableType();
    }
}

/// <summary>
/// An owned piece of equipment.
/// </summary>
public class EquipData
{
    public int tLv;
    public EquipPro mEquipPro;
}

/// <summary>
/// The bag: item stacks keyed by item id.
/// </summary>
public class KitBagDataManager
{
    public Dictionary<int, ItemData> mItemDataList = new Dictionary<int, ItemData>();

    /// <summary>
    /// A count, then (item id, count left) pairs. A stack at 0 leaves the bag; an id without a table row is
    /// logged and skipped.
    /// </summary>
    public void ChangeItemData(BinaryReader br)
    {
        Dictionary<int, ItemPro> itemProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mItemProList;
        int dataLength = br.ReadInt32();
        for (int i = 0; i < dataLength; i++)
        {
            int itemId = br.ReadInt32();
            int num = br.ReadInt32();
            if (num <= 0)
            {
                mItemDataList.Remove(itemId);
                continue;
            }
            if (!mItemDataList.ContainsKey(itemId))
            {
                if (!itemProList.ContainsKey(itemId))
                {
                    Debuger.LogError("ChangeItemData itemPro not found, itemId = " + itemId);
                    continue;
                }
                mItemDataList[itemId] = new ItemData() { mItemPro = itemProList[itemId] };
            }
            mItemDataList[itemId].tNum = num;
        }
    }
}
