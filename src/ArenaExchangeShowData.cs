
/// <summary>
/// Builds display text for one arena exchange entry: the config description alone, or, when it
/// grants prestige score, a second line with the amount and the prestige attribute's name.
/// </summary>
public class ArenaExchangeShowData {
    public ArenaExchangePro mArenaExchangePro;

    public string GetDesc()
    {
        // Zero or negative amounts show the plain description.
        if (mArenaExchangePro.tIncPrestigeScore <= 0)
        {
            return mArenaExchangePro.tDesc;
        }

        string tBdDesc = mArenaExchangePro.tDesc;
        tBdDesc += "\n";

        string tBdAttrName = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserAttrProList[AttrType.ATTR_PRESTIGE_SCORE].tName;
        string formatStr = LabelDescManager.GetStr("ArenaManager_GetDesc_strFormat");
        tBdDesc += string.Format(formatStr, mArenaExchangePro.tIncPrestigeScore, tBdAttrName);

        return tBdDesc;
    }
}
