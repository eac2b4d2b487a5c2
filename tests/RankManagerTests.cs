using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RankManagerTests
{
    static List<Transform> Rows(UIGrid grid)
    {
        List<Transform> rows = new List<Transform>();
        foreach (Transform t in grid.transform) rows.Add(t);
        return rows;
    }

    [Fact]
    public void OpeningBuildsTheBattlePowerListFromTheReply()
    {
        RankManager rank = Scenes.Open("RankManager").GetComponent<RankManager>();
        Host.Frame();
        Assert.Equal(new[] { Opcodes.SORT_INTO }, Host.Sent());
        Assert.True(GlobalModule.Instance.loadingObj.activeSelf);
        Host.Frames(10);
        Assert.False(GlobalModule.Instance.loadingObj.activeSelf);
        List<Transform> rows = Rows(rank.zGrid);
        Assert.Equal(6, rows.Count);
        ZOBJScript own = rows[1].GetComponent<ZOBJScript>();
        Assert.Equal("Me", own.nameLab.text);
        Assert.Equal(new Color(10 / 255f, 187 / 255f, 195 / 255f, 1), own.bkgd.color);
        Assert.Equal(new Color(1, 1, 1, 0.729f), rows[0].GetComponent<ZOBJScript>().bkgd.color);
        Assert.Equal("2", rank.nameLab.text);
    }
}
