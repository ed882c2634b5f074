// Stand-in for NGUI's widgets: labels, sprites, panel, grid and scroll view
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
}

public class UIGrid : MonoBehaviour
{
}

public class UIScrollView : MonoBehaviour
{
    public Action onDragStarted;
    public Action onStoppedMoving;

    UIPanel mPanel;
    bool dragging;

    // the panel on this object, as NGUI requires one
    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>();
            return mPanel;
        }
    }

    // host: the user drags by delta along x
    public void Drag(float delta)
    {
        if (!dragging)
        {
            dragging = true;
            if (onDragStarted != null) onDragStarted();
        }
        Move(delta);
    }

    void Move(float delta)
    {
        Vector3 p = transform.localPosition;
        p.x += delta;
        transform.localPosition = p;
        Vector2 c = panel.clipOffset;
        c.x -= delta;
        panel.clipOffset = c;
    }

    // host: the user presses (true) or releases (false); let go, it comes to rest on the item
    // of its content nearest to its centre
    public void Press(bool pressed)
    {
        dragging = false;
        if (pressed) return;
        float nearest = float.MaxValue;
        foreach (Transform content in transform.children)
            foreach (Transform item in content.children)
            {
                float d = content.localPosition.x + item.localPosition.x - panel.clipOffset.x;
                if (Math.Abs(d) < Math.Abs(nearest)) nearest = d;
            }
        if (nearest != float.MaxValue) Move(-nearest);
        if (onStoppedMoving != null) onStoppedMoving();
    }
}
