/*
 * Plain data and message holders for floors, buildings, their cooldowns and resource gains; none
 * of these classes contain any logic.
 */
using UnityEngine;

public class FloorData
{
    public int tFloorProId;//楼层proID
    public int tBuildProId;//建造消失ID
    public int tLv;//建筑等级
    public int tGainCd;//资源产出CD
    public int tNum;
}
public class FloorCd
{
    public int tCdId;//cdId
    public int tFloorProId;//楼层proId
    public int tCdTime;//cd时间
}
public class FloorFinishUpLvMsg
{
    public int floorProId;//楼层Id   楼层proId
    public int cdId;//cdId
}
public class FloorUpLvMsg
{
    public int cdId;//cd Id
}
public class FloorBuildCreatMsg
{
    public int tFloorProId;//楼层
}
public class FloorBuildDeleteMsg
{
    public int tFloorProId;
}
public class FloorMainCityGainMsg
{
    public int mIncSliver;//增加的银币，当前不增加
    public int mIncForage;
}

public class FieldGain
{
    public int tFloorProId;//楼层proId
    /// <summary>
    /// Pairs a floor with the amount of resource gained from it.
    /// </summary>
    public int mGainNum;//收获的资源数
}
public class FloorBuildGoldSpeedMsg
{
    public int mCdId;
}
public class FloorBuildGainMsg
{
    /// <summary>
    /// Holds the floor's data together with the amount gained in that collection.
    /// </summary>
    public FloorData mFloorData;
    public int gainNum;
}
public class FloorOpenMsg
{
    public FloorData mFloorData;
}
