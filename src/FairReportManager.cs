/*
 * Shows tournament battle reports as text in two tabs. The all tab merges the shared and personal
 * report lists, sorts them by id and keeps at most a configured count. The personal tab lists only
 * the player's own reports, in stored order. Each report becomes one line, either built by filling
 * its format string with green-tinted values or taken as is from its first value. Start builds the
 * all tab, and a tab click rebuilds only when that tab's label is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class FairReportManager : MonoBehaviour {

    /// <summary>
    /// 返回按钮
    /// </summary>
    public GameObject closeBtn;
    /// <summary>
    /// 遮罩
    /// </summary>
    public GameObject mask;
    /// <summary>
    /// 全部
    /// </summary>
    public GameObject allToggle;
    /// <summary>
    /// 个人
    /// </summary>
    public GameObject preToggle;
    /// <summary>
    /// 全部战报Lab
    /// </summary>
    public UILabel allReportlab;
    /// <summary>
    /// 个人战报
    /// </summary>
    public UILabel PerReportLab;
    /// <summary>
    /// 全部战报数据
    /// </summary>
    List<FairArenaBattleReport> mAllReport = new List<FairArenaBattleReport>();

    /// <summary>
    /// Scratch list of formatted lines shared by both tabs; each build clears it first.
    /// </summary>
    List<string> report = new List<string>();
    void Start()
    {
        UIEventListener.Get(closeBtn).onClick += ClosePop;
        UIEventListener.Get(mask).onClick += ClosePop;
        UIEventListener.Get(allToggle).onClick += AllReportShow;
        UIEventListener.Get(preToggle).onClick += PreReportShow;
        // The labels are blanked so that the empty-text checks in the tab handlers trigger a
        // build.
        allReportlab.text = null;
        PerReportLab.text = null;
        InitAllReport();
    }
    /// <summary>
    /// 显示全部战报
    /// </summary>
    /// <param name="go"></param>
    void AllReportShow(GameObject go)
    {
        if(allReportlab.text == string.Empty)
        {
            InitAllReport();
        }
    }
    /// <summary>
    /// 显示个人战报
    /// </summary>
    /// <param name="go"></param>
    void PreReportShow(GameObject go)
    {
        if(PerReportLab.text == string.Empty)
        {
            InitPreReport();
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 对个人跟全部战报进行排序
    /// </summary>
    int SortAllReport(FairArenaBattleReport p1, FairArenaBattleReport p2)
    {
        // Sorts ascending by tId. Equal ids compare as equal, and List.Sort does not keep their
        // original order.
        if (p1.tId < p2.tId)
        {
            return -1;
        }
        else if (p1.tId > p2.tId)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    void InitAllReport()
    {
        report.Clear();
        // Copied into a new list so that adding to and sorting it leaves the data manager's list
        // untouched.
        List<FairArenaBattleReport> totalFairArenaBattleReportList = new List<FairArenaBattleReport>(Singleton<UserDataManager>.Instance.mFairArenaDataManager.mTotalFairArenaBattleReportList);
        List<FairArenaBattleReport> personFairArenaBattleReportList = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mPersonFairArenaBattleReportList;
        totalFairArenaBattleReportList.AddRange(personFairArenaBattleReportList);
        mAllReport = totalFairArenaBattleReportList;
        // mAllReport points to this same list object, so it also sees the sort and the trimming.
        totalFairArenaBattleReportList.Sort(SortAllReport);

        // Configured maximum number of lines for the all tab.
        int num = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue(IntBaseProEnum.IntBaseProEnumAllBattleReportShowNum);
        
        // Trims from the end after the ascending sort, keeping the num lowest ids. For example, 25
        // reports with num 20 remove indices 24 down to 20. A num of 0 or less removes every
        // entry.
        for(int j = totalFairArenaBattleReportList.Count - 1;j >= num;j--)
        {
            totalFairArenaBattleReportList.RemoveAt(j);
        }
        string str = string.Empty;
        foreach(FairArenaBattleReport temp in totalFairArenaBattleReportList)
        {
            if(!temp.mNoticeFormatPro.tIsUseServer)
            {
                // Replaces placeholders {0} to {n-1}. For example, the format {0} beat {1} with
                // values A and B gives [00FF00]A[-] beat [00FF00]B[-], where the NGUI colour tags
                // tint each value green. tValue needs at least tFillNum entries.
                int n = temp.mNoticeFormatPro.tFillNum;
                string strTemp = temp.mNoticeFormatPro.tStrForMat;
                for (int j = 0; j < n; j++)
                {
                    strTemp = strTemp.Replace("{" + j + "}", "[00FF00]" + temp.tValue[j] + "[-]");
                }
                report.Add(strTemp);
            }
            else
            {
                // Server-formatted reports carry the finished text in tValue[0].
                report.Add(temp.tValue[0]);
            }
        }
        for (int i = 0; i < report.Count;i++ )
        {
            // Every line, including the last, ends with a newline.
            str = str + report[i] + "\n";
        }
        allReportlab.text = str;
    }

    void InitPreReport()
    {
        report.Clear();
        // Unlike the all tab, this list is neither sorted nor trimmed.
        List<FairArenaBattleReport> personFairArenaBattleReportList = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mPersonFairArenaBattleReportList;
        
        string str =string.Empty;
        foreach(FairArenaBattleReport temp in personFairArenaBattleReportList)
        {
            if(!temp.mNoticeFormatPro.tIsUseServer)
            {
                int n = temp.mNoticeFormatPro.tFillNum;
                string strTemp = temp.mNoticeFormatPro.tStrForMat;
                for (int j = 0; j < n; j++)
                {
                    strTemp = strTemp.Replace("{" + j + "}", "[00FF00]" + temp.tValue[j] + "[-]");
                }
                report.Add(strTemp);
            }
            else
            {
                report.Add(temp.tValue[0]);
            }
        }
        for (int i = 0; i < report.Count; i++)
        {
            str = str + report[i] + "\n";
        }
        PerReportLab.text = str;
    }

    void ClosePop(GameObject go)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }
}
