/*
 * At Start, reads the league task list once and instantiates one DailyBtnScript button per task
 * under grid. Later changes to the list are not reflected.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildMission : MonoBehaviour
{

    public GameObject prefab;
    public UIGrid grid;

    List<LeagueTaskData> mLeagueTaskData = new List<LeagueTaskData>();
    void Start()
    {
        Init();
    }

    void Init()
    {
        mLeagueTaskData = Singleton<UserDataManager>.Instance.mLeagueTaskDataManager.mLeagueTaskDataList;
        foreach (LeagueTaskData dailyData in mLeagueTaskData)
        {
            GameObject mButton = (GameObject)Instantiate(prefab);
            DailyBtnScript mDaily = mButton.GetComponent<DailyBtnScript>();
            mDaily.Init(dailyData);
            // The button is parented after Instantiate, so its position is reset and its scale is
            // copied from the prefab.
            mButton.transform.parent = grid.transform;
            mButton.transform.localPosition = Vector3.zero;
            mButton.transform.localScale = prefab.transform.localScale;
            grid.repositionNow = true;
        }

    }
}
