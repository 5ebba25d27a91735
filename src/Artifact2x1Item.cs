/*
 * Lays out one row of artifact list items in a UIGrid. Awake takes the item prefab from the XData
 * component and adds an ArtifactListItem to it if it has none. It then clears the grid and
 * instantiates ColumnNum copies under it. PushData takes an array of item data and fills slots in
 * order until the array ends or a null entry appears. It hides the remaining slots and asks the
 * grid to reposition.
 */
using LittleEmpire2.UnityEx;
using UnityEngine;

// 表示一排控件数
[RequireComponent(typeof(UIGrid))]
public class Artifact2x1Item : MonoBehaviour
{
    /// <summary>
    /// This is the number of slots created in Awake. The data array passed to PushData must be no
    /// longer than this, because RefreshUI indexes the slot array by data position.
    /// </summary>
    private const int ColumnNum = 2;

    public ArtifactListItem artifactListItem;
    /// <summary>
    /// 每行的控件
    /// </summary>
    private UIGrid grid;
    /// <summary>
    /// 传入的参数们
    /// </summary>
    private ArtifactListItem.ArtifactListItemData[] artifactItemDataSet;
    /// <summary>
    /// 实际显示的ui
    /// </summary>
    private ArtifactListItem[] artifactListItems;

    void Awake()
    {
        XDataArtifact2x1Item xInstance = GetComponent<XDataArtifact2x1Item>();
        if (xInstance != null)
        {
            enabled = xInstance.enabled;

            if (xInstance.artifactListItem != null)
            {
                artifactListItem = xInstance.artifactListItem.gameObject.GetComponent<ArtifactListItem>();
                if (artifactListItem == null)
                {
                    artifactListItem = xInstance.artifactListItem.gameObject.AddComponent<ArtifactListItem>();
                }
            }
        }

        grid = GetComponent<UIGrid>();

        // Any children already under the grid are removed before the slots are added.
        grid.gameObject.RemoveAllChildren();

        artifactListItems = new ArtifactListItem[ColumnNum];

        for (int i = 0; i < ColumnNum; i++)
        {
            artifactListItems[i] = NGUITools.AddChild(grid.gameObject, artifactListItem.gameObject).GetComponent<ArtifactListItem>();
        }
    }

    private void RefreshUI()
    {
        int i = 0;
        for (; i < artifactItemDataSet.Length; i++)
        {
            ArtifactListItem.ArtifactListItemData data = artifactItemDataSet[i];
            if (data != null)
            {
                artifactListItems[i].gameObject.SetActive(true);
                artifactListItems[i].PushData(data);
            }
            else
            {
                // A null entry ends the row, so that slot and every later one are hidden even if
                // later entries hold data. For example, [a, null] shows one item and hides the
                // second slot.
                break;
            }
        }
        for (; i < artifactListItems.Length; i++)
        {
            artifactListItems[i].gameObject.SetActive(false);
        }
    }

    public void PushData(object dataObj)
    {
        artifactItemDataSet = (ArtifactListItem.ArtifactListItemData[]) dataObj;
        RefreshUI();
        grid.repositionNow = true;
    }
}
