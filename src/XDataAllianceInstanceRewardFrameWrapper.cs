using UnityEngine;

/// <summary>
/// Here Start, Update and OnClose are empty. Only the binding in Awake has any effect.
/// </summary>
public class XDataAllianceInstanceRewardFrameWrapper : MonoBehaviour {
    public GameObject Grid;
    public GameObject RewardItem;
    public UILabel Title;
    public GameObject ViceTitle;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// This public handler does nothing, so a UI event wired to it has no effect.
    /// </summary>
    public void OnClose()
    {
    }

    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
