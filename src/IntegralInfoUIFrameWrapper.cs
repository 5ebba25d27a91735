/*
 * Lays out an info panel: localized description text sits above a reward grid, and the grid gets
 * one cloned row per activity rule. Awake copies the label, grid and row template references from
 * an XDataIntegralInfoUIFrameWrapper on the same object when one is present. RefreshUI first calls
 * SortUI to stack the elements vertically, then fills the grid and asks it to reposition. CloseUI
 * hides the frame through the GUI frame manager.
 */
using System;
using System.Collections.Generic;
using view;
using UnityEngine;
using App = LittleEmpire2.App;
using DataSystem = LittleEmpire2.GameLogic.DataSystem;
using UICommon = LittleEmpire2.GameLogic.UI.UICommon;
using MessageBoxFrame = LittleEmpire2.GameLogic.UI.MessageBoxFrame;
using MultilanguageMgr = LittleEmpire2.MultilanguageMgr;
public class IntegralInfoUIFrameWrapper : MonoBehaviour 
{

	public UILabel DescTitle;
	public UILabel Desc;
	public UILabel RewardTitle;
	public UIGrid RankGrid;
	public GameObject RankItem;
	
	/// <summary>
	///   Use this for initialization
	/// </summary>
	void Start() 
	{		
	}

	/// <summary>
	/// Stacks each element below the one before it, reading label heights after the text is
	/// assigned. Example: title at y=0 with height 40 and a description of height 100 puts the
	/// description at -40. The reward title goes to -170, which includes a 30 unit gap. The grid
	/// goes below that by the reward title's height plus half a cell height.
	/// </summary>
	private void SortUI()
	{
		DescTitle.text = MultilanguageMgr.GetMutiText("text_1993");
		Desc.text = MultilanguageMgr.GetMutiText("text_1994");

		float PosY = DescTitle.gameObject.transform.localPosition.y;
		PosY -= DescTitle.height;
		Desc.gameObject.transform.localPosition = new Vector3(Desc.gameObject.transform.localPosition.x, PosY, Desc.gameObject.transform.localPosition.z);

		PosY -= (Desc.height + 30);
		RewardTitle.gameObject.transform.localPosition = new Vector3(RewardTitle.gameObject.transform.localPosition.x, PosY, RewardTitle.gameObject.transform.localPosition.z);

		PosY -= RewardTitle.height;
		PosY -= RankGrid.cellHeight * 0.5f;
		RankGrid.gameObject.transform.localPosition = new Vector3(RankGrid.gameObject.transform.localPosition.x, PosY, RankGrid.gameObject.transform.localPosition.z);
	}
	private void RefreshUI(List<userconfigs.PBActivityRuleConf> rules)
	{
		SortUI();

		foreach(userconfigs.PBActivityRuleConf rule in rules)
		{
			// The template may be inactive, so each clone is activated. Assigning transform.parent
			// keeps the world transform, so scale and local position are reset afterwards.
			GameObject go = UnityEngine.Object.Instantiate(RankItem);
			go.SetActive(true);
			go.transform.parent = RankGrid.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;

			IntegralInfoItem item = go.GetComponent<IntegralInfoItem>();
			item.InitUI(rule);
		}

		// The grid arranges the new children when it next processes this flag; until then they all
		// sit at the grid origin.
		RankGrid.repositionNow = true;
	}

	private void CloseUI()
	{
		App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.IntegralInfoUIFrame, false);
	}

	/// <summary>
	/// Fields keep their inspector values when no XData component is found.
	/// </summary>
	void Awake() 
	{
		XDataIntegralInfoUIFrameWrapper TmpBaseType = GetComponent<XDataIntegralInfoUIFrameWrapper>();
		if(TmpBaseType != null)
		{
			enabled = TmpBaseType.enabled;
			DescTitle = TmpBaseType.DescTitle;
			Desc = TmpBaseType.Desc;
			RewardTitle = TmpBaseType.RewardTitle;
			RankGrid = TmpBaseType.RankGrid;
			RankItem = TmpBaseType.RankItem;
		}
	}
}
