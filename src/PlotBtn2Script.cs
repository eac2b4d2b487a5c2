using UnityEngine;

/// <summary>
/// Button of one elite entry in the advance activity.
/// </summary>
public class PlotBtn2Script : MonoBehaviour
{
    public UISprite img;
    public UILabel nameLab;
    public UILabel numLab;

    public void Init(ActivityAdvanceEliteShowData data)
    {
        KitBagAtlasManager.Instance.SetSprite(img, data.tImgName);
        nameLab.text = data.tName;
        numLab.text = data.tRemainNum.ToString();
    }
}
