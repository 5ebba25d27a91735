/*
 * Holds a set of gem types and counts chosen for decomposition, shows them in a fixed row of
 * slots, and sends them to the server as one decompose request. The selection arrives from outside
 * through SetSelection, with the static ActiveInstance as the way to reach this frame. Slot taps
 * open the gem select frame, remove buttons drop one type, and RefreshUI redraws the slots after
 * every change. The slot arrays are parallel, so index i of each one refers to the same slot.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using config;
using view;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;

public class GemDecomposeFrameWrapper : MonoBehaviour
{
    public UIButton[] SlotButtons;
    public UISprite[] GemIcons;
    public UISprite[] EmptyIcons;
    public GemIconCountItem[] GemSlots;

    public UILabel[] GemNameLabels;

    /// <summary>
    /// Set from the tapped slot button; if no button matches UIButton.current, it ends up equal to
    /// SlotButtons.Length.
    /// </summary>
    private int selectedIndex;
    /// <summary>
    /// Null until the first SetSelection call. RefreshUI treats null as "show every slot empty".
    /// </summary>
    private Dictionary<GlobalType, int> selectedDict;

    public static GemDecomposeFrameWrapper ActiveInstance { get; private set; }

    /// <summary>
    /// Set when the object is constructed and reset to null in OnDestroy, so it refers to the
    /// latest constructed instance until that one is destroyed.
    /// </summary>
    public GemDecomposeFrameWrapper()
    {
        ActiveInstance = this;
    }

    /// <summary>
    /// Returns the same dictionary object, not a copy, so changes made through it show here too.
    /// </summary>
    public Dictionary<GlobalType, int> SelectedDict { get { return selectedDict; } }

    void Start()
    {
        RefreshUI();
    }

    void OnDestroy()
    {
        ActiveInstance = null;
    }

    public void OnSlotBtn()
    {
        DataSysUser user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        if (user.ViewUser.gem.Count == 0)
        {
            // Toast - 分解列表无可分解物品.
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1082"), 0);
            return;
        }

        selectedIndex = 0;
        while (selectedIndex < SlotButtons.Length && SlotButtons[selectedIndex] != UIButton.current) { ++selectedIndex; }

        App.Game.GUIFrameMgr.Active((int)GameFrameID.GemSelectFrame);
    }

    public void OnRemoveBtn()
    {
        int index = 0;
        // Finds the slot whose button is the grandparent of the pressed remove button. This
        // assumes the remove button is nested two levels under a slot button and that a match
        // exists; otherwise index reaches SlotButtons.Length and GemSlots[index] throws.
        while (index < SlotButtons.Length && SlotButtons[index].transform != UIButton.current.transform.parent.parent) { ++index; }

        GlobalType typeToRemove = GemSlots[index].GemType;
        selectedDict.Remove(typeToRemove);
        RefreshUI();
    }

    public void OnDecomposeBtn()
    {
        Logger.LogCyan("On Decompose Button click.");
        if (selectedDict == null || selectedDict.Count == 0)
        {
            // Toast - 请选中要分解的物品.
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1041"), 0);
            return;
        }

        // Keys and values of one Dictionary enumerate in the same order, so the two lists line up
        // as type and count pairs.
        HttpItemSender.SendGemDecomposeRequest(selectedDict.Keys.Select(e => (int)e).ToList(), selectedDict.Values.ToList(), (success, reward) =>
        {
            if (success)
            {
                // Toast - 分解成功, 获得奖励xxx.
                UICommon.ShowCommonDlg(string.Format(MultilanguageMgr.GetMutiText("text_1026"), reward.count), true);

                // Clears the very dictionary passed to SetSelection, so the caller that supplied
                // it also sees it empty.
                selectedDict.Clear();
                RefreshUI();
            }
        });
    }

    public void OnStoreBtn()
    {
        MysteryShopFrame.Instance.ClearDataMask();
        MysteryShopFrame.Instance.IsCrusadeShop = true;
        App.Game.GUIFrameMgr.Active((int)GameFrameID.MysteryShopFrame);
    }

    public void OnInfoBtn()
    {
        DescriptionDialogFrame.Instance.ShowDescriptionDialog(MultilanguageMgr.GetMutiText("text_1024"), string.Empty);
    }

    public void SetSelection(Dictionary<GlobalType, int> selectedDict)
    {
        this.selectedDict = selectedDict;
        RefreshUI();
    }
    private void RefreshUI()
    {
        if (selectedDict != null)
        {
            // Works on a copy because matched entries are removed as slots claim them; removing
            // from selectedDict itself would drop the player's selection.
            Dictionary<GlobalType, int> selectedCopy = new Dictionary<GlobalType, int>(selectedDict);
            // First pass: a visible slot whose type is still selected gets its count updated; a
            // visible slot whose type is gone is emptied. For example, with {A:3, B:1}, slot 0
            // showing A:2 and slot 1 showing C, slot 0 becomes A:3 and slot 1 is hidden.
            for (int slotIndex = 0; slotIndex < GemSlots.Length; ++slotIndex)
            {
                if (GemIcons[slotIndex].gameObject.activeSelf)
                {
                    GemIconCountItem itemInfo = GemSlots[slotIndex];
                    int count;
                    if (selectedCopy.TryGetValue(itemInfo.GemType, out count))
                    {
                        if (itemInfo.Count != count)
                        {
                            itemInfo.Count = count;
                        }
                        selectedCopy.Remove(itemInfo.GemType);
                    }
                    else
                    {
                        GemIcons[slotIndex].gameObject.SetActive(false);
                        EmptyIcons[slotIndex].gameObject.SetActive(true);
                    }
                }
            }
            // Second pass: empty slots, including ones just emptied, take the leftover types in
            // the dictionary's enumeration order. Continuing the example, B:1 fills slot 1. Types
            // left over once the slots run out are not shown.
            for (int slotIndex = 0; slotIndex < GemSlots.Length && selectedCopy.Count > 0; ++slotIndex)
            {
                if (!GemIcons[slotIndex].gameObject.activeSelf)
                {
                    var pair = selectedCopy.Keys.GetEnumerator();
                    pair.MoveNext();
                    var newInfo = pair.Current;
                    GemIcons[slotIndex].gameObject.SetActive(true);
                    EmptyIcons[slotIndex].gameObject.SetActive(false);
                    GemSlots[slotIndex].GemType = newInfo;
                    GemSlots[slotIndex].Count = selectedCopy[newInfo];
                    GemNameLabels[slotIndex].text = newInfo.GetName();
                    selectedCopy.Remove(newInfo);
                }
            }
        }
        else
        {
            for (int i = 0; i < GemSlots.Length; ++i)
            {
                GemIcons[i].gameObject.SetActive(false);
                EmptyIcons[i].gameObject.SetActive(true);
            }
        }
    }

    void Awake()
    {
        XDataGemDecomposeFrameWrapper xData = GetComponent<XDataGemDecomposeFrameWrapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            this.SlotButtons = xData.SlotButtons;
            this.GemIcons = xData.GemIcons;
            this.EmptyIcons = xData.EmptyIcons;
            // A null entry in xData.GemSlots leaves a null slot here. A non-null entry reuses that
            // object's GemIconCountItem, or adds one if it has none.
            this.GemSlots = new GemIconCountItem[xData.GemSlots.Length];
            for (int i = 0; i < xData.GemSlots.Length; ++i)
            {
                if (xData.GemSlots[i] != null)
                {
                    GemSlots[i] = xData.GemSlots[i].gameObject.GetComponent<GemIconCountItem>();
                    if (GemSlots[i] == null) { GemSlots[i] = xData.GemSlots[i].gameObject.AddComponent<GemIconCountItem>(); }
                }
            }
            this.GemNameLabels = xData.GemNameLabels;
        }
    }
}
