/*
 * Renders one row of gem entries inside a UIGrid by cloning a GemListItem template. SetItemData
 * takes a list of GemItemData, reuses clones from earlier calls, creates new ones as needed and
 * hides leftovers. Awake resolves the template from a sibling XDataGemItem2x1, adding a
 * GemListItem if missing, and caches the UIGrid that RequireComponent guarantees.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UIGrid))]
public class GemItem2x1 : MonoBehaviour {

    public GemListItem itemTemplate;

    private UIGrid grid;

    private List<GemListItem> gemListItems = new List<GemListItem>();

    void Awake()
    {
        XDataGemItem2x1 xdata = GetComponent<XDataGemItem2x1>();

        if (null != xdata)
        {
            this.enabled = xdata.enabled;
    
            if (null != xdata.itemTemplate)
            {
                this.itemTemplate = xdata.itemTemplate.gameObject.GetComponent<GemListItem>();
                if(null == this.itemTemplate)
			    {
				    this.itemTemplate = xdata.itemTemplate.gameObject.AddComponent<GemListItem>();
			    }
            }
        }

        grid = GetComponent<UIGrid>();
    }

	void Start () {
	
	}

    public void SetItemData(object dataObj)
    {
        List<GemListController.GemItemData> data = (List<GemListController.GemItemData>)dataObj;

        // Existing clones are reused and new ones added only when data grows. Extra clones from a
        // longer earlier row are hidden.
        for (int i = 0; i < data.Count; i++)
        {
            GemListItem gemItem;
            if (i < gemListItems.Count)
            {
                gemItem = gemListItems[i];
                gemItem.gameObject.SetActive(true);
                gemItem.SetData(data[i]);
            }
            else	//	create clone
            {
                // The clone is parented under the grid, and SetActive(true) makes it visible
                // whatever the template's own active state.
                GameObject cloneObj = NGUITools.AddChild(grid.gameObject, itemTemplate.gameObject);
                cloneObj.SetActive(true);
                gemItem = cloneObj.GetComponent<GemListItem>();
                gemItem.SetData(data[i]);
                gemListItems.Add(gemItem);
				// Only new clones trigger a reposition; reused clones keep their grid positions.
				grid.repositionNow=true;
            }
        }
        for (int i = data.Count; i < gemListItems.Count; i++)
        {
            gemListItems[i].gameObject.SetActive(false);
        }
    }
}
