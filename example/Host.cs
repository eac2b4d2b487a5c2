using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part of what Unity does: builds scene objects from their component types, holds the global
/// objects of the first scene, runs frames (server packets, then an engine frame), delivers clicks and presses
/// and dumps what is on the screen. Nothing is drawn.
/// </summary>
public static class Host
{
    /// <summary>Drops every object, packet and data set, then builds the global objects of the first scene.</summary>
    public static void Reset()
    {
        Engine.Reset();
        GameServer.Reset();
        TimeManager.tServerTimeOffset = 0;
        prefabs = null;
        Singleton<UserDataManager>.Instance = new UserDataManager();
        Singleton<SendPacket>.Instance = new SendPacket();
        Singleton<PacketManager>.Instance = new PacketManager();
        GlobalModule global = Build<GlobalModule>();
        global.tipLabel.transform.parent = global.tipObj.transform;
        global.confirmLabel.transform.parent = global.confirmObj.transform;
        global.confirmOkBtn.transform.parent = global.confirmObj.transform;
        global.tipObj.SetActive(false);
        global.confirmObj.SetActive(false);
        global.loadingObj.SetActive(false);
        Build(typeof(LobbyManager), "LobbyManager");
        Build(typeof(AudioManager), "AudioManager");
        Build(typeof(PlotManager), "PlotManager");
        Build(typeof(KitBagAtlasManager), "KitBagAtlasManager");
    }

