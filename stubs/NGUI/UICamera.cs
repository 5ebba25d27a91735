// Stand-in for NGUI's UICamera: the UI's event system on a camera. It sends the UI's events
// (OnClick, OnPress, OnDrag...) to objects as messages; the stand-in reads no device, so a caller
// that drives input sets currentTouch and hoveredObject and sends events with Notify, or taps an
// object with Tap (the player's input script, PlayerInput).
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    /// <summary>A touch or the mouse: where it is, how far it moved this frame, what it is over and pressing.</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
        public GameObject current;
        public GameObject pressed;
    }

    static readonly List<UICamera> list = new List<UICamera>();

    /// <summary>The touch whose event is being sent.</summary>
    public static MouseOrTouch currentTouch;

    /// <summary>The object the mouse is over.</summary>
    public static GameObject hoveredObject;

    /// <summary>The layers whose objects get the UI's events.</summary>
    public LayerMask eventReceiverMask = -1;

    Camera cachedCamera { get { return GetComponent<Camera>(); } }

    /// <summary>Whether the mouse is over the object.</summary>
    public static bool IsHighlighted(GameObject go) { return go != null && hoveredObject == go; }

    /// <summary>Sends the event to the object if it is active and on a layer some UI camera receives events from.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (!NGUITools.GetActive(go)) return;
        if (list.Count > 0 && !list.Exists(c => (c.eventReceiverMask & (1 << go.layer)) != 0)) return;
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>A finger's tap on the object: what NGUI sends it, the press, the release and the click, while currentTouch is that touch.</summary>
    public static void Tap(GameObject go)
    {
        MouseOrTouch before = currentTouch;
        currentTouch = new MouseOrTouch { current = go, pressed = go };
        try
        {
            Notify(go, "OnPress", true);
            Notify(go, "OnPress", false);
            Notify(go, "OnClick", null);
        }
        finally { currentTouch = before; }
    }

    /// <summary>The UI camera that draws the layer, or failing that any camera that does.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (UICamera uic in list)
        {
            Camera c = uic.cachedCamera;
            if (c != null && (c.cullingMask & mask) != 0) return c;
        }
        foreach (Camera c in Object.FindObjectsOfType<Camera>())
            if ((c.cullingMask & mask) != 0) return c;
        return null;
    }

    void OnEnable() { list.Add(this); }

    void OnDisable() { list.Remove(this); }
}
