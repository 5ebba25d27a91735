/*
 * Keeps a list of box items under a UIGrid, with one instantiated copy of BoxItemObj per LogicObj,
 * tracked in Objs so each can be destroyed by key. Deleting an item also removes its LogicObj from
 * the buildings data's ObjsInBag; Clear only destroys the views.
 */
using UnityEngine;
using System.Collections.Generic;

using rpc;
using config;
using view;

using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.LogicObjs;
using LBE.Data;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class CityMainUIWrapper : MonoBehaviour 
{
   	public GameObject BoxItemObj;
	public GameObject Grid;
	public Dictionary<LogicObj, GameObject> Objs = new Dictionary<LogicObj, GameObject>();

	void Clear() 
	{
		if(Objs.Count == 0)
		{
			return;
		}
		foreach(GameObject go in Objs.Values)
		{
			Destroy(go);
		}
		Objs.Clear();
	}

	void AddBoxItem(LogicObj Obj)
	{
		GameObject go = Instantiate(BoxItemObj);
		go.SetActive(true);
		// Assigning parent keeps the world transform, so local position and scale are reset
		// afterwards to seat the copy in the grid.
		go.transform.parent = Grid.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		// RequireReceiver logs an error if the copy has no InitBoxItemID handler.
		go.SendMessage("InitBoxItemID", Obj, SendMessageOptions.RequireReceiver);
		UIGrid uiGrid = Grid.GetComponent<UIGrid>();
		uiGrid.repositionNow = true;
		// Dictionary.Add throws if the same LogicObj is added twice.
		Objs.Add(Obj,go);

		// This call expects the grid's parent to hold the UIScrollView; ResetPosition moves the
		// list back to its start.
		UIScrollView sv = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
		sv.ResetPosition();
	}

	void DeleteBoxItem(LogicObj Obj)
	{
		if(Objs.Count == 0)
		{
			return;
		}
		if(Objs.ContainsKey(Obj))
		{
			Destroy(Objs[Obj]);
			Objs.Remove(Obj);
			if(Obj != null)
			{
				var bd = (DataSysBuildings)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS);
				bd.ObjsInBag.Remove(Obj);
			}
		}
	}

    void Awake()
    {
        var xData = this.GetComponent<XDataCityMainUIWrapper>();

        if (null != xData)
        {
            enabled = xData.enabled;
           	BoxItemObj = xData.BoxItemObj;
			Grid = xData.Grid;
        }
    }
}
