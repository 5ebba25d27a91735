// Stand-in for NGUI's UIScrollView and SpringPanel. A scroll view moves the content under its
// panel: the panel's object moves and its clip offset moves the other way, so the clip region
// stays where it is and shows another part of the content. It is dragged by the current touch,
// scrolled by the wheel, keeps moving on its momentum after release, and is put at any point
// between the content's start and end (SetDragAmount). A spring panel moves a panel the same way
// to a target position, smoothly.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    /// <summary>One step of the wheel scrolls this part of the view's size.</summary>
    const float scrollWheelFactor = 0.25f;
    public OnDragNotification onDragFinished;
    /// <summary>The movement of the last frame, in the panel's units; it dies out after release.</summary>
    public Vector3 currentMomentum = Vector3.zero;

    bool mPressed;
    bool mDragging;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    bool canMoveHorizontally { get { return movement != Movement.Vertical; } }

    bool canMoveVertically { get { return movement != Movement.Horizontal; } }

    /// <summary>The box around the content's widgets, in the panel's space.</summary>
    public Bounds bounds
    {
        get
        {
            Transform t = transform;
            bool any = false;
            Bounds b = new Bounds();
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
            {
                foreach (Vector3 corner in w.worldCorners)
                {
                    Vector3 p = t.InverseTransformPoint(corner);
                    if (any) b.Encapsulate(p);
                    else { b = new Bounds(p, Vector3.zero); any = true; }
                }
            }
            return b;
        }
    }

    /// <summary>Moves the content by the amount, keeping the clip region in place.</summary>
    void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        p.clipOffset = p.clipOffset - new Vector2(relative.x, relative.y);
    }

    /// <summary>
    /// Shows the content at x (0 its left end, 1 its right end) and y (0 its top, 1 its bottom)
    /// of the way along, on the axes the view moves on. Content that fits the view stays at its
    /// start; a panel that does not clip has no view to move the content in.
    /// </summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel p = panel;
        if (!p.hasClipping) return;
        Vector4 clip = p.finalClipRegion;
        Bounds b = bounds;
        Vector3 move = Vector3.zero;
        if (canMoveHorizontally)
        {
            float overflow = Mathf.Max(0f, b.size.x - clip.z);
            float center = b.min.x + clip.z * 0.5f + Mathf.Clamp01(x) * overflow;
            move.x = clip.x - center;
        }
        if (canMoveVertically)
        {
            float overflow = Mathf.Max(0f, b.size.y - clip.w);
            float center = b.max.y - clip.w * 0.5f - Mathf.Clamp01(y) * overflow;
            move.y = clip.y - center;
        }
        MoveRelative(move);
    }

    /// <summary>Puts the content back at its start and stops it.</summary>
    public void ResetPosition()
    {
        currentMomentum = Vector3.zero;
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
        SetDragAmount(0f, 0f, false);
    }

    /// <summary>A touch went down (true) or up (false) on the content.</summary>
    public void Press(bool pressed)
    {
        if (pressed)
        {
            mPressed = true;
            mDragging = false;
            currentMomentum = Vector3.zero;
            SpringPanel sp = GetComponent<SpringPanel>();
            if (sp != null) sp.enabled = false;
            return;
        }
        bool wasDragging = mDragging;
        mPressed = false;
        mDragging = false;
        if (wasDragging && onDragFinished != null) onDragFinished();
    }

    /// <summary>The current touch moved: the content follows it on the axes the view moves on.</summary>
    public void Drag()
    {
        UICamera.MouseOrTouch touch = UICamera.currentTouch;
        if (touch == null || !enabled) return;
        mDragging = true;
        float scale = UIRoot.GetPixelSizeAdjustment(gameObject);
        Vector3 offset = new Vector3(canMoveHorizontally ? touch.delta.x * scale : 0f, canMoveVertically ? touch.delta.y * scale : 0f, 0f);
        MoveRelative(offset);
        currentMomentum = offset;
    }

    /// <summary>The wheel turned by delta steps.</summary>
    public void Scroll(float delta)
    {
        if (!enabled || delta == 0f) return;
        Vector4 clip = panel.finalClipRegion;
        if (canMoveVertically) MoveRelative(new Vector3(0f, -delta * scrollWheelFactor * clip.w, 0f));
        else MoveRelative(new Vector3(delta * scrollWheelFactor * clip.z, 0f, 0f));
    }

    void LateUpdate()
    {
        if (mPressed || currentMomentum == Vector3.zero) return;
        currentMomentum *= Mathf.Exp(-9f * RealTime.deltaTime);
        if (currentMomentum.sqrMagnitude < 0.0001f) { currentMomentum = Vector3.zero; return; }
        MoveRelative(currentMomentum);
    }
}

[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    /// <summary>The local position the panel moves to.</summary>
    public Vector3 target = Vector3.zero;
    /// <summary>How fast it gets there: the share of the way left covered per second grows with it.</summary>
    float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        Transform t = transform;
        Vector3 before = t.localPosition;
        Vector3 after = before + (target - before) * (1f - Mathf.Exp(-strength * RealTime.deltaTime));
        bool arrived = (after - target).sqrMagnitude < 0.01f;
        if (arrived) after = target;
        t.localPosition = after;
        Vector3 moved = after - before;
        UIPanel p = GetComponent<UIPanel>();
        p.clipOffset = p.clipOffset - new Vector2(moved.x, moved.y);
        if (!arrived) return;
        enabled = false;
        if (onFinished != null) onFinished();
    }

    /// <summary>Starts the panel on the object moving to the local position pos.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

/// <summary>Stand-in for NGUI's SpringPosition: moves an object smoothly to a target position.</summary>
public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    float strength = 10f;
    public bool worldSpace;
    public OnFinished onFinished;

    void Update()
    {
        Vector3 before = worldSpace ? transform.position : transform.localPosition;
        Vector3 after = before + (target - before) * (1f - Mathf.Exp(-strength * RealTime.deltaTime));
        bool arrived = (after - target).sqrMagnitude < 0.01f;
        if (arrived) after = target;
        if (worldSpace) transform.position = after; else transform.localPosition = after;
        if (!arrived) return;
        enabled = false;
        if (onFinished != null) onFinished();
    }

    /// <summary>Starts the object moving to the local position pos.</summary>
    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null) sp = go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.worldSpace = false;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
