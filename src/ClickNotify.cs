/*
 * Runs every delegate in onClick when its object is clicked. Awake can swap the list for the one
 * on an XDataClickNotify.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Notify object when it's being clicked.
/// </summary>
public class ClickNotify : MonoBehaviour {
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick() {
        EventDelegate.Execute(onClick);
    }

    void Awake() {
        XDataClickNotify data = GetComponent<XDataClickNotify>();
        if (data != null) {
            enabled = data.enabled;
            onClick = data.onClick;
        }
    }
}
