/*
 * Holds inspector-assigned references to a grid and an item object, and passes its runtime type
 * name and game object to CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataAllianceAdventureMemberRankFrameWrapper : MonoBehaviour {
    public UIGrid Grid;
    public GameObject DamagedItemObj;

    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
