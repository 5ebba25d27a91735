/*
 * Fills a scrolling UIGrid with items cloned from a template, one per upgrade info, and records
 * each clone keyed by its info so a clear can destroy them all. AddScienceUpgradeItem hands each
 * clone its data through SendMessage and then repositions the grid and scroll view. Awake copies
 * the serialized references from an XData component when one is present.
 */
using System.Collections.Generic;
using UnityEngine;

using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI.LogicFrame;

/// <summary>
///技能升级
///</summary>
public class ScienceUpgradeFrameWapper : MonoBehaviour
{
    public GameObject Grid, ScienceUpgradeItemObj, Desc, SpendTime;
    /// <summary>
    /// Keyed by info object, so adding the same info twice throws in Dictionary.Add.
    /// </summary>
    public Dictionary<ScienceUpgradeInfo, GameObject> Objs = new Dictionary<ScienceUpgradeInfo, GameObject>();
    void Start()
    {
    }
    void Update()
    {
    }
    void ScienceUpgradeItemClear()
    {
        if (Objs.Count == 0)
            return;
        foreach (var item in Objs.Values)
        {
            Destroy(item);
        }
        Objs.Clear();
    }
    void AddScienceUpgradeItem(ScienceUpgradeInfo Info)
    {
        GameObject item = Instantiate(ScienceUpgradeItemObj);
        item.SetActive(true);
        item.transform.parent = this.Grid.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        // The clone must have a component with an InitScienceUpgradeItem method taking the info,
        // or SendMessage reports an error.
        item.SendMessage("InitScienceUpgradeItem", Info);
        UIGrid gri = Grid.GetComponent<UIGrid>();
        gri.repositionNow = true;
        Objs.Add(Info, item);

        // The grid's direct parent must carry a UIScrollView; resetting it after each add scrolls
        // the list back to its start.
        UIScrollView srv = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
        srv.ResetPosition();
    }

    void UpdateScienceUpgradeDesc(ScienceUpgradeInfo Info)
    {
		UILabel lab = Desc.GetComponent<UILabel>();
		lab.text = MultilanguageMgr.GetMutiText(Info.Desc);
        
        lab = SpendTime.GetComponent<UILabel>();
        lab.text = Info.SpendTime.ToString();
    }

    void Awake()
    {
        // References from the XData component, when present, replace any set in the inspector.
        XDataScienceUpgradeFrameWapper comp = gameObject.GetComponent<XDataScienceUpgradeFrameWapper>();
        if (comp != null)
        {
            this.enabled = comp.enabled;
            Grid = comp.Grid;
            ScienceUpgradeItemObj = comp.ScienceUpgradeItemObj;
            Desc = comp.Desc;
            SpendTime = comp.SpendTime;
        }
    }
}
