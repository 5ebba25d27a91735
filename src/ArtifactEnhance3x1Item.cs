/*
 * Lays out one row of artifact list cells inside an NGUI grid. Awake copies settings from an
 * XDataArtifactEnhance3x1Item when present, clears the grid and clones the Item template ColumnNum
 * times, so ColumnNum and Item must be final before Awake. PushData then fills the cells in order,
 * hides the rest and flags the grid to reposition.
 */
using LittleEmpire2.UnityEx;
using UnityEngine;

[RequireComponent(typeof(UIGrid))]
public class ArtifactEnhance3x1Item : MonoBehaviour
{
    public int                  ColumnNum = 3;
    public ArtifactListItem     Item;

    private UIGrid                              grid;
    private ArtifactListItem[]                  itemSet;
    private ArtifactListItem.ArtifactListItemData[] dataSet;
    private bool                                needsRefreshUI;


    /***************Old Class From Here********************/
    void Awake()
    {
        XDataArtifactEnhance3x1Item xdata = GetComponent<XDataArtifactEnhance3x1Item>();
        if(xdata != null)
        {
            this.enabled = xdata.enabled;
            if(xdata.Item != null)
            {
                this.Item = xdata.Item.gameObject.GetComponent<ArtifactListItem>();
                if(this.Item == null)
                    this.Item = xdata.Item.gameObject.AddComponent<ArtifactListItem>();
            }
            this.ColumnNum = xdata.ColumnNum;
        }
        
        
        grid = this.GetComponent<UIGrid>();
        grid.gameObject.RemoveAllChildren();

        itemSet = new ArtifactListItem[ColumnNum];
        for (int i = 0; i < itemSet.Length; i++)
        {
            // Each clone becomes a child of the grid, which is what the grid repositions.
            itemSet[i] = NGUITools.AddChild(grid.gameObject, Item.gameObject).GetComponent<ArtifactListItem>();
        }

        needsRefreshUI = dataSet != null;
    }

	void RefreshUI() {
        int i = 0;
        // Filling stops at the first null entry or the end of dataSet; with ColumnNum 3 and data
        // [a, null, c], only the first cell shows and c is never drawn. dataSet may hold no more
        // leading non-null entries than there are cells.
        for (; dataSet != null && i < dataSet.Length && dataSet[i] != null; i++)
        {
		    itemSet[i].gameObject.SetActive(true);
            itemSet[i].PushData(dataSet[i]);
        }
        
        // i carries on from where filling stopped, so every remaining cell is hidden.
        for (; i < itemSet.Length; i++)
        {
            itemSet[i].gameObject.SetActive(false);
        }
	}
	
	public void PushData(object dataObj) {
		// Any argument that is not an ArtifactListItemData array leaves dataSet null, and
		// RefreshUI then hides every cell.
		dataSet = dataObj as ArtifactListItem.ArtifactListItemData[];

		RefreshUI();

        grid.repositionNow = true;
	}

}
