// Stands in for NGUI 3.x: the tweens TweenAlpha, TweenColor, TweenPosition, TweenRotation, TweenScale.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    // The alpha of the widget on the object.
    internal override void Sample(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            Color c = widget.color;
            c.a = Lerp(from, to, factor);
            widget.color = c;
        }
    }
}

public class TweenColor : UITweener
{
    // Set in a scene or prefab; the scripts only switch the tween on and off.
    Color from = Color.white;
    Color to = Color.white;

    internal override void Sample(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
            widget.color = new Color(Lerp(from.r, to.r, factor), Lerp(from.g, to.g, factor), Lerp(from.b, to.b, factor), Lerp(from.a, to.a, factor));
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace = false;

    internal override void Sample(float factor)
    {
        if (worldSpace)
            transform.position = Lerp(from, to, factor);
        else
            transform.localPosition = Lerp(from, to, factor);
    }
}

public class TweenRotation : UITweener
{
    // Euler angles in degrees, turned through each angle in between (a turn of 360 goes all the way round).
    public Vector3 from;
    public Vector3 to;

    internal override void Sample(float factor)
    {
        Vector3 angles = Lerp(from, to, factor);
        transform.localRotation = Quaternion.Euler(angles.x, angles.y, angles.z);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    internal override void Sample(float factor)
    {
        transform.localScale = Lerp(from, to, factor);
    }
}
