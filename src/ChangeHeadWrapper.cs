/*
 * Fills an avatar picker with two lists. Icon entries go under Grid and hero head entries go under
 * HeroGrid; each is cloned from its own template, initialised by SendMessage, and stored in its
 * own dictionary keyed by its config. HeadItemClear destroys both lists. SetHeroHeadPos moves the
 * hero section and its backing down by a number of rows.
 */
using System.Collections.Generic;
using UnityEngine;

using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

using view;
using config;
using userconfigs;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;

public class ChangeHeadWrapper : MonoBehaviour
{
	public GameObject Grid;
	public GameObject HeadItemObj;
	public GameObject Desc;
    public GameObject HeroGrid;
    public GameObject HeroBack;
    public GameObject HeroHeadItemObj;
	public Dictionary<PBIconConf, GameObject> Objs = new Dictionary<PBIconConf,GameObject>();
	
    public Dictionary<PBWarriorItemConf,GameObject> HeroObjs = new Dictionary<PBWarriorItemConf,GameObject>();

	void Awake()
	{
		// Awake copies references only; Objs and HeroObjs always stay the dictionaries created on
		// this component.
		XDataChangeHeadWrapper XData = GetComponent<XDataChangeHeadWrapper>();
		if(XData != null)
		{
			enabled = XData.enabled;
			Grid = XData.Grid;
			HeadItemObj = XData.HeadItemObj;
			Desc = XData.Desc;
			HeroGrid = XData.HeroGrid;
			HeroBack = XData.HeroBack;
			HeroHeadItemObj = XData.HeroHeadItemObj;
		}
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
	private void HeadItemClear()
	{
		// When there are no icon entries the method returns early, so hero entries are not cleared
		// in that case either.
		if( Objs.Count == 0 )
			return;
		
		foreach(GameObject Elem in Objs.Values)
		{
			Destroy(Elem);
		}
		
		Objs.Clear();		
        
        foreach(GameObject Elem in HeroObjs.Values)
		{
			Destroy(Elem);
		}
		
		HeroObjs.Clear();	
	}
	
	private void AddHeadItem(PBIconConf Conf)
	{
		GameObject NewItem = Instantiate(HeadItemObj);
		NewItem.SetActive(true);
		
		NewItem.transform.parent = Grid.transform;
		NewItem.transform.localPosition = Vector3.zero;
        NewItem.transform.localScale = Vector3.one;
	
		// Each config object is also the dictionary key, so adding the same config twice makes Add
		// throw.
		NewItem.SendMessage("InitHeadItemInfo", Conf);
		UIGrid GridCom =  Grid.GetComponent<UIGrid>();
		GridCom.repositionNow = true;
		Objs.Add(Conf,NewItem);	
	}
    
    private void AddHeroHeadItem(PBWarriorItemConf Conf)
    {
        GameObject NewItem = Instantiate(HeroHeadItemObj);
		NewItem.SetActive(true);
		
		NewItem.transform.parent = HeroGrid.transform;
		NewItem.transform.localPosition = Vector3.zero;
        NewItem.transform.localScale = Vector3.one;
	
		NewItem.SendMessage("InitHeroHeadItemInfo", Conf);
		// This local named Grid hides the Grid field and refers to HeroGrid's layout component.
		UIGrid Grid =  HeroGrid.GetComponent<UIGrid>();
		Grid.repositionNow = true;
		HeroObjs.Add(Conf,NewItem);	
    }
    
    private void SetHeroHeadPos(int Row)
    {
        // Each row is treated as 200 units tall. For Row 2, PosY is -400, so HeroBack goes to -400
        // and HeroGrid to -470, 70 units lower.
        int PosY = -Row*200;
        HeroGrid.transform.localPosition = new Vector3(HeroGrid.transform.localPosition.x,PosY - 70,HeroGrid.transform.localPosition.z);
		HeroBack.transform.localPosition = new Vector3(HeroBack.transform.localPosition.x,PosY,HeroBack.transform.localPosition.z);
	}
}
