
/// <summary>
/// 精英活动关卡: one elite entry of the advance activity
/// </summary>
public class ActivityAdvanceEliteShowData
{
    public int tId;
    public string tName;
    public string tImgName;     //关卡图片 sprite
    public int tRemainNum;      //剩余挑战次数
}
