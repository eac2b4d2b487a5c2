/// <summary>
/// VIP level, held as the player attribute ATTR_VIP_LV.
/// </summary>
public class VipDataManager
{
    public int GetVipLv()
    {
        return Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
    }
}
