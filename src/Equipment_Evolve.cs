using UnityEngine;

/// <summary>
/// Equipment evolve screen. A cost slot opens step 2 with that equipment's cost.
/// </summary>
public class Equipment_Evolve : MonoBehaviour
{
    /// <summary>
    /// 第一步
    /// </summary>
    public GameObject step1;
    /// <summary>
    /// 第二步
    /// </summary>
    public GameObject step2;
    public UISprite equipIcon;
    public UILabel equipName;
    public UILabel equipNum;

    /// <summary>
    /// Shows the equipment with owned/needed, the owned count red when short.
    /// </summary>
    public void ShowStep2(EquipTurnShowData data)
    {
        step1.SetActive(false);
        step2.SetActive(true);
        KitBagAtlasManager.Instance.SetSprite(equipIcon, data.offerPro.mCard.GetImg());
        equipName.text = data.offerPro.mCard.GetName();
        if (data.tOwnNum >= data.offerPro.tNum)
        {
            equipNum.text = data.tOwnNum + "/" + data.offerPro.tNum;
        }
        else
        {
            equipNum.text = "[FF0000]" + data.tOwnNum + "[-]/" + data.offerPro.tNum;
        }
    }
}
