using UnityEngine;

/// <summary>
/// Holds no logic; it only gives the network wait frame a component.
/// </summary>
public class NetWaitFrameWrapper : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
