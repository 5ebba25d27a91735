/*
 * Holds an icon, five labels and apply/cancel button objects for an information panel, all set in
 * the inspector. Awake binds the type name and object with CodeUpdateManager.
 */
using UnityEngine;

public class XDataAllianceInformationFrameWrapper : MonoBehaviour
{
    public XDataLotteryItem Icon;
    public UILabel AllianceName;
    public UILabel LeaderName;
    public UILabel PeopleNum;
    public UILabel Rank;
    public UILabel Desc;
    /// <summary>
    /// Both buttons are kept; this class never chooses which one is visible.
    /// </summary>
    public GameObject ApplyButton;
    public GameObject DeApplyButton;
    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
