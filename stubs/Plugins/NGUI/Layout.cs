// Stands in for NGUI 3.x: the layout parts UIGrid, UITable, UIScrollView, SpringPanel.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public bool animateSmoothly = false;

    // The layout is set in a scene or prefab; these are NGUI's defaults: cells of 200 x 200, one row (no limit per line).
    float cellWidth = 200f;
    float cellHeight = 200f;
    int maxPerLine = 0;

    bool mReposition = false;

    // Asks for a Reposition at the next frame.
    public bool repositionNow
    {
        set
        {
            if (value)
            {
                mReposition = true;
                enabled = true;
            }
        }
    }

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (mReposition)
            Reposition();
    }

    // Places the active children in child order, left to right, a new row below after maxPerLine of them.
    // (animateSmoothly moves them there over a few frames in NGUI; here they are placed at once.)
    public void Reposition()
    {
        mReposition = false;
        int x = 0;
        int y = 0;
        foreach (Transform t in NGUITools.ActiveChildren(transform))
        {
            t.localPosition = new Vector3(cellWidth * x, cellHeight * -y, t.localPosition.z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

public class UITable : UIWidgetContainer
{
    // Widgets have no measured size here, so each row takes this height.
    float rowHeight = 40f;

    bool mReposition = false;

    // Asks for a Reposition at the next frame.
    public bool repositionNow
    {
        set
        {
            if (value)
            {
                mReposition = true;
                enabled = true;
            }
        }
    }

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (mReposition)
            Reposition();
    }

    // Places the active children in child order one under another.
    public void Reposition()
    {
        mReposition = false;
        int row = 0;
        foreach (Transform t in NGUITools.ActiveChildren(transform))
        {
            t.localPosition = new Vector3(0f, rowHeight * -row, t.localPosition.z);
            ++row;
        }
    }
}

public class UIScrollView : MonoBehaviour
{
}

// Moves its object towards target a little more each frame (as a spring does), then switches itself off.
public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;

    float strength = 10f;

    void Update()
    {
        Vector3 pos = transform.localPosition;
        float factor = 1f - (float)Math.Exp(-strength * Time.deltaTime);
        pos = pos + (target - pos) * factor;
        if (Vector3.Distance(pos, target) < 0.01f)
        {
            pos = target;
            enabled = false;
        }
        transform.localPosition = pos;
    }
}
