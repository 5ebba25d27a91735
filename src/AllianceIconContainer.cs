/*
 * Shows a row of icon choices. InitiateByData takes a list of gids, fills Items in order through
 * each slot's AllianceIconItem, and hides the slots left over.
 */
using UnityEngine;
using config;
using LittleEmpire2;
using System.Collections.Generic;

public class AllianceIconContainer : MonoBehaviour {
	public GameObject[] Items;

	void InitiateByData(object data) {
        List<int> gidList = (List<int>)data;
		for(int i = 0; i < Items.Length; i ++)
		{
			// With 5 items and 3 gids, items 0 to 2 are filled and items 3 and 4 are hidden. Gids
			// beyond Items.Length are ignored.
			if(i < gidList.Count)
			{
				Items[i].SetActive(true);
				Items[i].GetComponent<AllianceIconItem>().InitIconDataByGid(gidList[i]);
			}
			else
			{
				Items[i].SetActive(false);
			}
		}
	
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }

	void Awake () 
	{
		XDataAllianceIconContainer xCom = this.GetComponent< XDataAllianceIconContainer >();
		if( null != xCom )
		{
			this.enabled = xCom.enabled;
			this.Items = xCom.Items;
		}
	}
}
