/*
 * Fills an alliance info panel from a PBViewAllianceSimple and chooses which apply button to show.
 * The capacity shown is DataSysAlliance.AllianceMaxMember, not a value from the alliance record. A
 * viewer already in an alliance sees neither button. A viewer with a pending application to this
 * alliance, matched by key, sees only DeApplyButton.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;
using view;

public class AllianceInformationFrameWrapper : MonoBehaviour
{
	public LotteryItem Icon;

	public UILabel AllianceName;

	public UILabel LeaderName;

	public UILabel PeopleNum;

	public UILabel Rank;

	public UILabel Desc;

	public GameObject ApplyButton;

	public GameObject DeApplyButton;

	public void InitAllianceInfo(PBViewAllianceSimple alliance)
	{
		Icon.RefreshItemByGid(alliance.icon);
		InitContent(alliance.allianceName, alliance.leaderName, alliance.count, DataSysAlliance.AllianceMaxMember, alliance.rank, alliance.sign);
		DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		// If neither case matches, both buttons keep whatever state they already had.
		if (dataSysUser.ViewUser.alliance != null && dataSysUser.ViewUser.alliance.allianceSimple != null)
		{
			ApplyButton.SetActive(false);
			DeApplyButton.SetActive(false);
		}
		else if (dataSysUser.ViewUser.userAppAlliance.Find((PBViewAllianceSimple e) => e.key == alliance.key) != null)
		{
			ApplyButton.SetActive(false);
			DeApplyButton.SetActive(true);
		}
	}

	public void InitContent(string name, string leaderName, int currentPeople, int totalPeople, int rank, string desc)
	{
		AllianceName.text = name;
		LeaderName.text = leaderName;
		// Shown as current/total, for example 12/30.
		PeopleNum.text = currentPeople + "/" + totalPeople;
		Rank.text = rank.ToString();
		Desc.text = desc;
	}

	private void Awake()
	{
		XDataAllianceInformationFrameWrapper xData = GetComponent<XDataAllianceInformationFrameWrapper>();
		if (xData != null)
		{
			base.enabled = xData.enabled;
			if (xData.Icon != null)
			{
				Icon = xData.Icon.gameObject.GetComponent<LotteryItem>();
				if (Icon == null)
				{
					Icon = xData.Icon.gameObject.AddComponent<LotteryItem>();
				}
			}
			AllianceName = xData.AllianceName;
			LeaderName = xData.LeaderName;
			PeopleNum = xData.PeopleNum;
			Rank = xData.Rank;
			Desc = xData.Desc;
			ApplyButton = xData.ApplyButton;
			DeApplyButton = xData.DeApplyButton;
		}
	}
}
