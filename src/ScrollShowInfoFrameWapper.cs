/*
 * Fills an info popup for the item whose gid is held in the static ScrollShowInfoFrame.ScrollView:
 * an icon through LotteryItem, plus a name and description. These come from the scroll config when
 * the gid is a scroll and from the artifact config otherwise. A button can forward a scroll to the
 * artifact synthesis frame, and Awake wires the references from an XData component.
 */
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using UnityEngine;
using view;

public class ScrollShowInfoFrameWapper : MonoBehaviour
{
	public LotteryItem script;

	public UILabel name;

	public UILabel desc;

	public GameObject GoToSynButton;

	private void InitUI()
	{
		// The synthesis button is hidden for non-scroll items and when the synthesis frame is
		// already open.
		if (!((global::GlobalType)ScrollShowInfoFrame.ScrollView.gid).IsScroll() || App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ArtifactSynthesisFrame))
		{
			GoToSynButton.SetActive(false);
		}
		// Only the type identifies the item here; level and count are set to zero.
		PBViewReward toAddReward = new PBViewReward();
		toAddReward.type = ScrollShowInfoFrame.ScrollView.gid;
		toAddReward.level = 0;
		toAddReward.count = 0;
		script.RefreshRewardItem(toAddReward);
		if (((global::GlobalType)ScrollShowInfoFrame.ScrollView.gid).IsScroll())
		{
			PBScrollConf scrollConf = App.Game.ConfigureMgr.GetScrollConf(ScrollShowInfoFrame.ScrollView.gid);
			name.text = MultilanguageMgr.GetMutiText(scrollConf.nameId);
			desc.text = MultilanguageMgr.GetMutiText(scrollConf.info);
		}
		else
		{
			PBArtifactConf artifactConf = App.Game.ConfigureMgr.GetArtifactConf(ScrollShowInfoFrame.ScrollView.gid);
			name.text = MultilanguageMgr.GetMutiText(artifactConf.nameId);
			desc.text = MultilanguageMgr.GetMutiText(artifactConf.info);
		}
	}

	private void CloseUI()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ScrollShowInfoFrame, false);
	}

	private void GoToArtifactSynFrame()
	{
		// The scroll's synthesisArt is written to the static field before the synthesis frame is
		// activated.
		ArtifactSynthesisFrameWrapper.currentCombineGid = App.Game.ConfigureMgr.GetScrollConf(ScrollShowInfoFrame.ScrollView.gid).synthesisArt;
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ScrollShowInfoFrame, false);
		App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactSynthesisFrame);
	}

	protected void Awake()
	{
		XDataScrollShowInfoFrameWapper data = GetComponent<XDataScrollShowInfoFrameWapper>();
		if (!(data != null))
		{
			return;
		}
		base.enabled = data.enabled;
		if (data.script != null)
		{
			// Reuses a LotteryItem already on the referenced object and adds one only when none is
			// present.
			script = data.script.gameObject.GetComponent<LotteryItem>();
			if (script == null)
			{
				script = data.script.gameObject.AddComponent<LotteryItem>();
			}
		}
		name = data.name;
		desc = data.desc;
		GoToSynButton = data.GoToSynButton;
	}
}
