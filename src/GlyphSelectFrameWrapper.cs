/*
 * Builds a selection of up to MaxSelectionCount ids picked from a glyph list and a glyph fragment
 * list, and passes it to a callback supplied by the caller when the player confirms. ChooseGlyph
 * and ChooseGlyphFragment update an item's selected marker and the shared selectedIDs list
 * together. They refuse new picks at the cap with a toast, and each refreshes the count label.
 * Glyph ids and fragment gids go into the same list, so the cap counts both kinds together.
 */
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.HttpMsgSender;
using rpc;

public class GlyphSelectFrameWrapper : MonoBehaviour {

	public const int MaxSelectionCount = 6;

	public long[] selectedGlyphIds;

	public GlyphListWapper glyphListController;
	public GlyphFragmentViewWapper fragmentListController;

	public UILabel SelectedCountLabel;
	
	private System.Action<List<long>> onSelect;

	public List<long> selectedIDs = new List<long>();

	/// <summary>
	/// Copies references from XDataGlyphSelectFrameWrapper; for each list controller it reuses the
	/// wrapper component on the referenced object, or adds one if it is missing.
	/// </summary>
	void Awake () {
		XDataGlyphSelectFrameWrapper data = GetComponent<XDataGlyphSelectFrameWrapper>();
		if(data != null){
			enabled = data.enabled;
			selectedGlyphIds = data.selectedGlyphIds;
			if(data.glyphListController != null){
				glyphListController = data.glyphListController.gameObject.GetComponent<GlyphListWapper>();
				if(glyphListController == null){
					glyphListController = data.glyphListController.gameObject.AddComponent<GlyphListWapper>();
				}
			}
			if(data.fragmentListController != null){
				fragmentListController = data.fragmentListController.gameObject.GetComponent<GlyphFragmentViewWapper>();
				if(fragmentListController == null){
					fragmentListController = data.fragmentListController.gameObject.AddComponent<GlyphFragmentViewWapper>();
				}
			}
			SelectedCountLabel = data.SelectedCountLabel;
		}
	}
	
	// Use this for initialization
	void Start () {
		RefreshUI();
	}

	public void OnGlyphTabClick(){
	}
	
	public void OnFragmentTabClick(){
		
		fragmentListController.enabled = true;
		fragmentListController.gameObject.GetComponent<GlyphFragmentViewWapper>().InitData(0);
    }

	/// <summary>
	/// Replaces the list's contents rather than the list itself, then pushes the same ids to both
	/// list controllers.
	/// </summary>
	private void SetSelectedIDs(List<long> selectedIDs){
		this.selectedIDs.Clear();
		this.selectedIDs.AddRange(selectedIDs);
		this.glyphListController.SetSelected(selectedIDs);
		this.fragmentListController.SetSelected(selectedIDs);
	}
	
	private void RefreshUI(){
        SelectedCountLabel.text = MultilanguageMgr.GetMutiText("text_722") + ": " + selectedIDs.Count + "/" + MaxSelectionCount;
	}
	
	public void SetSelectDelegate(System.Action<List<long>> onSelect){
		this.onSelect = onSelect;
	}
	
	/// <summary>
	/// The callback receives the live selectedIDs list rather than a snapshot, and the frame is
	/// deactivated whether or not a callback was set.
	/// </summary>
	public void OnConfirm(){
		if(onSelect != null){
			onSelect(this.selectedIDs);
		}
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GlyphSelectFrame, false);
	}		
	
	public void ChooseGlyph(GlyphListItem item){
		Logger.Log("glyph chosen: " + item.glyphId);
		// The item's marker, not selectedIDs, decides whether this click selects or deselects; a
		// select click on an id already in the list changes nothing.
		bool bSelectNow = !item.selected.activeSelf;
		if(bSelectNow){
			if(!selectedIDs.Contains(item.glyphId))
			{
				if(selectedIDs.Count < MaxSelectionCount){
					selectedIDs.Add(item.glyphId);
					item.selected.SetActive(bSelectNow);
				}	
				else{
					UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_818"), 0);
				}				
			}
		}
		else{
			selectedIDs.Remove(item.glyphId);
			item.selected.SetActive(bSelectNow);
		}
		RefreshUI();
	}

	public void ChooseGlyphFragment(GlyphFragmentListItem item){
		Logger.Log("glyph fragment chosen: " + item.glyphFragmentGid);
		bool bSelectNow = !item.selected.activeSelf;
		if(bSelectNow){
			if(!selectedIDs.Contains(item.glyphFragmentGid))
			{
				if(selectedIDs.Count < MaxSelectionCount){
					selectedIDs.Add(item.glyphFragmentGid);
					item.selected.SetActive(bSelectNow);
				}	
				else{
					UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_818"), 0);
				}				
			}
		}
		else{
			selectedIDs.Remove(item.glyphFragmentGid);
			item.selected.SetActive(bSelectNow);
		}
		RefreshUI();
	}
}
