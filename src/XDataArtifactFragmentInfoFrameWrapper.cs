/*
 * Holds name, description and count labels, a confirm button, a count block and an icon object
 * from the inspector, and binds with CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataArtifactFragmentInfoFrameWrapper : MonoBehaviour {
    public UILabel Name;
    public UILabel Desc;
    public UILabel Num;
    public GameObject ConfirmButton;
    /// <summary>
    /// A separate object around the count, letting the count block be hidden as a whole.
    /// </summary>
    public GameObject NumDescObject;
    public GameObject IconItem;
    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
