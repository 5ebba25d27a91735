/*
 * Shows a list of ShopItemData entries in a fixed array of slot objects, turning on one slot per
 * entry and passing its configuration and bought flag to that slot's MysteryShopItem.
 */
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;

public class ShopItemData
{
    public config.PBBlackMarkerShopConf Value;
    public bool AlreadyBuy;
}

public class ShopItemContainer : MonoBehaviour {
    public GameObject[] Items;

    void Start () {
	
	}
	
	void Update () {
	
	}

    private void InitiateByData(object data)
    {
        // Entries map to slots in order, and slots past the end of the list are left as they were.
        var items = (List<ShopItemData>)data;
        int index = 0;
        foreach (var item in items)
        {
            Items[index].SetActive(true);
            Items[index].GetComponent<MysteryShopItem>().InitBlackItem(item.Value, item.AlreadyBuy);
            ++index;
        }
    }

    void Awake()
    {
        XDataShopItemContainer myType = GetComponent<XDataShopItemContainer>();
        if(myType != null)
        {
            enabled = myType.enabled;
            Items = myType.Items;
        }
    }
}
