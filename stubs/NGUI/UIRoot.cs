// Stand-in for NGUI's UIRoot: the top of a UI. It scales itself so that the UI is manualHeight
// units high whatever the screen's height, and tells how many UI units a screen pixel is.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    int activeHeight { get { return Mathf.Max(2, manualHeight); } }

    /// <summary>UI units per screen pixel.</summary>
    float pixelSizeAdjustment { get { return Screen.height > 0 ? (float)activeHeight / Screen.height : 1f; } }

    /// <summary>UI units per screen pixel for the UI the object is in (1 outside any UI).</summary>
    public static float GetPixelSizeAdjustment(GameObject go)
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(go);
        return root != null ? root.pixelSizeAdjustment : 1f;
    }

    void Start() { UpdateScale(); }

    void Update() { UpdateScale(); }

    /// <summary>The UI camera sees two world units from bottom to top: the root fits activeHeight into them.</summary>
    void UpdateScale()
    {
        float s = 2f / activeHeight;
        transform.localScale = new Vector3(s, s, s);
    }
}
