/*
 * Shows bag entries in a fixed set of slots: slot i shows entry i, and slots past the end of the
 * list are hidden.
 */
using UnityEngine;
using System;
using LittleEmpire2.GameLogic.UI;

public class BagListItemContainer : MonoBehaviour {

	public GameObject[] Items;
	
	void InitiateByData(System.Object data){
		System.Collections.Generic.List<BagSortItem> DataList = (System.Collections.Generic.List<BagSortItem>)data;
		for(int i = 0; i < Items.Length; i++){
			if(i < DataList.Count){
				Items[i].SetActive(true);
				Items[i].GetComponent<BagItem>().RefreshItem(DataList[i].gid, DataList[i].count, DataList[i].view);
			}
			else {
				Items[i].SetActive(false);
			}
		}
		// Turning the object off and then on again makes Unity run its components' OnDisable and
		// OnEnable after the slots change.
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}
	void Awake () {
		XDataBagListItemContainer xDataComponent = this.GetComponent<XDataBagListItemContainer>();
		if(xDataComponent != null)
		{
			this.enabled = xDataComponent.enabled;
			Items = xDataComponent.Items;
		}
	}
}
