// Stand-in for NGUI's UIRect: what widgets and panels share: an alpha, the final alpha as drawn
// (multiplied with the rects above), and the rect above them.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    /// <summary>The alpha as drawn: this rect's own times that of the rect above it.</summary>
    public float finalAlpha
    {
        get { UIRect p = parent; return p != null ? alpha * p.finalAlpha : alpha; }
    }

    /// <summary>The nearest widget or panel above this one.</summary>
    public UIRect parent
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                UIRect r = t.GetComponent<UIRect>();
                if (r != null) return r;
            }
            return null;
        }
    }
}
