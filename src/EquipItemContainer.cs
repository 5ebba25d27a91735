/*
 * Fills a fixed row of equipment slot objects from a list of UIGameItem entries, in order. Awake
 * can take the slot array and the enabled flag from an XDataEquipItemContainer on the same object.
 */
using UnityEngine;
using System.Collections.Generic;


public class EquipItemContainer : MonoBehaviour
{
    public GameObject[] Items;

    private void InitiateByData(object data)
    {
        List<UIGameItem> items = (List<UIGameItem>)data;
        for (int i = 0; i < Items.Length; ++i)
        {
            // Entries beyond the slot count are dropped. Slots beyond the entry count are hidden.
            if (i < items.Count)
            {
                Items[i].SetActive(true);
                Items[i].GetComponent<EquipItem>().RefreshItem(items[i]);
            }
            else
            {
                Items[i].SetActive(false);
            }
        }
        // Switching off and on again makes OnDisable and OnEnable run once more across this
        // hierarchy.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    private void Awake()
    {
        XDataEquipItemContainer xData = GetComponent<XDataEquipItemContainer>();
        if (xData != null)
        {
            enabled = xData.enabled;
            Items = xData.Items;
        }
    }
}
