/*
 * Keeps a scrollable grid of upgrade items, with one cloned item per SoldierUpgradeInfo tracked in
 * Objs. AddSoldierUpgradeItem clones the template under Grid, sends it InitSoldierUpgradeItem with
 * the info, flags the grid for repositioning and resets the parent scroll view.
 * SoldierUpgradeItemClear destroys all items and empties the map.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;

public class SoldierUpgradeFrameWapper : MonoBehaviour 
{
    public GameObject Grid;
    public GameObject SoldierUpgradeItemObj;
    /// <summary>
    /// Dictionary.Add throws if the same info is added twice.
    /// </summary>
    public Dictionary<SoldierUpgradeInfo, GameObject> Objs = new Dictionary<SoldierUpgradeInfo, GameObject>();
	// Use this for initialization
	void Start () 
    {

    }

    // Update is called once per frame
    void Update() 
    {

    }

    private void SoldierUpgradeItemClear()
    {
        if (Objs.Count == 0)
        {
            return;
        }
        else
        {
            foreach (var item in Objs.Values)
            {
                UnityEngine.Object.Destroy(item);
            }
            Objs.Clear();
        }
    }
    private void AddSoldierUpgradeItem(SoldierUpgradeInfo Info)
    {
        GameObject Item = UnityEngine.Object.Instantiate(SoldierUpgradeItemObj);
        Item.SetActive(true);
        Item.transform.parent = Grid.transform;
        Item.transform.localPosition = Vector3.zero;
        Item.transform.localScale = Vector3.one;

        // The receiver is found by the method name string, so renaming InitSoldierUpgradeItem
        // breaks this call without any compile error.
        Item.SendMessage("InitSoldierUpgradeItem", Info);

        UIGrid UG = Grid.GetComponent<UIGrid>();
        UG.repositionNow = true;
        Objs.Add(Info, Item);

        // Grid's parent must hold a UIScrollView for ResetPosition to be reached.
        UIScrollView UV = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
        UV.ResetPosition();
    }
    //Awake
    private void Awake()
    {
        XDataSoldierUpgradeFrameWapper xData = base.GetComponent<XDataSoldierUpgradeFrameWapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;

            this.Grid = xData.Grid;
            this.SoldierUpgradeItemObj = xData.SoldierUpgradeItemObj;
        }
    }
}
