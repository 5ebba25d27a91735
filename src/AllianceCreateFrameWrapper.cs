/*
 * Drives the form for creating an alliance. InitUI collects one gid per distinct non-empty icon
 * name, from artifacts first and then from skills. It picks one of them at random as the starting
 * icon and clears the stored name and announcement in DataSysAlliance; RefreshUI then copies that
 * state into the widgets. DataSysAlliance holds form state that the icon chooser also changes,
 * after which it has this wrapper run RefreshIcon. CreateAlliance checks the name and the mojo
 * cost, stores the inputs, closes the frame and sends the create request with the stored icon gid.
 */
using System.Collections.Generic;
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;

public class AllianceCreateFrameWrapper : MonoBehaviour
{
	public UIInput Name;

	public UIInput Announcement;

	public UILabel CostMoju;

	public LotteryItem Icon;

	private void InitUI()
	{
		// The two lists run in parallel: icons[k] is an icon name and iconGids[k] is the first gid
		// seen with it. The icons list exists only for the duplicate check.
		List<int> iconGids = new List<int>();
		List<string> icons = new List<string>();
		foreach (PBArtifactConf artifact in App.Game.ConfigureMgr.Cfg.artifacts)
		{
			if (!string.IsNullOrEmpty(artifact.icon))
			{
				// The first entry wins, so when an artifact and a skill share an icon, the
				// artifact's gid is kept.
				if (!icons.Contains(artifact.icon))
				{
					icons.Add(artifact.icon);
					iconGids.Add(artifact.gid);
				}
			}
		}
		foreach (PBSkillConf item in App.Game.ConfigureMgr.Cfg.skillConf)
		{
			if (!string.IsNullOrEmpty(item.icon))
			{
				if (!icons.Contains(item.icon))
				{
					icons.Add(item.icon);
					iconGids.Add(item.gid);
				}
			}
		}
		DataSysAlliance dataSysAlliance = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
		// Picks a random starting icon. Random.Range with int bounds excludes the maximum, so the
		// index stays in range; with no icons it is 0 and iconGids[0] throws.
		int index = Random.Range(0, iconGids.Count);
		dataSysAlliance.IconRelatedGid = iconGids[index];
		dataSysAlliance.AllianceName = string.Empty;
		dataSysAlliance.Announcement = string.Empty;
		CostMoju.text = App.Game.ConfigureMgr.Cfg.globalConf.allianceCreateMojo.ToString();
		RefreshUI();
	}

	private void CreateAlliance()
	{
		// Only an empty name is rejected here; the announcement may be empty.
		if (string.IsNullOrEmpty(Name.value))
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_198"));
			return;
		}
		// If the player has less than the configured allianceCreateMojo, ShopFrame handles it and
		// no request is sent.
		if (!ShopFrame.Instance.HasEnoughMojo(App.Game.ConfigureMgr.Cfg.globalConf.allianceCreateMojo))
		{
			ShopFrame.Instance.DealInsufficientMojo();
			return;
		}
		DataSysAlliance dataSysAlliance = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
		dataSysAlliance.AllianceName = Name.value;
		dataSysAlliance.Announcement = Announcement.value;
		// The frame closes before the request goes out. The request arguments are read back from
		// DataSysAlliance, which was written just above.
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceCreateFrame);
		HttpAllianceSender.SendAllianceCreateRequset(dataSysAlliance.AllianceName, dataSysAlliance.Announcement, dataSysAlliance.IconRelatedGid);
	}

	private void RefreshUI()
	{
		DataSysAlliance dataSysAlliance = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
		Icon.RefreshItemByGid(dataSysAlliance.IconRelatedGid);
		Name.value = dataSysAlliance.AllianceName;
		Announcement.value = dataSysAlliance.Announcement;
	}

	/// <summary>
	/// Redraws only the icon, so text typed into the inputs is kept. The icon chooser calls this
	/// method by name.
	/// </summary>
	private void RefreshIcon()
	{
		DataSysAlliance dataSysAlliance = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
		Icon.RefreshItemByGid(dataSysAlliance.IconRelatedGid);
	}

	private void OpenIconChooseUI()
	{
		App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceIconChooseFrame);
	}

	private void Awake()
	{
		XDataAllianceCreateFrameWrapper xData = GetComponent<XDataAllianceCreateFrameWrapper>();
		if (xData != null)
		{
			base.enabled = xData.enabled;
			Name = xData.Name;
			Announcement = xData.Announcement;
			CostMoju = xData.CostMoju;
			if (xData.Icon != null)
			{
				// Reuses a LotteryItem already on the referenced object and adds one only if none
				// is there.
				Icon = xData.Icon.gameObject.GetComponent<LotteryItem>();
				if (Icon == null)
				{
					Icon = xData.Icon.gameObject.AddComponent<LotteryItem>();
				}
			}
		}
	}
}
