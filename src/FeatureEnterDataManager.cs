/*
 * Keeps one entry flag for each feature, keyed by the feature enum and read from the server. The
 * Init method clears the dictionary and then merges, while ChangeFeatureEnterData updates or adds
 * entries and keeps every other entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 玩法功能界面数据表
/// </summary>
public class FeatureEnterDataManager
{
	/// <summary>
	/// 玩法功能界面数据字典
	/// </summary>
	public Dictionary<FeatureEnterProIdEnum, FeatureEnterData> mFeatureEnterDataDic = new Dictionary<FeatureEnterProIdEnum, FeatureEnterData>();

	/// <summary>
	/// 初始化玩法功能界面数据
	/// </summary>
	/// <param name="br"></param>
	public void InitFeatureEnterData(BinaryReader br)
    {
		mFeatureEnterDataDic.Clear();
		ChangeFeatureEnterData(br);
    }
	
	/// <summary>
	/// 转换玩法功能界面数据
	/// </summary>
	/// <param name="br"></param>
	public void ChangeFeatureEnterData(BinaryReader br)
    {
		int dataLength = br.ReadInt32();
        for (int i = 0; i < dataLength; i++)
        {
			FeatureEnterData featureEnterData = null;
			FeatureEnterProIdEnum tid =(FeatureEnterProIdEnum) br.ReadInt32();
			// An existing entry is updated in place, so any code holding that object sees the new
			// tIsEnter value.
			if (mFeatureEnterDataDic.ContainsKey(tid))
            {
				featureEnterData = mFeatureEnterDataDic[tid];
			}
			else
            {
				featureEnterData = new FeatureEnterData();
				mFeatureEnterDataDic[tid] = featureEnterData;
				featureEnterData.tId= tid;
			}
			featureEnterData.tIsEnter = br.ReadInt32();
			
        }
    }
}
