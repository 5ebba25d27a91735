/*
 * Holds a tab grid, a single-tab object, an infinite list populator and an item template from the
 * inspector, and binds with CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataArtifactSingleListWrapper : MonoBehaviour
{ 
    public UIGrid TabList;
    public GameObject OnlyOneTab;
    /// <summary>
    /// Null unless linked in the inspector.
    /// </summary>
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator ArtifactList;
    public GameObject ArtifactItem;

    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
