/*
 * Forwards input on this object to notifyObject through SendMessage. A drag passes its delta to
 * Drag, and a click passes a randomly chosen animation name to PlayAnimation. Awake copies
 * notifyObject and enabled from the XData component when it is present.
 */
using UnityEngine;

public class DragRotate : MonoBehaviour {


    public GameObject notifyObject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDrag(Vector2 delta)
    {
        notifyObject.SendMessage ("Drag", delta);
    }

    void OnClick()
    {
        string strClip = "attack";
        // The integer Random.Range excludes its maximum, so the value is 0, 1 or 2, each picking
        // one of the three clips.
        int randomValue = Random.Range(0,3);
        if(randomValue == 0)
            strClip = "attack";
        else if(randomValue == 1)
            strClip = "play";
        else
            strClip = "critical";
        notifyObject.SendMessage("PlayAnimation", strClip);
    }

    void Awake()
    {
        XDataDragRotate instance = GetComponent<XDataDragRotate>();
        if(instance != null)
        {
            enabled = instance.enabled;
            notifyObject = instance.notifyObject;
        }
    }
}
