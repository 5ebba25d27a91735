/*
 * Holds the main panel widgets: icon, name, count, ID, activity, points, two apply-count labels,
 * an editable description, rank, a member template, buttons and a list populator, all from the
 * inspector. Awake binds the type name and object with CodeUpdateManager.
 */
using UnityEngine;

public class XDataAllianceMainFrameWrapper : MonoBehaviour
{
    public XDataLotteryItem Icon;
    public UILabel AllianceName;
    //当前人数
    public UILabel AlliancePeopleNum;
    //ID
    public UILabel AllianceID;
    //活跃度
    public UILabel AllianceVitality;
    //积分
    public UILabel AlliancePoint;

    //申请数
    public UILabel ApplyNum;
    /// <summary>
    /// A second apply-count label; nothing here keeps it in step with ApplyNum.
    /// </summary>
    public UILabel ApplyNum2;

    //盟誓
    public UIInput AllianceDesc;

    //排名
    public UILabel AllianceRank;

    /// <summary>
    /// Template object for member rows, kept beside the populator below.
    /// </summary>
    public GameObject MemberItem;

    public GameObject MailButton;
    public GameObject ApplyButton2;
    public GameObject ManagementButton;
    public GameObject AllianceDescBack;
    public GameObject AllianceMgrBord;
    public GameObject ManageIndicator;

    /// <summary>
    /// Infinite list populator, null unless assigned in the inspector.
    /// </summary>
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator listPopulator;

    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Public and empty, so a call to it has no effect in this component.
    /// </summary>
    public void OnAllianceReportButton() { }
}
