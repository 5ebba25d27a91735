/*
 * Holds a follow target, a GUISkin, the UI camera and two margin transforms, and binds with
 * CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataExpandTerrainCamera : MonoBehaviour {
    public GameObject followGO;
    public GUISkin skin;
    public Camera uiCamera;

    public Transform marginLeftTop;
    public Transform marginRightBottom;

	// Use this for initialization
	void Awake () {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
	}
	
	void Start () {
	
	}	
}
