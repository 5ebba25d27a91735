/*
 * Runs the equip decomposition screen. selectedIDs is the single record of which equips are
 * chosen; RefreshUI matches the slot items to it, and the cost label shows the sum of each
 * selected equip's decomposeCost. The player can fill the selection from the selection panel
 * through the OnEquipSelect callback, or with OnAutoSelect. OnDecompose checks mojo against the
 * cost and sends the request. On success it fills in the reward frame, plays the effect, clears
 * the selection and opens the rewards half a second later.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using config;
using view;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;

public class EquipDecompose2FrameWrapper : MonoBehaviour {
	
	public ItemIcon EquipIcon;
	public ItemBackground EquipBg;
	public ItemFrame EquipFrame;
	public UISprite EquipDecoSprite;
	
	public UIButton[] EquipSlotButtons;

	public EquipDecomposeItem[] EquipDecomposeItems;
	
	public GameObject SelectBtnObj;
	public UILabel CostLabel;
	public UILabel EquipNameLabel;
	public ParticleSystem DecomposeEffect; // 特效
	
	/// <summary>
	/// Holds the equip ids chosen for decomposition. The slot items are rebuilt from this list, and
	/// the cost is computed from it.
	/// </summary>
	private List<long> selectedIDs = new List<long>();
	private Color costLabelDefaultColor;

	void Awake()
	{
		XDataEquipDecompose2FrameWrapper data = GetComponent<XDataEquipDecompose2FrameWrapper>();
		if (data != null)
		{
			enabled = data.enabled;
			if(data.EquipIcon != null)
			{
				// For each XData reference, an existing component of the needed type on the same
				// GameObject is reused, or one is added if absent.
				EquipIcon = data.EquipIcon.gameObject.GetComponent<ItemIcon>();
				if(EquipIcon == null)
				{
					EquipIcon = data.EquipIcon.gameObject.AddComponent<ItemIcon>();	
				}
			}
			if(data.EquipBg != null)
			{
				EquipBg = data.EquipBg.gameObject.GetComponent<ItemBackground>();
				if(EquipBg == null)
				{
					EquipBg = data.EquipBg.gameObject.AddComponent<ItemBackground>();	
				}
			}
			if(data.EquipFrame != null)
			{
				EquipFrame = data.EquipFrame.gameObject.GetComponent<ItemFrame>();
				if(EquipFrame == null)
				{
					EquipFrame = data.EquipFrame.gameObject.AddComponent<ItemFrame>();	
				}
			}
			
			EquipDecoSprite = data.EquipDecoSprite;
			EquipSlotButtons = data.EquipSlotButtons;

			// The array keeps the XData length, so a null entry in the XData array stays null
			// here.
			EquipDecomposeItems = new EquipDecomposeItem[data.EquipDecomposeItems.Length];
			for(int i = 0; i < data.EquipDecomposeItems.Length; i ++)
			{
				if (data.EquipDecomposeItems[i] != null)
				{
					EquipDecomposeItems[i] = data.EquipDecomposeItems[i].gameObject.GetComponent<EquipDecomposeItem>();
					if(EquipDecomposeItems[i] == null)
					{
						EquipDecomposeItems[i] = data.EquipDecomposeItems[i].gameObject.AddComponent<EquipDecomposeItem>();	
					}
				}
			}
			
			SelectBtnObj = data.SelectBtnObj;
			CostLabel = data.CostLabel;
			EquipNameLabel = data.EquipNameLabel;
			DecomposeEffect = data.DecomposeEffect;
		}
		
		// This is read after the XData copy, so it takes the colour of whichever CostLabel the
		// component ends up using.
		costLabelDefaultColor = CostLabel.color;
	}
	
	void Start () {
		// These start empty; RefreshUI then writes the cost of the current selection, which is 0
		// when nothing is selected.
		EquipNameLabel.text = string.Empty;
		CostLabel.text = string.Empty;
		
		RefreshUI();
	}
	
	public void OnEquipSelectButton()
	{
		int i = -1;
		// The clicked slot is found by comparing UIButton.current against the slot buttons. A
		// sender that is not a slot button leaves i at -1, and nothing happens.
		for (int j = 0; j < EquipSlotButtons.Length; j ++)
		{
			if (UIButton.current == EquipSlotButtons[j])
			{
				i = j;
				break;
			}
		}
		
		if (i != -1)
		{
			Logger.LogCyan(string.Format("Slot {0} is clicked.",i));	
			DataSysItem itemData = (DataSysItem)LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
			// Whether the selection panel opens depends on the player's equips.
			itemData.ReBuildBagList();
			// The list is read after ReBuildBagList, so the empty check reflects the bag as it is
			// now.
			List<UIGameItem> uiequips = itemData.GetEquipList();
			
			if (uiequips.Count == 0)
			{
				UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1083"));
			}
			else
			{
				// The panel receives the current selection and reports back through OnEquipSelect,
				// which replaces selectedIDs.
				EquipSelectFrame.ShowPanel(OnEquipSelect, selectedIDs);	
			}
		}		
	}
	
	public void OnEquipRemoveButton()
	{
		int i = -1;
		for (int j = 0; j < EquipDecomposeItems.Length; j ++)
		{
			// The remove button's grandparent GameObject is expected to be the slot item's
			// GameObject.
			if (UIButton.current.transform.parent.parent.gameObject == EquipDecomposeItems[j].gameObject)
			{
				PBViewEquip ve = EquipDecomposeItems[j].Equip;
				if (ve != null)
				{
					// The id is dropped from selectedIDs as well as from the slot, so the cost
					// recalculated next excludes it.
					selectedIDs.Remove(ve.id);
					EquipDecomposeItems[j].SetData(null);
				}

				RefreshCostUI();
				break;
			}
		}
		
		if (i != -1)
		{
			Logger.LogCyan(string.Format("Slot {0} is clicked.",i));	
		}
	}
	
	private void RefreshUI()
	{
		DataSysItem itemData = (DataSysItem)LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
		
		// There are two passes. First, slots whose equip is no longer selected are cleared, and
		// the kept ids are recorded. Then the newly selected ids fill the empty slots in order.
		// For example, slots [A,B,_] with selection [B,C] become [_,B,_] and then [C,B,_].
		List<long> existedIDs = new List<long>();
		for (int i = 0; i < EquipDecomposeItems.Length; i ++)
		{
			if (EquipDecomposeItems[i].Equip != null)
			{
				if (!selectedIDs.Contains(EquipDecomposeItems[i].Equip.id))
				{
					EquipDecomposeItems[i].SetData(null);
				}
				else
				{
					existedIDs.Add(EquipDecomposeItems[i].Equip.id);
				}
			}
		}
		
		List<long> newSelectedIDs = selectedIDs.FindAll(id => !existedIDs.Contains(id)).ToList();
		// If more ids are selected than there are empty slots, the extra ids are not shown but
		// stay in selectedIDs and still count toward the cost.
		for (int i = 0, j = 0; i < EquipDecomposeItems.Length && j < newSelectedIDs.Count; i ++)
		{
			if (EquipDecomposeItems[i].Equip == null)
			{
				EquipDecomposeItems[i].SetData(itemData.GetEquip(newSelectedIDs[j ++]));
			}
		}
		
		RefreshCostUI();
	}
	
	private void RefreshCostUI()
	{
		CostLabel.text = CalculateSelectedCost().ToString();
	}
	
	private int CalculateSelectedCost()
	{
		DataSysItem itemData = (DataSysItem)LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
		// The cost covers every selected id, not only those shown in a slot.
		return selectedIDs.Sum(e => LittleEmpire2.App.Game.ConfigureMgr.GetEquipConf(itemData.GetEquip(e).gid).decomposeCost);
	}
	
	private void OnEquipSelect(List<long> selectedIDs)
	{
		Logger.LogYellow("SelectedIDs: " + string.Join(" ", selectedIDs.Select(e => e.ToString()).ToArray()));
		
		// The parameter shadows the field, so this. selects the field; the field is cleared and
		// refilled rather than replaced.
		this.selectedIDs.Clear();
		this.selectedIDs.AddRange(selectedIDs);
		
		RefreshUI();
	}

	private bool HasEnoughMojo(int cost)
	{
		DataSysUser usrData = (DataSysUser)LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		// A balance equal to the cost is enough.
		return usrData.ViewUser.mojo >= cost;
	}
	
	public void OnInfo()
	{
		DescriptionDialogFrame.Instance.ShowDescriptionDialog(MultilanguageMgr.GetMutiText("text_1023"),string.Empty);
	}

	public void OnAutoSelect()
	{
		this.selectedIDs.Clear();
		
		DataSysUser usrData = (DataSysUser)LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		
		List<PBViewEquip> temp = new List<PBViewEquip>();

		temp.AddRange(usrData.ViewUser.equips);

		
		// Only quality-1 equips are eligible for auto-selection.
		temp = temp.FindAll(e => LittleEmpire2.App.Game.ConfigureMgr.GetEquipConf(e.gid).quality == 1);

		temp.Sort(new CompareChain<PBViewEquip>(false).Add(e => e.gid, false));
		
		// The gid-sorted list is taken from the front, up to six ids.
		for (int i = 0; i < temp.Count && this.selectedIDs.Count < 6; i ++)
		{
			this.selectedIDs.Add(temp[i].id);
		}
		
		RefreshUI();
		// The toast is shown only when no owned equip qualified.
		if (this.selectedIDs.Count == 0)
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1275"));
		}
	}
	
	//分解
	public void OnDecompose()
	{
		if (selectedIDs.Count > 0)
		{
			// The cost is recomputed at click time from the current selection.
			if (HasEnoughMojo(CalculateSelectedCost()))
			{
				LittleEmpire2.GameLogic.HttpMsgSender.HttpItemSender.SendEquipDecomposeRequset(
					selectedIDs, 
					delegate (bool success, List<PBViewReward> rewards) {
						if (success)
						{
							ReceiveRewardFrame receiveRewardFrame = LittleEmpire2.App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame) as ReceiveRewardFrame;
							// The reward frame is filled in now but only activated by
							// ShowRewardsUI 0.5 s later.
							receiveRewardFrame.Rewards = rewards;
							receiveRewardFrame.ViewType = 3;
							
							Invoke("ShowRewardsUI", 0.5f);//延迟画面的出现
							// The effect plays, and the selection and cost label are reset, only
							// on a successful response.
							if(this.gameObject!=null)
							{
								DecomposeEffect.Play();
								selectedIDs.Clear();
								RefreshUI();
								CostLabel.text = string.Empty;
							}
						}
					});
			}
			else
			{
				// Failing the mojo check sends the player to the diamond purchase flow instead of
				// sending the request.
				UICommon.ToBuyDiamond();
			}
		}
		else
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1040"));
		}

	}
	
	//show reward ui
    private void ShowRewardsUI()
    {
        LittleEmpire2.App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
    }
}
