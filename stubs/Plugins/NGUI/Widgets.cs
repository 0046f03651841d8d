// Stands in for NGUI 3.x: the drawn parts UIRect, UIWidget, UIBasicSprite, UILabel, UISprite, UITexture, UIPanel, UIAtlas;
// they keep what the scripts set (text, sprite, colour, clip) and draw nothing.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
}

public class UIWidget : UIRect
{
    public enum Pivot
    {
        Left = 0,
        Right = 1
    }

    Color mColor = Color.white;
    Pivot mPivot = Pivot.Left;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    // Obsolete in NGUI 3.x, where there is no relative scale any more: always one.
    public Vector2 relativeSize
    {
        get { return Vector2.one; }
    }
}

public abstract class UIBasicSprite : UIWidget
{
}

public class UILabel : UIWidget
{
    string mText = "";
    int mFontSize = 16;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = value; }
    }
}

public class UISprite : UIBasicSprite
{
    UIAtlas mAtlas;
    string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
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
    // The clip area: centre x, y and size z, w.
    Vector4 mClipRange;

    public Vector4 clipRange
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }
}

public class UIAtlas : MonoBehaviour
{
}
