using UnityEngine;

/// <summary>
/// Forwards a button click to the ActivityRewardItem on RewardItem.
/// </summary>
public class ActivityRewardItemBtnClk : MonoBehaviour {
    public GameObject RewardItem;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		RewardItem.GetComponent<ActivityRewardItem>().GetReward();
	}

	/// <summary>
	/// Takes the RewardItem reference from the companion XData component when present.
	/// </summary>
	void Awake()
	{
		XDataActivityRewardItemBtnClk baseType = this.GetComponent<XDataActivityRewardItemBtnClk>();
		if(baseType != null)
		{
			this.enabled = baseType.enabled;
				RewardItem =  baseType.RewardItem ;
		}
	}
}
