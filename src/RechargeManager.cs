using UnityEngine;

/// <summary>
/// Recharge panel. The month-card row opens the month-card purchase view through it.
/// </summary>
public class RechargeManager : MonoBehaviour
{
    /// <summary>
    /// 月卡购买界面
    /// </summary>
    public GameObject monthCardView;

    public void ShowAddByMonth()
    {
        monthCardView.SetActive(true);
    }
}