    /// <summary>
    /// Builds a scene object with the component of that type: every public field that is null gets a child
    /// object of the field's type (an empty child for a GameObject), filled the same way one level down; arrays
    /// of components with a length are filled too. The object is activated last, as a loaded scene is.
    /// </summary>
    public static GameObject Build(Type type, string name = null, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name ?? type.Name);
        go.SetActive(false);
        if (parent != null) go.transform.parent = parent;
        Fill(go.AddComponent(type), 2);
        go.SetActive(active);
        return go;
    }

    public static T Build<T>(string name = null, Transform parent = null) where T : Component
    {
        return Build(typeof(T), name, parent).GetComponent<T>();
    }

    static GameObject prefabs;

    /// <summary>A prefab: built like a scene object and kept out of the scene (under an inactive holder, as an
    /// editor asset); its copies are live.</summary>
    public static GameObject Prefab(Type type, string name = null)
    {
        if (prefabs == null)
        {
            prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
        }
        GameObject go = Build(type, name, prefabs.transform, true);
        return go;
    }

    /// <summary>A pop-up prefab registered under its Resources path (e.g. "PopView/Lobby/FairArenaRankPanel").</summary>
    public static GameObject PopView(string path, Type type)
    {
        GameObject go = Prefab(type, path.Substring(path.LastIndexOf('/') + 1));
        Resources.Register(path, go);
        return go;
    }

    static void Fill(Component comp, int depth)
    {
        if (depth == 0) return;
        foreach (FieldInfo f in comp.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            object value = f.GetValue(comp);
            if (f.FieldType == typeof(GameObject) && value == null)
            {
                f.SetValue(comp, Child(comp, f.Name));
            }
            else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && value == null)
            {
                f.SetValue(comp, ChildWith(comp, f.Name, f.FieldType, depth));
            }
            else if (f.FieldType.IsArray && value is Array array)
            {
                Type element = f.FieldType.GetElementType();
                for (int i = 0; i < array.Length; i++)
                {
                    if (array.GetValue(i) != null) continue;
                    if (element == typeof(GameObject)) array.SetValue(Child(comp, f.Name + i), i);
                    else if (typeof(Component).IsAssignableFrom(element) && !element.IsAbstract)
                        array.SetValue(ChildWith(comp, f.Name + i, element, depth), i);
                }
            }
        }
    }

    static GameObject Child(Component owner, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = owner.transform;
        return go;
    }

    static Component ChildWith(Component owner, string name, Type type, int depth)
    {
        Component c = Child(owner, name).AddComponent(type);
        Fill(c, depth - 1);
        return c;
    }

    /// <summary>One frame: the server's packets reach the client, then the engine runs its frame. The game's clock
    /// (TimeManager) moves on with engine time, so `wait 5` moves the countdowns on by five seconds.</summary>
    public static void Frame(float seconds = 0.1f)
    {
        GameServer.Deliver();
        int before = (int)(Engine.time + 0.001f);
        Engine.Frame(seconds);
        TimeManager.tServerTimeOffset += (int)(Engine.time + 0.001f) - before;
    }

    public static void Frames(int count, float seconds = 0.1f)
    {
        for (int i = 0; i < count; i++) Frame(seconds);
    }

    /// <summary>Waits that many seconds of engine time, a frame every tenth of a second.</summary>
    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - 0.0001f; t += 0.1f) Frame(0.1f);
    }

    /// <summary>A click as NGUI's camera sends it: OnClick to an active object whose collider, if any, is enabled.</summary>
    public static bool Click(GameObject go)
    {
        Collider collider = go.GetComponent<Collider>();
        if (!go.activeInHierarchy || (collider != null && !collider.enabled)) return false;
        go.SendMessage("OnClick", null);
        return true;
    }

    public static bool Click(string path) { return Click(Find(path)); }

    /// <summary>A press (down) or release (up) at the object's position.</summary>
    public static bool Press(GameObject go, bool down)
    {
        if (!go.activeInHierarchy) return false;
        UICamera.lastWorldPosition = go.transform.position;
        go.SendMessage("OnPress", down);
        return true;
    }

    /// <summary>The active object at a path of names from a root, e.g. "RankManager/toggle1".</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        foreach (GameObject root in Roots())
        {
            if (!root.activeInHierarchy || root.name != names[0]) continue;
            Transform t = root.transform;
            for (int i = 1; i < names.Length && t != null; i++) t = ActiveChild(t, names[i]);
            if (t != null) return t.gameObject;
        }
        throw new ArgumentException("no active object at " + path);
    }

    /// <summary>The first active child of that name; "name#n" is the n-th of the active children that share it.</summary>
    static Transform ActiveChild(Transform parent, string name)
    {
        int mark = name.LastIndexOf('#'), place = 1;
        if (mark > 0 && int.TryParse(name.Substring(mark + 1), out int n)) { name = name.Substring(0, mark); place = n; }
        foreach (Transform child in parent)
        {
            if (child.gameObject.activeInHierarchy && child.name == name && --place == 0) return child;
        }
        return null;
    }

    static IEnumerable<GameObject> Roots()
    {
        foreach (GameObject go in Engine.Objects)
        {
            if (go.transform.parent == null) yield return go;
        }
    }

    /// <summary>Every active object's path with its enabled widgets' label text, sprite name, texture, toggle or bar value;
    /// the second and later active siblings of one name are marked with their place among them ("#2", "#3", ...).</summary>
    public static string Dump()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject root in Roots())
        {
            if (root.activeInHierarchy) Dump(root.transform, root.name, sb);
        }
        return sb.ToString();
    }

    static void Dump(Transform t, string path, StringBuilder sb)
    {
        sb.Append(path);
        foreach (Component c in t.gameObject.GetComponents())
        {
            if (c is Behaviour b && !b.enabled) continue;
            if (c is UILabel label) sb.Append("  \"").Append(label.text).Append('"');
            else if (c is UISprite sprite && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append("  [").Append(sprite.spriteName).Append(']');
            else if (c is UITexture tex && tex.mainTexture != null) sb.Append("  <").Append(tex.mainTexture.name).Append('>');
            else if (c is UIToggle toggle) sb.Append(toggle.value ? "  (on)" : "  (off)");
            else if (c is UIProgressBar bar) sb.Append("  bar ").Append(bar.value.ToString("0.##"));
            else if (c is UIInput input) sb.Append("  input \"").Append(input.value).Append('"');
        }
        sb.AppendLine();
        Dictionary<string, int> seen = new Dictionary<string, int>();
        foreach (Transform child in t)
        {
            if (!child.gameObject.activeInHierarchy) continue;
            int place = seen[child.name] = seen.TryGetValue(child.name, out int before) ? before + 1 : 1;
            Dump(child, path + "/" + child.name + (place > 1 ? "#" + place : ""), sb);
        }
    }

    /// <summary>A server packet in the wire format: opcode then body.</summary>
    public static byte[] Packet(Opcodes opcode, params object[] body)
    {
        object[] data = new object[body.Length + 1];
        data[0] = (short)opcode;
        Array.Copy(body, 0, data, 1, body.Length);
        return SendPacket.ToBytes(data);
    }

    /// <summary>Queues the server's answer to a request.</summary>
    public static void Answer(Opcodes opcode, params object[] body)
    {
        GameServer.Answer((short)opcode, Packet(opcode, body));
    }

    /// <summary>Sends a packet unasked.</summary>
    public static void Push(Opcodes opcode, params object[] body)
    {
        GameServer.Push(Packet(opcode, body));
    }

    /// <summary>A request as text: its opcode name and the raw body bytes.</summary>
    public static string Describe(byte[] packet)
    {
        Opcodes opcode = (Opcodes)BitConverter.ToInt16(packet, 0);
        return opcode + (packet.Length > 2 ? " " + BitConverter.ToString(packet, 2) : "");
    }

    /// <summary>The opcodes of every request sent so far.</summary>
    public static List<Opcodes> Sent()
    {
        List<Opcodes> list = new List<Opcodes>();
        foreach (byte[] p in GameServer.Requests) list.Add((Opcodes)BitConverter.ToInt16(p, 0));
        return list;
    }
}
