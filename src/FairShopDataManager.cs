/*
 * Tracks how many times each shop entry was bought, using counts read from the server, and serves
 * shop table rows filtered by label and sorted for display. InitFairShopLog replaces the whole
 * log, FairShopLogChange merges a batch into it, and FairShopBuyGoods updates one entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class FairShopDataManager
{
	public GemPro mGemPro;
	public ItemPro mItemPro;
	public Dictionary<int, int> mBuyLogMap = new Dictionary<int, int>(); 

	public void InitFairShopLog(BinaryReader br)
    {
		mBuyLogMap.Clear();
		FairShopLogChange(br);
    }
	

	public void FairShopLogChange(BinaryReader br)
    {
		int dataLength = br.ReadInt32();
		for (int i = 0; i < dataLength; i++)
		{
			int id = br.ReadInt32();
			int buyCount = br.ReadInt32();
			Debug.LogError("FairShopBuyLog id = " + id + " buyCount = " + buyCount);
			// Each count overwrites the stored one, so when an id repeats within a batch the last
			// count wins.
			mBuyLogMap[id] = buyCount;
		}
	}
	public void FairShopBuyGoods(BinaryReader br)
    {
		int id = br.ReadInt32();
		int buyCount = br.ReadInt32();
		mBuyLogMap[id] = buyCount;
	}

    /// <summary>
    /// Sets only the field that matches the goods type, so the other field keeps whatever it held
    /// before; any other type changes nothing.
    /// </summary>
    public void ShowGoodsType(FairShopPro mFairShopPro)
    {
        switch (mFairShopPro.tGoodsType)
        {
            case TableType.TABLE_TYPE_NORMA_ITEM:
                mItemPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mItemProList[mFairShopPro.tGoodsId];
                break;
            case TableType.TABLE_TYPE_GEM:
                mGemPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList[mFairShopPro.tGoodsId];
                break;
            default:
                break;
        }
    }


    public List<FairShopPro> ShopType(int mType)
    {
        List<FairShopPro> mFairShopProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mFairShopProList;
        List<FairShopPro> mFairShopPro = new List<FairShopPro>();
        // Only labels 1 and 2 select rows; any other mType returns an empty list.
        switch (mType)
        {
            case 1:
                //碎片
                foreach (FairShopPro mFair in mFairShopProList)
                {
                    if (mFair.tLabel==1)
                    {
                        mFairShopPro.Add(mFair);
                    }
                }
                break;
               
            case 2:
                //道具
                foreach (FairShopPro mFair in mFairShopProList)
                {
                    if (mFair.tLabel == 2)
                    {
                        mFairShopPro.Add(mFair);
                    }
                }
                break;
                
        } 
        mFairShopPro.Sort(SortByNeedTable);
        return mFairShopPro;
    }

    //按排序序号从大到小
    private int SortByNeedTable(FairShopPro p1, FairShopPro p2)
    {
        // Sorts by tIndex from largest to smallest, so indexes 5, 9 and 2 are shown as 9, 5, 2.
        if (p1.tIndex > p2.tIndex)
        {
            return -1;
        }
        if (p1.tIndex < p2.tIndex)
        {
            return 1;
        }
        return 0;
    }

}
