using System.IO;
using System.Collections.Generic;

/// <summary>
/// The player's own id, name, recovery times and attributes (gold, level, ...). An attribute never set is 0.
/// </summary>
public class UserAttr
{
    public int tUserId;
    public string tNickName = string.Empty;
    /* epoch time of the next stamina point */
    public int tMuscleCd;
    /* epoch time of the next energy point */
    public int tEnergyCd;

    public Dictionary<AttrType, int> mAttrDic = new Dictionary<AttrType, int>();

    public int GetAttr(AttrType attrType)
    {
        int value;
        return mAttrDic.TryGetValue(attrType, out value) ? value : 0;
    }

    public void SetAttr(AttrType attrType, int value)
    {
        mAttrDic[attrType] = value;
    }

    /// <summary>
    /// A count, then (attribute type, new value) pairs.
    /// </summary>
    public void ChangeAttr(BinaryReader br)
    {
        int dataLength = br.ReadInt32();
        for (int i = 0; i < dataLength; i++)
        {
            AttrType attrType = (AttrType)br.ReadInt32();
            SetAttr(attrType, br.ReadInt32());
        }
    }
}
