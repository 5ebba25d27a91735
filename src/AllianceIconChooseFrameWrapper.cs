using System.Collections;
using System.Collections.Generic;
using config;
using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;

public class AllianceIconChooseFrameWrapper : MonoBehaviour
{
	public UIAtlas HeadAtlas;

	public UIAtlas IconAtlas;

	public UIAtlas SkillAtlas;

	public UIAtlas ArtifactAtlas;

	public InfiniteListPopulator listPopulator;

	/// <summary>
	/// Number of icons in each row of the grid.
	/// </summary>
	private int iconNumPreLine = 7;

	public void InitUI()
	{
		List<int> list = new List<int>();
		List<string> list2 = new List<string>();
		foreach (PBArtifactConf artifact in App.Game.ConfigureMgr.Cfg.artifacts)
		{
			// Same first-icon-wins de-duplication as the create screen, but empty icons are not
			// skipped here, so the first empty one can still take a slot.
			if (!list2.Contains(artifact.icon))
			{
				list2.Add(artifact.icon);
				list.Add(artifact.gid);
			}
		}
		foreach (PBSkillConf item in App.Game.ConfigureMgr.Cfg.skillConf)
		{
			if (!list2.Contains(item.icon))
			{
				list2.Add(item.icon);
				list.Add(item.gid);
			}
		}
		ArrayList arrayList = new ArrayList();
		int num;
		// Cuts the gids into rows of iconNumPreLine; 16 gids give rows of 7, 7 and 2.
		for (int i = 0; i < list.Count; i = num)
		{
			List<int> list3 = new List<int>();
			for (int j = i; j < list.Count && j < i + iconNumPreLine; j++)
			{
				list3.Add(list[j]);
			}
			if (list3.Count > 0)
			{
				arrayList.Add(list3);
			}
			num = i + iconNumPreLine;
		}
		listPopulator.InitTableView(arrayList);
	}

	private void ChooseAllianceIcon(int gid)
	{
		DataSysAlliance dataSysAlliance = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
		dataSysAlliance.IconRelatedGid = gid;
		// OpenType 1 changes the icon of an existing alliance on the server; any other value only
		// updates the create screen's preview.
		if (AllianceIconChooseFrame.OpenType == 1)
		{
			HttpAllianceSender.SendPBAllianceChangeIconMessageMessage(gid);
			App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceIconChooseFrame);
		}
		else
		{
			AllianceCreateFrame.Instance.CallWapperFunction("RefreshIcon");
			App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceIconChooseFrame);
		}
	}

	private void Awake()
	{
		XDataAllianceIconChooseFrameWrapper xData = GetComponent<XDataAllianceIconChooseFrameWrapper>();
		if (xData != null)
		{
			base.enabled = xData.enabled;
			HeadAtlas = xData.HeadAtlas;
			IconAtlas = xData.IconAtlas;
			SkillAtlas = xData.SkillAtlas;
			ArtifactAtlas = xData.ArtifactAtlas;
			if (xData.listPopulator != null)
			{
				listPopulator = xData.listPopulator.gameObject.GetComponent<InfiniteListPopulator>();
				if (listPopulator == null)
				{
					listPopulator = xData.listPopulator.gameObject.AddComponent<InfiniteListPopulator>();
				}
			}
		}
	}
}
