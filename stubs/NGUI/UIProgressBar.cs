// Stand-in for NGUI's UIProgressBar: a value from 0 to 1 shown on the foreground widget, from
// left to right: the fill of a filled sprite, else the widget's width as a share of its full width.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;

    [SerializeField] float mValue = 1f;
    int mFullWidth = -1;

    public float value
    {
        get { return mValue; }
        set
        {
            value = Mathf.Clamp01(value);
            if (mValue == value) return;
            mValue = value;
            ShowValue();
        }
    }

    void ShowValue()
    {
        if (foregroundWidget == null) return;
        UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
        if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
        {
            sprite.fillDirection = UIBasicSprite.FillDirection.Horizontal;
            sprite.fillAmount = mValue;
            return;
        }
        if (mFullWidth < 0) mFullWidth = foregroundWidget.width;
        foregroundWidget.width = Mathf.RoundToInt(mFullWidth * mValue);
    }

    void Start() { ShowValue(); }
}
