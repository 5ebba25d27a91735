// Stand-in for NGUI's UITooltip: the one tooltip of the UI. ShowText shows the text on its label
// (null or empty hides it); the tooltip's widgets fade in and out toward the target alpha.
using UnityEngine;

public class UITooltip : MonoBehaviour
{
    protected static UITooltip mInstance;

    public Camera uiCamera;
    public UILabel text;
    public UISprite background;
    /// <summary>How fast the tooltip fades, in alpha per second.</summary>
    const float appearSpeed = 10f;

    protected Transform mTrans;
    /// <summary>The alpha the tooltip fades to: 1 shown, 0 hidden.</summary>
    protected float mTarget;
    protected float mCurrent;
    protected Vector3 mPos;
    protected Vector3 mSize = Vector3.zero;
    protected UIWidget[] mWidgets;

    public static bool isVisible { get { return mInstance != null && mInstance.mTarget == 1f; } }

    protected virtual void Awake()
    {
        mInstance = this;
        mTrans = transform;
    }

    protected virtual void OnDestroy()
    {
        if (mInstance == this) mInstance = null;
    }

    protected virtual void Start()
    {
        mTrans = transform;
        mWidgets = GetComponentsInChildren<UIWidget>();
        mPos = mTrans.localPosition;
        if (uiCamera == null) uiCamera = UICamera.FindCameraForLayer(gameObject.layer);
        SetAlpha(0f);
    }

    protected virtual void Update()
    {
        if (mCurrent == mTarget) return;
        mCurrent = Mathf.MoveTowards(mCurrent, mTarget, RealTime.deltaTime * appearSpeed);
        SetAlpha(mCurrent);
    }

    protected virtual void SetAlpha(float val)
    {
        if (mWidgets == null) return;
        foreach (UIWidget w in mWidgets) if (w != null) w.alpha = val;
    }

    /// <summary>Shows the text (at the mouse), or hides the tooltip for null or empty text.</summary>
    protected virtual void SetText(string tooltipText)
    {
        if (text == null || string.IsNullOrEmpty(tooltipText))
        {
            mTarget = 0f;
            return;
        }
        mTarget = 1f;
        text.text = tooltipText;
        if (mTrans == null) mTrans = transform;
        mPos = Input.mousePosition;
        if (uiCamera != null)
        {
            mTrans.position = uiCamera.ScreenToWorldPoint(mPos);
            mPos = mTrans.localPosition;
            mPos.x = Mathf.Round(mPos.x);
            mPos.y = Mathf.Round(mPos.y);
            mTrans.localPosition = mPos;
        }
    }

    public static void ShowText(string text)
    {
        if (mInstance != null) mInstance.SetText(text);
    }
}
