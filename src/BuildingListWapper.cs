/*
 * Manages a scrolling list of building icons in an NGUI grid and three tab toggles. Item objects
 * are cloned from a template, parented under the grid and tracked in Objs by their
 * BuildingCreateInfo, so they can be shown, hidden or destroyed together. Repositioning is
 * deferred: RepositionNow resets a frame counter, and Update counts it up to 3 before telling the
 * grid to lay out again and snapping the parent scroll view back. Awake may first replace every
 * serialized reference with the ones held by an XDataBuildingListWapper on the same object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using LittleEmpire2.Base.ResMgr;
using config;


public class BuildingListWapper : MonoBehaviour
{

    public GameObject Grid;
    public GameObject BuildingItemObj;
    public GameObject TabBase;
    public GameObject TabBarrack;
    public GameObject TabOrnament;

    /// <summary>
    /// Frame counter for the deferred reposition; -1 means idle. Because it starts at 0, a
    /// reposition also runs on the third Update after the component begins updating.
    /// </summary>
    private int Count = 0;

    /// <summary>
    /// AddBuildingItem throws on a key that is already present, and Hide/ShowBuildingItem throw
    /// KeyNotFoundException for a key that was never added.
    /// </summary>
    public Dictionary<BuildingCreateInfo, GameObject> Objs = new Dictionary<BuildingCreateInfo, GameObject>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Example: after RepositionNow sets 0, Update counts 1, 2, 3 over three frames,
        // repositions on the third and parks the counter at -1.
        if (Count == -1)
            return;

        Count++;
        if (Count >= 3)
        {
            UpdateRepositionNow();
            Count = -1;
        }
    }

    /// <summary>
    /// Checks only the base tab and unchecks the other two; the Tab2 and Tab3 variants differ only
    /// in which toggle gets true.
    /// </summary>
    public void BuildingListTab1Show()
    {
        UIToggle Tog = TabBase.GetComponent<UIToggle>();
        Tog.value = true;
        Tog = TabBarrack.GetComponent<UIToggle>();
        Tog.value = false;
        Tog = TabOrnament.GetComponent<UIToggle>();
        Tog.value = false;
    }

    public void BuildingListTab2Show()
    {
        UIToggle Tog = TabBase.GetComponent<UIToggle>();
        Tog.value = false;
        Tog = TabBarrack.GetComponent<UIToggle>();
        Tog.value = true;
        Tog = TabOrnament.GetComponent<UIToggle>();
        Tog.value = false;
    }
    
    public void BuildingListTab3Show()
    {
        UIToggle Tog = TabBase.GetComponent<UIToggle>();
        Tog.value = false;
        Tog = TabBarrack.GetComponent<UIToggle>();
        Tog.value = false;
        Tog = TabOrnament.GetComponent<UIToggle>();
        Tog.value = true;
    }


    private void BuildingListClear()
    {
        if (Objs.Count == 0)
            return;

        foreach (GameObject Obj in Objs.Values)
        {
            // Destroy takes effect at the end of the frame, but clearing the dictionary below
            // drops the references at once.
            UnityEngine.Object.Destroy(Obj);
        }
        Objs.Clear();
    }

    private void AddBuildingItem(BuildingCreateInfo Info)
    {
        //建筑图标
        GameObject ObjIcon = GameObject.Instantiate(BuildingItemObj);
        ObjIcon.SetActive(true);
        // Parenting under the grid lets UIGrid lay the item out; position and scale are reset
        // because the clone keeps the template's transform values.
        ObjIcon.transform.parent = Grid.transform;
        ObjIcon.transform.localPosition = new Vector3(0, 0, 0);
        ObjIcon.transform.localScale = new Vector3(1, 1, 1);
        ObjIcon.GetComponent<BuildingItem>().InitBuildItemInfo(Info);

        Objs.Add(Info, ObjIcon);
    }

    private void HideBuildingItem(BuildingCreateInfo Info)
    {
        // The null check catches an entry whose object has already been destroyed, since Unity
        // treats destroyed objects as equal to null.
        GameObject Obj = Objs[Info];
        if (Obj != null)
        {
            Obj.SetActive(false);
        }
    }

    private void ShowBuildingItem(BuildingCreateInfo Info)
    {
        GameObject Obj = Objs[Info];
        if (Obj != null)
        {
            Obj.SetActive(true);
        }
    }

    /// <summary>
    /// Only arms the counter; the grid layout and scroll reset run in Update three frames later,
    /// not here.
    /// </summary>
    private void RepositionNow()
    {
        Count = 0;
    }

    private void UpdateRepositionNow()
    {
        UIGrid uiGrid = Grid.GetComponent<UIGrid>();
        uiGrid.repositionNow = true;

        // Expects the grid's direct parent to carry the UIScrollView.
        UIScrollView uiScrollView = (Grid.transform.parent.gameObject).GetComponent<UIScrollView>();
        uiScrollView.ResetPosition();
    }

    private void Awake()
    {
        // Awake runs before Start and Update, so the copied references are in place before the
        // first reposition.
        XDataBuildingListWapper xd = this.GetComponent<XDataBuildingListWapper>();
        if (xd != null)
        {
            this.enabled = xd.enabled;
            this.Grid = xd.Grid;
            this.BuildingItemObj = xd.BuildingItemObj;
            this.TabBase = xd.TabBase;
            this.TabBarrack = xd.TabBarrack;
            this.TabOrnament = xd.TabOrnament;
        }
    }
}
