using UnityEngine;

/// <summary>
/// Opens pop-ups as copies of the prefabs under Resources/PopView and closes them.
/// </summary>
public static class PopViewManager
{
    /// <summary>
    /// Lobby_FairArenaRankPanel opens PopView/Lobby/FairArenaRankPanel.
    /// </summary>
    public static GameObject CreatePopPanel(PopViewEnum view)
    {
        return CreatePopPanel(GetPath(view));
    }

    /// <summary>
    /// path is under PopView, e.g. "Lobby/MallPanel". Returns null when there is no such prefab.
    /// </summary>
    public static GameObject CreatePopPanel(string path)
    {
        GameObject prefab = Resources.Load("PopView/" + path, typeof(GameObject)) as GameObject;
        if (prefab == null)
        {
            Debuger.LogError("PopViewManager prefab not found, path = PopView/" + path);
            return null;
        }
        return Object.Instantiate(prefab) as GameObject;
    }

    public static GameObject CreateChildPopPanel(PopViewEnum view, Transform parent)
    {
        GameObject panel = CreatePopPanel(view);
        if (panel != null)
        {
            panel.transform.parent = parent;
        }
        return panel;
    }

    public static void ClosePopPanel(GameObject panel)
    {
        if (panel != null)
        {
            Object.Destroy(panel);
        }
    }

    private static string GetPath(PopViewEnum view)
    {
        string name = view.ToString();
        int index = name.IndexOf('_');
        if (index < 0)
        {
            return name;
        }
        return name.Substring(0, index) + "/" + name.Substring(index + 1);
    }
}
