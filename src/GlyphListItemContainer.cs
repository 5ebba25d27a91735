/*
 * Fills one row of a glyph list. GlyphListItemContainerData carries either glyphs or glyph
 * fragments. InitiateByData hides every slot in GlyphItems, then shows and fills one slot for each
 * entry of the list that useType selects. When ListRoot carries a GlyphSelectFrameWrapper, each
 * item first receives its selectedIDs, so selection state is in place before Init runs. Awake
 * copies the slots, useType and ListRoot from XDataGlyphListItemContainer.
 */
using LittleEmpire2.GameLogic.UI;
using System.Collections.Generic;
using UnityEngine;
using view;

public class GlyphListItemContainerData
{
    /// <summary>
    /// Both lists start empty; InitiateByData reads only the one that matches useType.
    /// </summary>
    public List<PBViewGlyph> glyphs = new List<PBViewGlyph>();
    public List<PBViewGlyphFragment> glyphsFragments = new List<PBViewGlyphFragment>();
}

public class GlyphListItemContainer : MonoBehaviour
{

    public GameObject[] GlyphItems;

    public GameObject ListRoot;
    public XDataGlyphListItemContainer.UseType useType;

    #region 重构后的代码
    private void InitiateByData(object data)
    {
        // The explicit cast throws InvalidCastException for any other object type.
        GlyphListItemContainerData listContainerData = (GlyphListItemContainerData)data;

        GlyphSelectFrameWrapper glyphSelectFrameWrapper = null;
        if (ListRoot != null)
        {
            glyphSelectFrameWrapper = ListRoot.GetComponent<GlyphSelectFrameWrapper>();
        }

        //隐藏所有的
        for (int i = 0; i < GlyphItems.Length; i++)
        {
            // Hiding every slot first clears slots left from earlier data. For example, a row that
            // showed 5 items and now gets 3 leaves the last two hidden.
            GlyphItems[i].SetActive(false);
        }

        if (useType == XDataGlyphListItemContainer.UseType.Glyph)
        {
            for (int i = 0; i < listContainerData.glyphs.Count; i++)
            {
                GlyphItems[i].SetActive(true);
                GlyphListItem listItem = GlyphItems[i].GetComponent<GlyphListItem>();
                if (glyphSelectFrameWrapper != null)
                {
                    // Selection is applied before Init so that the item draws with its selected
                    // state.
                    listItem.InitSelected(glyphSelectFrameWrapper.selectedIDs);
                }
                listItem.Init(listContainerData.glyphs[i]);

            }
        }
        else if (useType == XDataGlyphListItemContainer.UseType.GlyphFragment)
        {
            for (int i = 0; i < listContainerData.glyphsFragments.Count; i++)
            {
                GlyphItems[i].SetActive(true);
                GlyphFragmentListItem listItem = GlyphItems[i].GetComponent<GlyphFragmentListItem>();
                if (glyphSelectFrameWrapper != null)
                {
                    listItem.InitSelected(glyphSelectFrameWrapper.selectedIDs);
                }
                listItem.Init(listContainerData.glyphsFragments[i]);
            }
        }
    }

    private void Awake()
    {
        XDataGlyphListItemContainer xdata = GetComponent<XDataGlyphListItemContainer>();
        if (xdata != null)
        {
            enabled = xdata.enabled;
            GlyphItems = xdata.GlyphItems;
            useType = xdata.useType;
            ListRoot = xdata.ListRoot;
        }
    }
    #endregion
}
