using System.Collections.Generic;

/// <summary>
/// One hero of the collection.
/// </summary>
public class IllustrationsData
{
    /* 0 = locked */
    public int tIsOpen;
    public int tHeroNameProId;
    public HeroNamePro mHeroNamePro;
}

/// <summary>
/// The hero collection keyed by hero-name id.
/// </summary>
public class IllustrationsDataManager
{
    public Dictionary<int, IllustrationsData> mIllustrationsDataDic = new Dictionary<int, IllustrationsData>();
}
