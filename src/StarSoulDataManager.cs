/*
 * Tracks the star-soul layer progress of the player and of an opponent, and works out the stat
 * bonus it grants. InitStarSoulLayerData reads a layer id and twelve compose flags into the chosen
 * side's data. InitAdditionData then totals the bonus: every earlier layer's full bonus, plus, for
 * the current layer, the bonus of each composed soul and of each line whose souls are all
 * composed. The result replaces mAdditionData or mEnemyAdditionData.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class StarSoulLayerData
{
    /// <summary>
    /// The layer id is stored through EncInt and reached only via the property below.
    /// </summary>
    EncInt tStarSoulLayerproIdEnc = new EncInt();

    public int tStarSoulLayerProId
    {
        get { return tStarSoulLayerproIdEnc.value; }
        set { tStarSoulLayerproIdEnc.value = value; }
    }

    /// <summary>
    /// One flag per soul of the layer; 1 means composed.
    /// </summary>
    public int[] mSoulIsCompose = new int[12];
}

public class StarSoulDataManager
{
    public StarSoulLayerData mStarSoulData = new StarSoulLayerData();
    public AdditionData mAdditionData = new AdditionData();

    public StarSoulLayerData mEnemyStarSoulLayerData = new StarSoulLayerData();
    public AdditionData mEnemyAdditionData = new AdditionData();

    public void InitStarSoulLayerData(BinaryReader br, bool isSelf = true)
    {
        AdditionData additionData = null;
        StarSoulLayerData starSoulLayerData = null;

        if (isSelf)
        {
            additionData = mAdditionData;
            starSoulLayerData = mStarSoulData;
        }
        else
        {
            additionData = mEnemyAdditionData;
            starSoulLayerData = mEnemyStarSoulLayerData;
        }

        starSoulLayerData.tStarSoulLayerProId = br.ReadInt32();
        for (int i = 0; i < 12; i++)
        {
            starSoulLayerData.mSoulIsCompose[i] = br.ReadInt32();
        }

        // The side's total is assigned to the field inside InitAdditionData, since the method
        // reassigns its parameter and that would not reach this caller.
        InitAdditionData(additionData, starSoulLayerData, isSelf);

    }

    private void InitAdditionData(AdditionData additionData, StarSoulLayerData starSoulLayerData, bool isSelf = true)
    {
        additionData = new AdditionData();

        Dictionary<int, StarSoulLayerPro>.KeyCollection keyCollection = Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulLayerProDic.Keys;
        // Keys below the current layer id add their whole layer bonus; the first key at or above
        // it adds the current layer's partial bonus and ends the walk. With keys 1, 2, 3 and
        // current id 3, layers 1 and 2 count fully, and layer 3 counts only its composed souls and
        // open lines.
        foreach (int key in keyCollection)
        {
            if (key < starSoulLayerData.tStarSoulLayerProId)
            {
                additionData += Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulLayerProDic[key].additionData;
            }
            else
            {
                additionData += CurrentLayerAdditionData(isSelf);
                break;
            }
        }
        if (isSelf)
        {
            mAdditionData = additionData;
        }
        else
        {
            mEnemyAdditionData = additionData;
        }
    }
    public AdditionData GetStarSoulAdditionDataInLayer(int layer)
    {
        return Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulLayerProDic[layer].additionData;
    }
    public AdditionData CurrentLayerAdditionData(bool isSelf = true)
    {
        StarSoulLayerData starSoulLayerData = null;
        if (isSelf)
        {
            starSoulLayerData = mStarSoulData;
        }
        else
        {
            starSoulLayerData = mEnemyStarSoulLayerData;
        }
        List<int> starSoulIdList = new List<int>();
        AdditionData additionData = new AdditionData();

        if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulLayerProDic.ContainsKey(starSoulLayerData.tStarSoulLayerProId))
        {
            Debug.LogError("CurrentLayerAdditionData layerProId err, proId = " + starSoulLayerData.tStarSoulLayerProId);
        }

        StarSoulLayerPro starSoulLayerPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulLayerProDic[starSoulLayerData.tStarSoulLayerProId];

        for (int i = 0; i < 12; i++)
        {
            if (starSoulLayerData.mSoulIsCompose[i] == 1)
            {
                // Soul ids in the list are one-based, while starSoulProList is indexed from zero.
                starSoulIdList.Add(i + 1);
                additionData += starSoulLayerPro.starSoulProList[i].additionData;
            }
        }

        foreach (StarSoulLinePro starSoulLinePro in starSoulLayerPro.starSoulLineProList)
        {
            if (LineOpen(starSoulLinePro, starSoulIdList))
            {
                additionData += starSoulLinePro.additionData;
            }
        }
        return additionData;
    }

    bool LineOpen(StarSoulLinePro starSoulLinePro, List<int> starSoulIdList)
    {
        // A line opens only if every soul id it costs is composed; a line with no cost ids counts
        // as open.
        for (int i = 0; i < starSoulLinePro.tCostSoulId.Length; i++)
        {
            if (!starSoulIdList.Exists(o => { return o == starSoulLinePro.tCostSoulId[i]; }))
            {
                return false;
            }
        }
        return true;
    }
}
