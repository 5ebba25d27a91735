/*
 * Holds a confirm panel and four display objects set in the inspector, and passes its type name
 * and object to CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataAllianceDonateFrameWrapper : MonoBehaviour {
    public GameObject ConfirmPanel;
    /// <summary>
    /// These are plain GameObjects, not labels, so code writing values must first fetch a component
    /// from them.
    /// </summary>
    public GameObject Number;
    public GameObject CurGold;
    public GameObject CurMojo;
    public GameObject CurDonate;
    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
