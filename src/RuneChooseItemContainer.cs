/*
 * Fills a fixed set of slots from a list of rune ids. Slot i refreshes its RuneChooseItem with id
 * i, and slots past the list's end are hidden. Ids past the slot count are ignored, and the
 * container's object is toggled off and on afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class RuneChooseItemContainer : UnityEngine.MonoBehaviour {
    public GameObject[] Items;

    private void InitiateByData(object data) {
        var lists = (List<int>)data;
        for (int i = 0; i < Items.Length; i++) {
            if (i < lists.Count) {
                Items[i].SetActive(true);
                Items[i].GetComponent<RuneChooseItem>().RefreshChooseItem(lists[i]);
            } else {
                Items[i].SetActive(false);
            }
        }
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    private void Awake() {
        var orign = GetComponent<XDataRuneChooseItemContainer>();
        if (orign != null) {
            enabled = orign.enabled;
            Items = orign.Items;
           
        }
    }
}
