using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Label table: Resources/LabelDesc.txt, one "key TAB text" a line, read once on first use.
/// A key that is not in the table comes back as itself.
/// </summary>
public static class LabelDescManager
{
    private static Dictionary<string, string> mLabelDescDic;

    public static string GetStr(string key)
    {
        if (mLabelDescDic == null)
        {
            Load();
        }

        string text;
        if (key != null && mLabelDescDic.TryGetValue(key, out text))
        {
            return text;
        }
        return key;
    }

    private static void Load()
    {
        mLabelDescDic = new Dictionary<string, string>();
        TextAsset textAsset = Resources.Load("LabelDesc") as TextAsset;
        if (textAsset == null)
        {
            Debuger.LogError("LabelDescManager LabelDesc not found");
            return;
        }

        foreach (string raw in textAsset.text.Split('\n'))
        {
            // Only the line end is cut: a text may end with a space that the caller relies on.
            string line = raw.TrimEnd('\r');
            int tab = line.IndexOf('\t');
            if (tab <= 0)
            {
                continue;
            }
            mLabelDescDic[line.Substring(0, tab)] = line.Substring(tab + 1);
        }
    }
}
