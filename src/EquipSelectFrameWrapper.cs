/*
 * Runs a multi-select equipment picker. It keeps a list of up to MaxSelectionCount ids, chosen
 * across several EquipListController lists, shows the count, and on confirm passes the list to a
 * callback before closing its frame. SetSelectDelegate must be called before OnConfirm, or
 * confirming only closes the frame.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LittleEmpire2;


public partial class EquipSelectFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// ChooseEquip refuses a new selection once this many ids are held.
    /// </summary>
    public const int MaxSelectionCount = 6;

    public EquipListController[] equipListControllers;
    public UILabel SelectedCountLabel;

    private Action<List<long>> onSelect;
    /// <summary>
    /// OnConfirm hands the callback this same list object, not a copy.
    /// </summary>
    private List<long> selectedIDs = new List<long>();

    void Start()
    {
        RefreshUI();
    }

    /// <summary>
    /// Copies the ids into the frame's own list, then pushes the same ids to every controller so
    /// their highlights match.
    /// </summary>
    private void SetSelectedIDs(List<long> selectedIDs)
    {
        this.selectedIDs.Clear();
        this.selectedIDs.AddRange(selectedIDs);
        foreach (var controller in equipListControllers)
        {
            controller.SetSelected(selectedIDs);
        }
    }

    private void RefreshUI()
    {
        // With two picks the label reads the translated text, then ": 2/6".
        SelectedCountLabel.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_722") + ": " + this.selectedIDs.Count + "/" + MaxSelectionCount;
    }

    public void ChooseEquip(EquipItem item)
    {
        Logger.Log("Equip chosen: " + EquipItem.currentSelectId);
        // The toggle direction comes from the cell's current state. A new pick when the list is
        // full leaves the cell unselected and shows a toast. An id already in the list is only
        // marked again, so duplicates never enter. Deselecting removes the id.
        var willSelect = !item.IsSelected;
        var itemID = item.gameItem.ViewEquip.id;
        if (willSelect)
        {
            if (!selectedIDs.Contains(itemID))
            {
                if (selectedIDs.Count < MaxSelectionCount)
                {
                    item.SetSelected(true);
                    selectedIDs.Add(itemID);
                }
                else
                {
                    item.SetSelected(false);
                    UICommon.ShowToast(LittleEmpire2.MultilanguageMgr.GetMutiText("text_818"));
                }
            }
            else
            {
                item.SetSelected(true);
            }
        }
        else
        {
            item.SetSelected(false);
            selectedIDs.Remove(itemID);
        }
        RefreshUI();
    }

	

	public void SetSelectDelegate(Action<List<long>> onSelect)
    {
        this.onSelect = onSelect;
    }
    public void OnConfirm()
    {
        if(onSelect != null)
        {
            onSelect(selectedIDs);
        }
        LittleEmpire2.App.Game.GUIFrameMgr.DeActive((int)GameFrameID.EquipSelectFrame);
    }


    void Awake()
    {
        var _data = GetComponent<XDataEquipSelectFrameWrapper>();
        if (_data != null)
        {
            enabled = _data.enabled;
            // The array has the source's length; a null source entry leaves a null controller at
            // that index.
            equipListControllers = new EquipListController[_data.equipListControllers.Length];
            for (int i = 0; i < _data.equipListControllers.Length; i++)
            {
                if (_data.equipListControllers[i] != null)
                {
                    equipListControllers[i] = _data.equipListControllers[i].gameObject.GetComponent<EquipListController>();
                    if (equipListControllers[i] == null)
                    {
                        equipListControllers[i] = _data.equipListControllers[i].gameObject.AddComponent<EquipListController>();
                    }
                }
            }
            SelectedCountLabel = _data.SelectedCountLabel;
        }
    }
}
