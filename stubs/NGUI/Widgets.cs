// Replacement for the NGUI UI library: widgets (labels, sprites, textures, panels, atlases). They keep
// their state (text, sprite name, atlas, colour/alpha, fill, texture, clip region); nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    // Callers use it to push changes at once; with nothing drawn there is nothing to push.
    public void Update()
    {
    }
}

public class UIWidget : UIRect
{
    Color mColor = new Color(1f, 1f, 1f, 1f);

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    // The colour's alpha.
    public float alpha
    {
        get { return mColor.a; }
        set
        {
            Color c = mColor;
            c.a = value;
            mColor = c;
        }
    }
}

public class UILabel : UIWidget
{
    string mText = "";

    // As NGUI: null is kept as the empty text.
    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}

public abstract class UIBasicSprite : UIWidget
{
    float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value; }
    }
}

public class UISprite : UIBasicSprite
{
    UIAtlas mAtlas;
    string mSpriteName = "";

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    // No sprite reads back as "" (setting null clears it), as callers compare with string.Empty.
    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }
}

public class UITexture : UIBasicSprite
{
    Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}

public class UIPanel : UIRect
{
    Vector4 mClipRegion;

    public Vector4 baseClipRegion
    {
        get { return mClipRegion; }
        set { mClipRegion = value; }
    }
}

// A sprite atlas: only a reference that sprites hold.
public class UIAtlas : MonoBehaviour
{
}
