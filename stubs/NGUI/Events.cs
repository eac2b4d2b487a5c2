// Replacement for the NGUI UI library: event plumbing (UIEventListener, EventDelegate), the UI camera's
// last touch (set by the host when it delivers a press) and NGUITools.AddChild.
using System.Collections.Generic;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    // The object's listener, added if it has none.
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    public void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    public void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }
}

public class EventDelegate
{
    public delegate void Callback();

    public Callback callback;

    public EventDelegate(Callback callback)
    {
        this.callback = callback;
    }

    public void Execute()
    {
        if (callback != null) callback();
    }

    // Appends a delegate for the callback to the list and returns it.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    // Runs every delegate of the list in order (over a copy, so a callback may change the list).
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null) del.Execute();
        }
    }
}

// The UI camera. Its statics describe the last touch; the host sets them when it delivers a press.
public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        // Screen position of the touch.
        public Vector2 pos;
    }

    // World position of the last press.
    public static Vector3 lastWorldPosition;
    // The camera that saw the current touch (null until the host sets one).
    public static Camera currentCamera;
    public static MouseOrTouch currentTouch = new MouseOrTouch();
}

public static class NGUITools
{
    // A copy of the prefab placed under the parent at local position zero and scale one.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        Place(go, parent);
        return go;
    }

    // A new empty object under the parent.
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Place(go, parent);
        return go;
    }

    static void Place(GameObject go, GameObject parent)
    {
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
}
