/*
 * Rebuilds a grid of equipment entries from the item data system's equipment dictionary. Existing
 * entries are destroyed first. Then the EquipItem template is cloned once per equipment id, each
 * clone receives that id through an InitEquipItem message, and the UIGrid is asked to lay the
 * clones out.
 */
using UnityEngine;
using LittleEmpire2;
using System.Collections.Generic;

public class EquipmentStorageWapper : MonoBehaviour
{
    public GameObject Grid;
    public GameObject EquipItem;
    void Start()
    {
    }

    void Update()
    {

    }

    void UpdataEquipment()
    {
        ClearChildren();
        LittleEmpire2.GameLogic.DataSystem.DataSysItem EquipmentMgr = (App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_ITEM) as LittleEmpire2.GameLogic.DataSystem.DataSysItem);
        Dictionary<long, view.PBViewEquip> DbEquipItem = EquipmentMgr.GetEquipDic();
        foreach (long s in DbEquipItem.Keys)
        {
            AddEquipItem(s);
        }

    }
    void ClearChildren()
    {
        Transform[] children = Grid.GetComponentsInChildren<Transform>();
        foreach (Transform ts in children)
        {
            // The template may sit under Grid, so it is skipped along with Grid itself.
            if (ts.gameObject == Grid || ts.gameObject == this.EquipItem)
            {
                continue;
            }

            GameObject.DestroyObject(ts.gameObject);

        }
    }

    void AddEquipItem(long itemID)
    {
        // The template is kept inactive so it never shows, and each clone is switched on by hand.
        this.EquipItem.SetActive(false);
        GameObject item = GameObject.Instantiate(this.EquipItem);
        item.SetActive(true);
        item.transform.parent = Grid.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;

        item.SendMessage("InitEquipItem", itemID);
        Grid.GetComponent<UIGrid>().repositionNow = true;
    }
}
