// Stand-ins for NGUI's UIButtonColor, UIButton and UIButtonScale. A button colour follows the
// button's state (normal, hover, pressed, disabled) on its target widget; a button also swaps the
// target sprite per state and runs onClick (UIButton.current set) when clicked while enabled; a
// button scale scales its target while hovered or pressed.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    /// <summary>The object whose widget shows the state; the button's own when null.</summary>
    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;

    protected State mState = State.Normal;
    bool mInitDone;
    /// <summary>The target's colour in the normal state.</summary>
    Color mDefaultColor;

    protected UIWidget targetWidget
    {
        get { GameObject go = tweenTarget != null ? tweenTarget : gameObject; return go.GetComponent<UIWidget>(); }
    }

    void Init()
    {
        if (mInitDone) return;
        mInitDone = true;
        UIWidget w = targetWidget;
        mDefaultColor = w != null ? w.color : Color.white;
    }

    /// <summary>Whether the button takes clicks: enabled, and its collider (if any) too.</summary>
    public virtual bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
        set { enabled = value; }
    }

    /// <summary>Shows the state on the target.</summary>
    public virtual void SetState(State state, bool instant)
    {
        Init();
        mState = state;
        UIWidget w = targetWidget;
        if (w == null) return;
        switch (state)
        {
            case State.Hover: w.color = hover; break;
            case State.Pressed: w.color = pressed; break;
            case State.Disabled: w.color = disabledColor; break;
            default: w.color = mDefaultColor; break;
        }
    }

    protected virtual void OnEnable() { Init(); SetState(isEnabled ? State.Normal : State.Disabled, true); }

    protected virtual void OnHover(bool isOver) { if (isEnabled) SetState(isOver ? State.Hover : State.Normal, false); }

    protected virtual void OnPress(bool isPressed)
    {
        if (!isEnabled) return;
        SetState(isPressed ? State.Pressed : (UICamera.IsHighlighted(gameObject) ? State.Hover : State.Normal), false);
    }
}

public class UIButton : UIButtonColor
{
    /// <summary>The button whose onClick is running.</summary>
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] string mNormalSprite;
    [SerializeField] string mHoverSprite;
    [SerializeField] string mPressedSprite;
    [SerializeField] string mDisabledSprite;

    public string normalSprite
    {
        get { return mNormalSprite; }
        set { mNormalSprite = value; if (mState == State.Normal) ShowSprite(value); }
    }

    public string hoverSprite
    {
        get { return mHoverSprite; }
        set { mHoverSprite = value; if (mState == State.Hover) ShowSprite(value); }
    }

    public string pressedSprite
    {
        get { return mPressedSprite; }
        set { mPressedSprite = value; if (mState == State.Pressed) ShowSprite(value); }
    }

    public string disabledSprite
    {
        get { return mDisabledSprite; }
        set { mDisabledSprite = value; if (mState == State.Disabled) ShowSprite(value); }
    }

    /// <summary>Turning a button off disables its collider (the button itself when it has none) and shows it disabled.</summary>
    public override bool isEnabled
    {
        get { return base.isEnabled; }
        set
        {
            if (isEnabled == value) return;
            Collider c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
            else enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    void ShowSprite(string spriteName)
    {
        if (string.IsNullOrEmpty(spriteName)) return;
        UISprite sprite = targetWidget as UISprite;
        if (sprite != null) sprite.spriteName = spriteName;
    }

    public override void SetState(State state, bool instant)
    {
        UISprite sprite = targetWidget as UISprite;
        if (sprite != null && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = sprite.spriteName;
        base.SetState(state, instant);
        switch (state)
        {
            case State.Hover: ShowSprite(mHoverSprite); break;
            case State.Pressed: ShowSprite(mPressedSprite); break;
            case State.Disabled: ShowSprite(mDisabledSprite); break;
            default: ShowSprite(mNormalSprite); break;
        }
    }

    protected virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

public class UIButtonScale : MonoBehaviour
{
    /// <summary>The transform scaled; the button's own when null.</summary>
    public Transform tweenTarget;
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;

    Vector3 mScale;
    bool mStarted;

    void Start()
    {
        if (mStarted) return;
        mStarted = true;
        if (tweenTarget == null) tweenTarget = transform;
        mScale = tweenTarget.localScale;
    }

    void ScaleTo(Vector3 factor)
    {
        Start();
        TweenScale.Begin(tweenTarget.gameObject, duration, Vector3.Scale(mScale, factor));
    }

    void OnDisable()
    {
        if (mStarted && tweenTarget != null) tweenTarget.localScale = mScale;
    }

    void OnPress(bool isPressed)
    {
        if (enabled) ScaleTo(isPressed ? pressed : (UICamera.IsHighlighted(gameObject) ? hover : Vector3.one));
    }

    void OnHover(bool isOver)
    {
        if (enabled) ScaleTo(isOver ? hover : Vector3.one);
    }
}
