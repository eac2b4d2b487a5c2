using UnityEngine;

/// <summary>
/// One guild task: name, description, progress and the done marker.
/// </summary>
public class DailyBtnScript : MonoBehaviour
{
    public UILabel nameLab;
    public UILabel descLab;
    public UILabel progressLab;
    public GameObject doneObj;

    public void Init(LeagueTaskData data)
    {
        nameLab.text = data.tName;
        descLab.text = data.tDesc;
        progressLab.text = data.tNowNum + "/" + data.tNeedNum;
        doneObj.SetActive(data.tNowNum >= data.tNeedNum);
    }
}
