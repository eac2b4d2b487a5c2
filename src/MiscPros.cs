using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 爵位表
/// </summary>
public class BanneretPro
{
    public int tId;
    public string tName;
}

/// <summary>
/// 关卡表
/// </summary>
public class GatePro
{
    public int tId;
    public string tName;
}

/// <summary>
/// 章节表: its gates in order
/// </summary>
public class GateChapterPro
{
    public Dictionary<int, GatePro> gateProPool = new Dictionary<int, GatePro>();
}

/// <summary>
/// 国战距离表: the cities a player in tCityId can reach
/// </summary>
public class CountryWarDistancePro
{
    public int tCityId;                         //1开始
    public int[] tCanMoveCityId = new int[0];   //可到达的城市

    /* 是否可从fromCityId移动到toCityId */
    public bool isCanMove(int fromCityId, int toCityId)
    {
        return fromCityId == tCityId && Array.IndexOf(tCanMoveCityId, toCityId) >= 0;
    }
}

/// <summary>
/// 联盟职位表: 1001 会长, 2001 副会长, 3001 干部, 4001 成员
/// </summary>
public class LeaguePositionPro
{
    public int tId;
    public string tName;
    public bool tPermissionOfKickOut;   //可踢人
    public bool tPermissionOfUpPos;     //可升降职
}
