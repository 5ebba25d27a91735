/*
 * Pairs two EquipChooseItem entries. InitiateByData takes a List<UIGameItem> passed as object,
 * fills the entries, then disables the group's own BoxCollider. Awake can rebuild Items from an
 * XDataEquipChooseItemGroup.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.UI;

public class EquipChooseItemGroup : MonoBehaviour
{
    public EquipChooseItem[] Items;

    // Use this for initialization
    void Start()
    {

    }
	
    // Update is called once per frame
    void Update()
    {
	
    }

    private void InitiateByData(object data)
    {
        List<UIGameItem> itemList = (List<UIGameItem>)data;

        Items[0].gameObject.SetActive(true);
        Items[1].gameObject.SetActive(true);

        // Two items fill both entries, and one item fills the first entry and hides the second.
        // Any other count leaves both entries shown with their old data.
        if (itemList.Count == 2)
        {
            Items[0].RefreshItem(itemList[0]);
            Items[1].RefreshItem(itemList[1]);
        }
        else if (itemList.Count == 1)
        {
            Items[0].RefreshItem(itemList[0]);
            Items[1].gameObject.SetActive(false);
        }

        gameObject.GetComponent<BoxCollider>().enabled = false;
    }
#region Unity

    private void Awake()
    {
        var data = GetComponent<XDataEquipChooseItemGroup>();
        if (data != null)
        {
            this.enabled = data.enabled;
            Items = new EquipChooseItem[data.Items.Length];
            for (int i = 0; i < data.Items.Length; i++)
            {
                if (data.Items[i] != null)
                {
                    // Null references stay null; otherwise the entry is fetched from, or added to,
                    // the referenced object.
                    Items[i] = data.Items[i].gameObject.GetComponent<EquipChooseItem>();
                    if (Items[i] == null)
                    {
                        Items[i] = data.Items[i].gameObject.AddComponent<EquipChooseItem>();
                    }
                }
            }
        }
    }

#endregion
}
