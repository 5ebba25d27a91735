using UnityEngine;

/// <summary>
/// An empty component with no behaviour; both of its methods do nothing.
/// </summary>
public class TalkTextItem : MonoBehaviour
{


	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
