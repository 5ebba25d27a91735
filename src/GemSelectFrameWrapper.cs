/*
 * Keeps a working selection of gem types and counts for the gem decompose screen, capped at six
 * types. Start copies the decompose frame's selection, TryUpdateItem edits that copy and redraws
 * the list, and OnConfirm hands the copy back through SetSelection and closes the frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using config;
using LittleEmpire2;
using view;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;

public class GemSelectFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Set in the constructor and reset to null in OnDestroy, so callers should check for null.
    /// </summary>
    public static GemSelectFrameWrapper ActiveInstance = null;

    private const int MaxItemCount = 6;

    public UILabel SelectionLabel;
    public UIGrid SelectionGrid;
    public GameObject GemSelectItemObj;

    private Dictionary<GlobalType, int> selectedDict = new Dictionary<GlobalType, int>();

    public GemSelectFrameWrapper()
    {
        ActiveInstance = this;
    }

    void Start()
    {
        if (GemDecomposeFrameWrapper.ActiveInstance != null &&
            GemDecomposeFrameWrapper.ActiveInstance.SelectedDict != null)
        {
            // A new dictionary is built, so edits here don't reach the decompose frame before
            // OnConfirm.
            selectedDict = new Dictionary<GlobalType, int>(GemDecomposeFrameWrapper.ActiveInstance.SelectedDict);
        }

        RefreshSelectList();
    }

    void OnDestroy()
    {
        ActiveInstance = null;
    }

    /// <summary>
    /// A count of 0 removes the type and always succeeds. Adding a new type while six are already
    /// selected returns false and skips the redraw.
    /// </summary>
    public bool TryUpdateItem(GlobalType type, int count)
    {
        bool isSuccessful = false;
        //如果数量为0，说明需要删除
        if (count == 0)
        {
            selectedDict.Remove(type);
            isSuccessful = true;
        }
        else if (selectedDict.ContainsKey(type) || selectedDict.Count < MaxItemCount)
        {
            selectedDict[type] = count;
            isSuccessful = true;
        }

        if (isSuccessful)
            RefreshSelectList();

        return isSuccessful;
    }

    private void RefreshSelectList()
    {
        SelectionLabel.text = MultilanguageMgr.GetMutiText("text_722") + " " +
            selectedDict.Count + "/" + MaxItemCount + (selectedDict.Count > 0 ? ": " : string.Empty);

        // Works on a copy so matched types can be removed; whatever remains afterwards has no item
        // in the grid yet.
        Dictionary<GlobalType, int> data = new Dictionary<GlobalType, int>(selectedDict);
        GemIconCountItem[] items = SelectionGrid.GetComponentsInChildren<GemIconCountItem>();
        foreach (GemIconCountItem item in items)
        {
            int count;
            if (data.TryGetValue(item.GemType, out count))
            {
                if (item.Count != count)
                    item.Count = count;
                data.Remove(item.GemType);
            }
            else
            {
                // Items whose type is no longer selected are destroyed, and the grid is flagged to
                // lay out again.
                Destroy(item.gameObject);
                SelectionGrid.repositionNow = true;
            }
        }
        // Creates an item from the GemSelectItemObj template for each newly selected type.
        foreach (KeyValuePair<GlobalType, int> kvp in data)
        {
            GameObject child = NGUITools.AddChild(SelectionGrid.gameObject, GemSelectItemObj);
            child.SetActive(true);

            GemIconCountItem item = child.GetComponent<GemIconCountItem>();
            item.GemType = kvp.Key;
            item.Count = kvp.Value;

            SelectionGrid.repositionNow = true;
        }
    }

    public void OnConfirm()
    {
        // Needs the decompose frame's ActiveInstance to still be set.
        GemDecomposeFrameWrapper.ActiveInstance.SetSelection(selectedDict);
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GemSelectFrame, false);
    }

    #region unity
    void Awake()
    {
        XDataGemSelectFrameWrapper wrap = GetComponent<XDataGemSelectFrameWrapper>();
        if (null != wrap)
        {
            enabled = wrap.enabled;
            SelectionLabel = wrap.SelectionLabel;
            SelectionGrid = wrap.SelectionGrid;
            GemSelectItemObj = wrap.GemSelectItemObj;
        }
    }
    #endregion
}
