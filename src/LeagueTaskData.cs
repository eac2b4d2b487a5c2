
/// <summary>
/// 军团任务: one guild task with its progress
/// </summary>
public class LeagueTaskData
{
    public int tId;
    public string tName;
    public string tDesc;
    public int tNowNum;     //当前进度
    public int tNeedNum;    //完成所需
}
