using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Per panel, its scene and a small sample data set: every public static method of Scenes that takes nothing
/// and returns a GameObject builds one panel's scene (the method's name is the panel's name) after
/// Host.Reset, and returns the panel.
/// </summary>
public static partial class Scenes
{
    public static readonly Dictionary<string, MethodInfo> All = new Dictionary<string, MethodInfo>();

    static Scenes()
    {
        foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Public | BindingFlags.Static))
        {
            if (m.ReturnType == typeof(GameObject) && m.GetParameters().Length == 0) All[m.Name] = m;
        }
    }

    /// <summary>Builds the named panel's scene on a fresh engine and returns the panel.</summary>
    public static GameObject Open(string panel)
    {
        Host.Reset();
        return (GameObject)All[panel].Invoke(null, null);
    }

    /// <summary>The logged-in player (id 1001, "Me", level 30) with some gold and silver, and six hero rows.</summary>
    public static void SampleUser()
    {
        UserDataManager user = Singleton<UserDataManager>.Instance;
        user.mUserAttr.tUserId = 1001;
        user.mUserAttr.tNickName = "Me";
        user.mUserAttr.SetAttr(AttrType.ATTR_LV, 30);
        user.mUserAttr.SetAttr(AttrType.ATTR_GOLD, 1000);
        user.mUserAttr.SetAttr(AttrType.ATTR_SILVER, 50000);
        user.mUserAttr.SetAttr(AttrType.ATTR_VIP_LV, 3);
        string[] names = { "Guan", "Zhang", "Zhao", "Ma", "Huang", "Zhuge" };
        for (int i = 0; i < names.Length; i++)
        {
            int id = 101 + i;
            user.downLoadDataManager.heroProList[id] = new HeroPro
            {
                tId = id, tName = names[i], tImgName = "head" + id, tColorTypeImg = "frame" + (i % 4),
                tColorType = (HeroColorTypeEnum)(i % 4),
            };
        }
    }
}
