using UnityEngine;

/// <summary>
/// Frame of the story/activity panels. The activity panels write its title and show its energy
/// widget.
/// </summary>
public class PlotManager : MonoBehaviour
{
    public static PlotManager Instance;

    /// <summary>
    /// 面板标题
    /// </summary>
    public UILabel titleLabel;
    /// <summary>
    /// 体力信息
    /// </summary>
    public GameObject energyInfo;

    void Awake()
    {
        Instance = this;
    }
}
