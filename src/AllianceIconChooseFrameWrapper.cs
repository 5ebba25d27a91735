/*
 * Lays out the alliance icons that can be chosen and applies the one picked. InitUI builds one gid
 * per distinct icon name, artifacts first and then skills, and splits the gids into rows of
 * iconNumPreLine for the list populator. ChooseAllianceIcon stores the gid in DataSysAlliance and
 * then checks AllianceIconChooseFrame.OpenType. It either sends a change-icon request or has the
 * create frame redraw its icon, and then closes the frame.
 */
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

	private int iconNumPreLine = 7;

	public void InitUI()
	{
		List<int> iconGids = new List<int>();
		List<string> icons = new List<string>();
		foreach (PBArtifactConf artifact in App.Game.ConfigureMgr.Cfg.artifacts)
		{
			// Empty or null icon names are not skipped here; each one counts once as a distinct
			// name.
			if (!icons.Contains(artifact.icon))
			{
				icons.Add(artifact.icon);
				iconGids.Add(artifact.gid);
			}
		}
		foreach (PBSkillConf item in App.Game.ConfigureMgr.Cfg.skillConf)
		{
			if (!icons.Contains(item.icon))
			{
				icons.Add(item.icon);
				iconGids.Add(item.gid);
			}
		}
		ArrayList rows = new ArrayList();
		int nextRowStart;
		// Example: 16 gids at 7 per row give rows of 7, 7 and 2, because i steps by iconNumPreLine
		// on each pass.
		for (int i = 0; i < iconGids.Count; i = nextRowStart)
		{
			List<int> row = new List<int>();
			for (int j = i; j < iconGids.Count && j < i + iconNumPreLine; j++)
			{
				row.Add(iconGids[j]);
			}
			if (row.Count > 0)
			{
				rows.Add(row);
			}
			nextRowStart = i + iconNumPreLine;
		}
		listPopulator.InitTableView(rows);
	}

	private void ChooseAllianceIcon(int gid)
	{
		DataSysAlliance dataSysAlliance = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
		dataSysAlliance.IconRelatedGid = gid;
		// OpenType 1 sends the change at once. Any other value updates the create form by calling
		// its wrapper's RefreshIcon by name.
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
