using System.Collections.Generic;

/// <summary>
/// The guild's tasks.
/// </summary>
public class LeagueTaskDataManager
{
    public List<LeagueTaskData> mLeagueTaskDataList = new List<LeagueTaskData>();
}
