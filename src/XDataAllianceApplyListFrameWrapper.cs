/*
 * Holds a grid and an item object set in the inspector, and hands its type name and object to
 * CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataAllianceApplyListFrameWrapper : MonoBehaviour {
    public GameObject Grid;
    public GameObject ApplyItem;
    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
