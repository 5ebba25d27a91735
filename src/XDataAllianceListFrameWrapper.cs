/*
 * Holds the widgets of a list screen: an item template, refresh and create buttons, two toggles, a
 * search input and two populators, one per toggle. All are assigned in the inspector; Awake hands
 * the runtime type name and object to CodeUpdateManager.
 */
using UnityEngine;

public class XDataAllianceListFrameWrapper : MonoBehaviour {
    public GameObject AllianceItem;
    public GameObject RefresButton;
    public GameObject CreateButton;
    public UIToggle AllianceListToggle;
    public UIToggle AllianceRankingToggle;
    public UIInput SreachAllianceName;
    /// <summary>
    /// Two populators back the two views picked by the toggles above; this class switches neither.
    /// </summary>
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator listPopulatorRandom;
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator listPopulatorRank;

    void Awake()
    {
        // Awake only runs once the object is active, so binding waits for that.
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	}

}
