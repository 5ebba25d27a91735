/*
 * Holds a skip button, a BoxCollider and a skip label, and binds with CodeUpdateManager when Awake
 * runs.
 */
using UnityEngine;

public class XDataCGCityHandler : MonoBehaviour {

    public GameObject SkipButton;
	public BoxCollider collider;
    public UILabel SkipLabel;
	// Use this for initialization
	void Awake () {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
	}
	
	void Start () {
	
	}
}
