/*
 * Fills a grid with one button per elite entry of an activity, reusing button objects kept in a
 * pool and creating more from the plotBtn2 template only when the pool runs short. Init walks the
 * entries in dictionary value order, hands each entry to its button's PlotBtn2Script, hides
 * leftover pooled buttons, sets the shared title label and asks the grid to lay out again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 精英活动模块
/// </summary>
public class AdvanceManager : MonoBehaviour
{
    public GameObject plotBtn2;
    public UISprite backGround;
    public UILabel TitleLab;
    public UIGrid grid;

    /// <summary>
    /// Grows but never shrinks; slot i of the pool shows the i-th entry of the latest Init call.
    /// </summary>
    public List<GameObject> mObjPool = new List<GameObject>();

    void Start()
    {

    }

    public void Init(ActivityAdvanceShowData advanceShowData)
    {
        int i = 0;
        foreach (ActivityAdvanceEliteShowData tmp in advanceShowData.mActivityAdvanceEliteShowData.Values)
        {
            GameObject tempGameObject = null;
            // For example, a pool of 3 with 5 entries reuses buttons 0–2 and creates buttons 3 and
            // 4.
            if (i >= mObjPool.Count)
            {
                tempGameObject = Instantiate(plotBtn2) as GameObject;
                tempGameObject.transform.parent = grid.transform;
                tempGameObject.transform.localPosition = Vector3.zero;
                tempGameObject.transform.localScale = plotBtn2.transform.localScale;
                mObjPool.Add(tempGameObject);
                // Only the first button ever created gets the "Gate" tag; reused buttons keep
                // whatever tag they already have.
                if (i == 0)
                {
                    tempGameObject.tag = "Gate";
                }
            }
            else
            {
                tempGameObject = mObjPool[i];
            }
            tempGameObject.GetComponent<PlotBtn2Script>().Init(tmp);
            tempGameObject.SetActive(true);
            i++;
        }

        // Buttons beyond this call's entry count stay pooled but hidden; 2 entries with a pool of
        // 5 hides buttons 2–4.
        for (int j = i; j < mObjPool.Count;j++ )
        {
            mObjPool[j].SetActive(false);
        }
        PlotManager.Instance.titleLabel.text = advanceShowData.mActivityPro.tName;
        grid.repositionNow = true;
    }

    private void HideSelf()
    {
        gameObject.SetActive(false);
    }
}
