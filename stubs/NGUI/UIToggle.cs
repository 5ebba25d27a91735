// Stand-ins for NGUI's UIToggle and UIToggledObjects. A toggle is on or off; toggles of one group
// (group not 0) are radio buttons: turning one on turns the others off. A change runs onChange with UIToggle.current set to the toggle. Toggled objects are
// activated (and others deactivated) as the toggle on their object is on.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();

    /// <summary>The toggle whose onChange is running.</summary>
    public static UIToggle current;

    /// <summary>Toggles with the same group number other than 0 are radio buttons.</summary>
    public int group;
    /// <summary>The state the toggle starts in.</summary>
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive;
    bool mStarted;

    /// <summary>On or off; before the toggle starts, the state it starts in.</summary>
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else Set(value, true);
        }
    }

    void OnEnable() { list.Add(this); }

    void OnDisable() { list.Remove(this); }

    void Start()
    {
        if (mStarted) return;
        mStarted = true;
        mIsActive = !startsActive;
        Set(startsActive, true);
    }

    /// <summary>A click turns the toggle over, but the active toggle of a group stays on.</summary>
    void OnClick()
    {
        if (!enabled) return;
        if (value && group != 0) return;
        value = !value;
    }

    void Set(bool state, bool notify)
    {
        if (mIsActive == state) return;
        if (state && group != 0)
            foreach (UIToggle other in list.ToArray())
                if (other != this && other.group == group)
                {
                    if (other.mStarted) other.Set(false, true);
                    else other.startsActive = false;
                }
        mIsActive = state;
        if (!notify) return;
        UIToggle before = current;
        current = this;
        try { EventDelegate.Execute(onChange); }
        finally { current = before; }
    }
}

public class UIToggledObjects : MonoBehaviour
{
    /// <summary>Active while the toggle is on.</summary>
    public List<GameObject> activate = new List<GameObject>();
    /// <summary>Active while the toggle is off.</summary>
    public List<GameObject> deactivate = new List<GameObject>();

    void Awake()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null) EventDelegate.Add(toggle.onChange, Toggle);
    }

    public void Toggle()
    {
        if (!enabled || UIToggle.current == null) return;
        bool on = UIToggle.current.value;
        foreach (GameObject go in activate) NGUITools.SetActive(go, on);
        foreach (GameObject go in deactivate) NGUITools.SetActive(go, !on);
    }
}
