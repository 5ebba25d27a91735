/*
 * Keeps a scrollable grid of soldier items, with one cloned item per SoldierRecruitmentInfo
 * tracked in Objs. AddSoldierItem clones the template, parents it under Grid, sends it the info,
 * flags the grid for repositioning and resets the parent scroll view. SoldierItemClear destroys
 * every item and empties the map. Awake copies Grid and the template from XData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;

public class SoldierListWapper : MonoBehaviour 
{
    public GameObject Grid;
    public GameObject SoldierItemObj;
    /// <summary>
    /// Keys are the info objects themselves; because Dictionary.Add throws on a duplicate key,
    /// adding the same info twice throws after the clone is made.
    /// </summary>
    public Dictionary<SoldierRecruitmentInfo, GameObject> Objs = new Dictionary<SoldierRecruitmentInfo, GameObject>();
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
    void Update()
    {
	
	}

    private void SoldierItemClear()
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
    private void AddSoldierItem(SoldierRecruitmentInfo Info)
    {
        GameObject Item = UnityEngine.Object.Instantiate(SoldierItemObj);
        Item.SetActive(true);
        Item.transform.parent = Grid.transform;
        Item.transform.localPosition = Vector3.zero;
        Item.transform.localScale = Vector3.one;
        
        // SendMessage calls InitSoldierItem by name on the clone's components, so the receiving
        // method must keep that exact name.
        Item.SendMessage("InitSoldierItem", Info);
        
        UIGrid UG = Grid.GetComponent<UIGrid>();
        UG.repositionNow = true;
        Objs.Add(Info, Item);

        // Grid's direct parent must carry a UIScrollView, or this lookup returns null.
        UIScrollView UV = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
        UV.ResetPosition();
    }


    //Awake
    private void Awake()
    {
        XDataSoldierListWapper xData = base.GetComponent<XDataSoldierListWapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;

            this.Grid           = xData.Grid;
            this.SoldierItemObj = xData.SoldierItemObj;
        }
    }
}
