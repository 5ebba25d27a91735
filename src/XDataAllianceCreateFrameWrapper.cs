/*
 * Holds two text inputs, a cost label and an icon for a creation form, all set in the inspector,
 * and binds with CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataAllianceCreateFrameWrapper : MonoBehaviour {
    /// <summary>
    /// UIInput fields, unlike labels, hold text the user types.
    /// </summary>
    public UIInput Name;
    public UIInput Announcement;
    public UILabel CostMoju;
    public XDataLotteryItem Icon;
    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
