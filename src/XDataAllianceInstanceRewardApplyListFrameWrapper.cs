/*
 * Holds a grid, an item template, a reward icon, a rank label and an applied-state object from the
 * inspector, and binds with CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataAllianceInstanceRewardApplyListFrameWrapper : MonoBehaviour {
    public GameObject Grid;
    public GameObject ApplyItem;
    public GameObject RewardIcon;
    public UILabel ApplyRank;
    public GameObject ApplyedObj;
    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	/// <summary>
	/// Start runs after Awake and does nothing here.
	/// </summary>
	void Start () {
	
	}
}
