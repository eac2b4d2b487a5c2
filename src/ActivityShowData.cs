using System.Collections.Generic;

namespace MyActivity
{
    /// <summary>
    /// An activity as shown: open from tOpenTime to tCloseTime (epoch seconds). Subclasses add their own checks.
    /// </summary>
    public class ActivityShowData
    {
        public int tOpenTime;
        public int tCloseTime;

        public virtual Errcode IsCanEnter()
        {
            int now = TimeManager.GetEpochSyn();
            if (now < tOpenTime || now > tCloseTime)
            {
                return Errcode.ERR_ACTIVITY_NOT_OPEN;
            }
            return Errcode.ERR_OK;
        }
    }
}

/// <summary>
/// The elite (advance) activity: its row and its elite entries.
/// </summary>
public class ActivityAdvanceShowData : MyActivity.ActivityShowData
{
    public ActivityPro mActivityPro;
    public Dictionary<int, ActivityAdvanceEliteShowData> mActivityAdvanceEliteShowData = new Dictionary<int, ActivityAdvanceEliteShowData>();
}
