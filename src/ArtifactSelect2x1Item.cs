/*
 * Same row of artifact cells as the three-column variant, but with a fixed count of two and
 * redrawing deferred to Update. PushData only stores the array and sets needsRefreshUI, so several
 * pushes in one frame redraw once in the next Update, which also flags the grid to reposition.
 * Awake clears the grid and clones Item twice, so Item must be set by then.
 */
using UnityEngine;
using LittleEmpire2.UnityEx;

[RequireComponent(typeof(UIGrid))]
public class ArtifactSelect2x1Item : MonoBehaviour
{
    private const int ColumnNum = 2;
    public ArtifactListItem Item;

    private UIGrid                              grid;
    private ArtifactListItem[]                  itemSet;
    private ArtifactListItem.ArtifactListItemData[] dataSet;
    private bool                                needsRefreshUI;


    /***************Old Class From Here********************/
    void Awake()
    {
        XDataArtifactSelect2x1Item xdata = GetComponent<XDataArtifactSelect2x1Item>();
        if(xdata != null)
        {
            this.enabled = xdata.enabled;
            if(xdata.Item != null)
            {
                this.Item = xdata.Item.gameObject.GetComponent<ArtifactListItem>();
                if(this.Item == null)
                    this.Item = xdata.Item.gameObject.AddComponent<ArtifactListItem>();
            }
        }
        
        
        grid = this.GetComponent<UIGrid>();
        grid.gameObject.RemoveAllChildren();

        itemSet = new ArtifactListItem[ColumnNum];
        for (int i = 0; i < itemSet.Length; i++)
        {
            itemSet[i] = NGUITools.AddChild(grid.gameObject, Item.gameObject).GetComponent<ArtifactListItem>();
        }

        // If PushData ran before Awake, the stored data is drawn on the first Update.
        needsRefreshUI = dataSet != null;
    }

    void Update()
    {
        if (needsRefreshUI)
        {
            RefreshUI();
            needsRefreshUI = false;
            grid.repositionNow = true;
        }
    }

	
	void RefreshUI() {
        int i = 0;
        // Cells fill in order until a null entry or the end of the array; e.g. [a, null] shows one
        // cell and hides the second.
        for (; dataSet != null && i < dataSet.Length && dataSet[i] != null; i++)
        {
		    itemSet[i].gameObject.SetActive(true);
            itemSet[i].PushData(dataSet[i]);
        }
        
        for (; i < itemSet.Length; i++)
        {
            itemSet[i].gameObject.SetActive(false);
        }
	}
	
	public void PushData(object dataObj) {
		dataSet = dataObj as ArtifactListItem.ArtifactListItemData[];
        needsRefreshUI = true;
	}
}
