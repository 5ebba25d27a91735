/*
 * Runs a glyph decompose panel. The player picks idle glyphs and glyph fragments through a select
 * panel, and the chosen ids are held in selectedIDs. RefreshUI lays those ids into the item slots,
 * keeping items already shown and filling empty slots with the rest. A slot whose Count label is
 * active holds a fragment stack, and any other filled slot holds a whole glyph; that flag decides
 * how the slot is priced and which request list it joins. On decompose, a confirm dialog appears
 * first if anything chosen has quality 4 or higher, then the recycle request is sent and its
 * rewards are shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using config;
using LittleEmpire2;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using view;
using rpc;
using UnityEngine;

public class GlyphDecomposeFrameWrapper : MonoBehaviour
{
	public UIButton[] EquipSlotButtons;
	public GlyphDecomposeItem[] GlyphDecomposeItems;
	public UILabel CostLabel;
	public ParticleSystem DecomposeEffect;

	private Color costLabelDefaultColor;
	/// <summary>
	/// Ids chosen for decomposing: glyph ids and fragment ids mixed together, in selection order.
	/// </summary>
	private List<Int64> selectedIDs = new List<Int64>();
	private DataSysUser userData;

	/// <summary>
	/// When an XData component is present, references are copied from it. Each of its item entries
	/// gets a GlyphDecomposeItem, found or added on the same object, and null entries stay null.
	/// The default colour is read afterwards, so CostLabel must be bound by one route or the other.
	/// </summary>
	private void Awake()
	{
		var xData = this.GetComponent<XDataGlyphDecomposeFrameWrapper>();
		if (xData != null)
		{
			this.enabled = xData.enabled;
			EquipSlotButtons = xData.glyphSlotButtons;
			GlyphDecomposeItems = new GlyphDecomposeItem[xData.glyphDecomposeItems.Length];
			for (var i = 0; i < xData.glyphDecomposeItems.Length; i++)
			{
				if (xData.glyphDecomposeItems[i] != null)
				{
					GlyphDecomposeItems[i] = xData.glyphDecomposeItems[i].gameObject.GetComponent<GlyphDecomposeItem>();
					if (GlyphDecomposeItems[i] == null)
					{
						GlyphDecomposeItems[i] = xData.glyphDecomposeItems[i].gameObject.AddComponent<GlyphDecomposeItem>();
					}
				}
			}
			CostLabel = xData.CostLabel;
			DecomposeEffect = xData.DecomposeEffect;
		}
		this.costLabelDefaultColor = CostLabel.color;
	}

	private void Start()
	{
		CostLabel.text = String.Empty;
		// userData is only fetched here, so handlers that read it rely on Start having run.
		userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		RefreshUI();
	}

	/// <summary>
	/// Finds the pressed slot through UIButton.current; a click from any other button leaves index
	/// at -1 and does nothing. The select panel receives the current selection and reports back
	/// through OnGlyphSelect.
	/// </summary>
	public void OnGlyphSelectButton()
	{
		int index = -1;

		for (var i = 0; i < EquipSlotButtons.Length; ++i)
		{
			if (UIButton.current == EquipSlotButtons[i])
			{
				index = i;
				break;
			}
		}
		if (index != -1)
		{
			Logger.LogCyan(String.Format("Slot {0} is clicked.", index));

            List<PBViewGlyph> glyphs = userData.GetAllIdleGlyph();
            // Quality 0 takes every fragment, as the select panel's fragment tab lists them.
            int fragmentsCount = userData.GetAllGlyphFragment(0).Count;
            if (glyphs.Count == 0 && fragmentsCount == 0)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1901"), 0);
			}
			else
			{
				GlyphSelectFrame.ShowPanel(OnGlyphSelect, selectedIDs);
			}
		}
	}

	/// <summary>
	/// Matches the pressed button's parent object against each item. A fragment stack loses one per
	/// press: "3" becomes 2 and stays, while "1" becomes 0, so its id leaves selectedIDs and the
	/// slot is cleared. A whole glyph is removed in one press. The count lives only in the label
	/// text, so int.Parse needs it to hold an integer.
	/// </summary>
	public void OnGlyphRemoveButton()
	{
		var index = -1;

		for (var i = 0; i < GlyphDecomposeItems.Length; i++)
		{
			if (UIButton.current.transform.parent.gameObject == GlyphDecomposeItems[i].gameObject)
			{
                var glyph = GlyphDecomposeItems[i].Glyph;
                if (glyph != null)
                {
                    if (GlyphDecomposeItems[i].Count.isActiveAndEnabled)
                    {
                        var count = int.Parse(GlyphDecomposeItems[i].Count.text) - 1;
						if (count <= 0)
						{
							selectedIDs.Remove(glyph.id);
							GlyphDecomposeItems[i].SetData(null);
						}
						else
						{
							GlyphDecomposeItems[i].Count.text = count.ToString();
						}
						GlyphDecomposeItems[i].RemoveGo.SetActive(count > 0);
                        
                    }
                    else
                    {
                        selectedIDs.Remove(glyph.id);
                        GlyphDecomposeItems[i].SetData(null);
                        GlyphDecomposeItems[i].RemoveGo.SetActive(false);
                    }
                }
				RefreshCostUI();
				break;
			}
		}

		if (index != -1)
		{
			Logger.LogCyan(String.Format("Slot {0} is clicked.", index));
		}
	}

	/// <summary>
	/// Works in two passes. The first pass clears slots whose id is no longer selected and records
	/// the ones kept. The second pass fills empty slots, in order, with the remaining ids; ids
	/// beyond the free slots are not shown. Example: the slots hold A, B and one empty slot, and
	/// the selection becomes B, C, D. A is cleared and B is kept, so C lands in slot 0 and D in
	/// slot 2.
	/// </summary>
	private void RefreshUI()
	{
		var existedIDs = new List<Int64>();
		for (var i = 0; i < GlyphDecomposeItems.Length; i++)
		{
            if (GlyphDecomposeItems[i].Glyph != null)
			{
                if (!selectedIDs.Contains(GlyphDecomposeItems[i].Glyph.id))
                {
                    GlyphDecomposeItems[i].SetData(null);
                }
                else
                {
                    existedIDs.Add(GlyphDecomposeItems[i].Glyph.id);
				}
			}
		}

		var newSelectedIDs = selectedIDs.FindAll(id => !existedIDs.Contains(id)).ToList();
		for (int j = 0, index = 0; j < GlyphDecomposeItems.Length && index < newSelectedIDs.Count; j++)
		{
			if (GlyphDecomposeItems[j].Glyph == null)
			{
                var ID = newSelectedIDs[index++];
                // A fragment id is looked up in the fragment config, and its slot receives the
                // parent glyph's gid plus the fragment gid. Any other id is resolved as an owned
                // glyph.
                if (((GlobalType)ID).IsGlyphFragment())
                {
                    PBGlyphPieceConf fragmentConf = App.Game.ConfigureMgr.GetGlyphFragmentConf((int)ID);
                    PBGlyphConf conf = App.Game.ConfigureMgr.GetGlyphConf(fragmentConf.glyphId);

                    GlyphDecomposeItems[j].SetData(conf.gid, fragmentConf.gid);
                }
                else
                {
                    GlyphDecomposeItems[j].SetData(userData.GetGlyph(ID));
                }
			}
		}

		this.RefreshCostUI();
	}

	private void RefreshCostUI()
	{
		CostLabel.text = CalculateSelectedCost().ToString();
	}

	/// <summary>
	/// A fragment stack costs its fragment recycleStone times the shown count, using the slot's
	/// glyph id as the fragment config id. A whole glyph costs its glyph recycleStone plus, for
	/// each affix j, a share computed from affixValues[j]. Affixes without config add nothing.
	/// </summary>
	private int CalculateSelectedCost()
	{
		var cost = 0;
		
		for (var i = 0; i < GlyphDecomposeItems.Length; i++)
		{
			var glyph = GlyphDecomposeItems[i].Glyph;
            if (glyph != null)
			{
                if (GlyphDecomposeItems[i].Count.isActiveAndEnabled)
                {
                    var count = int.Parse(GlyphDecomposeItems[i].Count.text);
                    var fragConf = App.Game.ConfigureMgr.GetGlyphFragmentConf((int)glyph.id);
                    cost += fragConf.recycleStone * count;
                }
                else
                {
                    var conf = App.Game.ConfigureMgr.GetGlyphConf(glyph.gid);
                    cost += conf.recycleStone;
                    for (int j = 0; j < glyph.affixGids.Count; j++)
                    {
                        PBGlyphAffixConf affixConf = App.Game.ConfigureMgr.GetGlyphAffixConf(glyph.affixGids[j]);
                        if (affixConf != null)
                        {
                            cost += computeAffixRecycleStone(glyph.affixValues[j], affixConf.attrMax, affixConf.recycleStoneMax);
                        }
                    }
				}
			}
		}

		return cost;
	}

	/// <summary>
	/// Whole glyphs are the filled slots whose Count label is hidden.
	/// </summary>
	private List<Int64> GetDecomposeGlyphIds()
	{
		var decomposeIDs = new List<Int64>();

		for (var i = 0; i < GlyphDecomposeItems.Length; i++)
		{
            if (GlyphDecomposeItems[i].Glyph != null && !GlyphDecomposeItems[i].Count.isActiveAndEnabled)
			{
                decomposeIDs.Add(GlyphDecomposeItems[i].Glyph.id);
			}
		}

		return decomposeIDs;
	}

    /// <summary>
    /// Builds a flat list that alternates fragment id and count. For example, stacks 501×3 and
    /// 502×1 give [501, 3, 502, 1].
    /// </summary>
    private List<int> GetDecomposeGlyphFragmentGids()
    {
        List<int> fragments = new List<int>();

        for (var i = 0; i < GlyphDecomposeItems.Length; i++)
        {
            var viewGlyph = GlyphDecomposeItems[i].Glyph;
            if (viewGlyph != null && GlyphDecomposeItems[i].Count.isActiveAndEnabled)
            {
                var count = int.Parse(GlyphDecomposeItems[i].Count.text);
                fragments.Add((int)viewGlyph.id);
                fragments.Add(count);
            }
        }

        return fragments;
    }

	/// <summary>
	/// The select panel's list replaces the selection wholesale.
	/// </summary>
	private void OnGlyphSelect(List<Int64> selectedIDs)
	{
		Logger.LogYellow("SelectedIDs: " + String.Join(" ", selectedIDs.Select(e => e.ToString()).ToArray()));
		this.selectedIDs.Clear();
		this.selectedIDs.AddRange(selectedIDs);
		RefreshUI();
	}

	private Boolean HasEnoughMojo(Int32 cost)
	{
		return userData.ViewUser.mojo >= cost;
	}

	public void OnInfo()
	{
		DescriptionDialogFrame.Instance.ShowDescriptionDialog(MultilanguageMgr.GetMutiText("text_1831"), String.Empty);
	}

	/// <summary>
	/// Takes idle glyphs of quality below 4, sorts them by gid through CompareChain, and keeps at
	/// most six. Fragments are never auto-selected.
	/// </summary>
	public void OnAutoSelect()
	{
		selectedIDs.Clear();
		var allGlyph = new List<PBViewGlyph>();
		allGlyph.AddRange(userData.GetAllIdleGlyph());
		allGlyph = allGlyph.FindAll(e => App.Game.ConfigureMgr.GetGlyphConf(e.gid).quality < 4);
		allGlyph.Sort(new CompareChain<PBViewGlyph>(false).Add(e => e.gid, false));

		for (var i = 0; i < allGlyph.Count && selectedIDs.Count < 6; ++i)
		{
			selectedIDs.Add(allGlyph[i].id);
		}
		RefreshUI();

        if (selectedIDs.Count == 0)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1901"), 0);
        }
	}

    /// <summary>
    /// Fragments are walked in steps of 2 so that only ids are read and counts are skipped. A
    /// fragment's quality is that of its parent glyph.
    /// </summary>
    private bool CheckShowTip(List<Int64> glyphs, List<Int32> fragments)
    {
		bool hasHighQuality = false;
		foreach(long glyphID in glyphs)
		{
			int conf_gid = userData.GetGlyph(glyphID).gid;
			int quality = App.Game.ConfigureMgr.GetGlyphConf(conf_gid).quality;
			if(quality >= 4)
			{
				hasHighQuality = true;
				break;
			}
		}
		
		if(!hasHighQuality)
		{
			for(int index=0; index < fragments.Count; index += 2)
			{
				int quality = App.Game.ConfigureMgr.GetGlyphConf(App.Game.ConfigureMgr.GetGlyphFragmentConf(fragments[index]).glyphId).quality;
				if(quality >= 4)
				{
					hasHighQuality = true;
					break;
				}
			}
		}
		
		return hasHighQuality;
	}

	/// <summary>
	/// Both lists are built before the dialog opens, so the confirm callback sends that same
	/// snapshot.
	/// </summary>
	public void OnDecompose()
	{
        if (selectedIDs.Count > 0)
        {
            var fragments = GetDecomposeGlyphFragmentGids();
            var glyphs = GetDecomposeGlyphIds();

            if (CheckShowTip(glyphs, fragments))
            {
                UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_1830"), (confirm) => {
			        if (confirm)
			        {
                        this.SendDecomposeMsg(glyphs, fragments);
			        }
		        }, true);
            }
            else
            {
                this.SendDecomposeMsg(glyphs, fragments);
            }
        }
        else
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1040"), 0);
        }
	}

    private void SendDecomposeMsg(List<Int64> glyphs, List<Int32> fragments)
    {
        // recycleRewards is a flat list of type and count pairs, so [t1, 5, t2, 2] becomes two
        // rewards.
        Http_HeroManagemnet_Sender.SendHeroGlyphRecycleRequest(glyphs, fragments, (req, msg) =>
        {
            if (msg != null)
            {
                var receiveRewardFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame) as ReceiveRewardFrame;
                receiveRewardFrame.Rewards = new List<PBViewReward>();
                for (var i = 0; i < msg.glyphOperation.response.recycleRewards.Count; i += 2)
                {
                    var reward = new PBViewReward();
                    reward.type = msg.glyphOperation.response.recycleRewards[i];
                    reward.count = msg.glyphOperation.response.recycleRewards[i + 1];
                    receiveRewardFrame.Rewards.Add(reward);
                }
                receiveRewardFrame.ViewType = 3;


                // The reward frame is opened 0.5 s later by method name, so renaming ShowRewardsUI
                // breaks this call.
                base.Invoke("ShowRewardsUI", 0.5f);

                if (base.gameObject != null)
                {
                    DecomposeEffect.Play();
                    selectedIDs.Clear();
                    RefreshUI();
                    // Set after RefreshUI, which has already emptied every slot.
                    CostLabel.text = "0";
                }
            }
        });
    }


    private void ShowRewardsUI()
    {
        App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
    }

    /// <summary>
    /// Gives a linear share of recycleStoneMax, clamped to the range 0 to recycleStoneMax. It
    /// multiplies before dividing, and integer division truncates: a max of 10 with attrValueMax
    /// 300 and value 100 gives 1000/300 = 3. When attrValueMax is 0, any value of 0 or more returns
    /// at the first check, and a negative value returns 0 at the second check, so the division is
    /// not reached.
    /// </summary>
    public int computeAffixRecycleStone(int value, int attrValueMax, int recycleStoneMax)
    {
        if (value >= attrValueMax)
        {
            return recycleStoneMax;
        }
        else if (value <= 0)
        {
            return 0;
        }
        return recycleStoneMax * value / attrValueMax;
    }
}
