/*
 * Lays out at most four friend rows side by side and fills them from a list of users, reusing row
 * objects between calls. Awake takes the template from an XDataChickenRunFriendListContainer if
 * one is attached and makes it slot 0. InitiateByData creates the missing rows on demand.
 */
using System.Collections.Generic;
using view;
using UnityEngine;

public class ChickenRunFriendListContainer : MonoBehaviour {

    public GameObject ItemObj;

    GameObject[] items;

    /// <summary>
    /// data must be a List&lt;PBViewUserSimple&gt;; users past the fourth are not shown and unused
    /// slots are hidden. Slots step 216 units along x, e.g. slot 2 sits at template x + 432.
    /// </summary>
    void InitiateByData(object data) {
        List<PBViewUserSimple> ViewUsers = (List<PBViewUserSimple>)data;
        for (int i = 0; i < items.Length; i++) {
            if (items[i] == null) {
                GameObject go = Instantiate(ItemObj);
                go.transform.parent = this.transform;
                go.transform.localPosition = new Vector3(ItemObj.transform.localPosition.x + i * 216, 0, 0);
                go.transform.localScale = Vector3.one;
                items[i] = go;
            }
            if (i < ViewUsers.Count) {
                items[i].SetActive(true);
                items[i].GetComponent<ChickenRunFriendItem>().InitFriendItem(ViewUsers[i]);
            } else {
                items[i].SetActive(false);
            }
        }
    }

    void Awake() {
        XDataChickenRunFriendListContainer data = GetComponent<XDataChickenRunFriendListContainer>();
        if (data != null) {
            enabled = data.enabled;
            ItemObj = data.ItemObj;
        }
        // The template itself is slot 0, so it is shown and filled like the rows cloned from it.
        items = new GameObject[] { ItemObj, null, null, null };
    }
}
