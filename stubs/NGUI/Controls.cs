// Replacement for the NGUI UI library: controls (buttons, toggles, progress bars, inputs, scroll views,
// grids). They keep their state and react to OnClick as the host sends it; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIButtonColor : UIWidgetContainer
{
    public Color hover = new Color(1f, 1f, 1f, 1f);
    public Color pressed = new Color(1f, 1f, 1f, 1f);

    Color mDefaultColor = new Color(1f, 1f, 1f, 1f);

    public Color defaultColor
    {
        get { return mDefaultColor; }
        set { mDefaultColor = value; }
    }
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    bool mIsEnabled = true;
    string mNormalSprite;

    // Also turns the object's collider on or off, if it has one, so a disabled button takes no clicks.
    public bool isEnabled
    {
        get { return mIsEnabled; }
        set
        {
            mIsEnabled = value;
            Collider c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
        }
    }

    // The sprite the button shows: also put on the object's own UISprite, if it has one.
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }

    public void OnClick()
    {
        if (enabled && isEnabled) EventDelegate.Execute(onClick);
    }
}

public class UIToggle : UIWidgetContainer
{
    // Toggles with the same non-zero group are radio buttons: turning one on turns the others off.
    public int group;

    static readonly List<UIToggle> active = new List<UIToggle>();

    bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            if (value && group != 0)
            {
                foreach (UIToggle other in active.ToArray())
                {
                    if (other != this && other.group == group) other.mValue = false;
                }
            }
        }
    }

    void OnEnable()
    {
        if (!active.Contains(this)) active.Add(this);
    }

    void OnDisable()
    {
        active.Remove(this);
    }

    // A click flips the value; a grouped toggle that is on stays on. A disabled toggle ignores clicks.
    public void OnClick()
    {
        if (!enabled) return;
        if (group != 0 && mValue) return;
        value = !mValue;
    }
}

public class UIProgressBar : UIWidgetContainer
{
    float mValue;

    public float value
    {
        get { return mValue; }
        set { mValue = value; }
    }
}

public class UIInput : MonoBehaviour
{
    string mValue = "";

    public string value
    {
        get { return mValue; }
        set { mValue = value; }
    }
}

public class UIScrollView : MonoBehaviour
{
    // Scrolls the content back to its start. Nothing is drawn or scrolled here, so there is nothing to do.
    public void ResetPosition()
    {
    }
}

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    // Cells per line before wrapping to the next line; 0 = one line.
    public int maxPerLine = 0;

    // Set to have the children lined up on the grid's next Update.
    public bool repositionNow;

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    // Lines up the active children in child order: Horizontal fills lines along +x and wraps downwards
    // (-y); Vertical fills lines downwards (-y) and wraps along +x.
    public void Reposition()
    {
        int index = 0;
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            int along = maxPerLine > 0 ? index % maxPerLine : index;
            int line = maxPerLine > 0 ? index / maxPerLine : 0;
            float z = child.localPosition.z;
            if (arrangement == Arrangement.Horizontal)
                child.localPosition = new Vector3(along * cellWidth, -line * cellHeight, z);
            else
                child.localPosition = new Vector3(line * cellWidth, -along * cellHeight, z);
            index++;
        }
    }
}
