/*
 * Fills a grid with one copied row per troop entry, picking the data source and filter from
 * DispatchTroopsFrame.Instance.OpenModel. Mode 0 lists MyDispatch layouts that have time left,
 * mode 2 lists those with none, and mode 1 lists the escort items from the user view. Every row is
 * kept in Objs so that ClearTroopList can destroy the previous rows before each fill. Awake copies
 * the scene references from an XData component when one is attached, so they are set before
 * InitDispatch uses them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using rpc;
using view;
using LittleEmpire2.GameLogic.Conf;

public class DispatchTroopsFrameWrapper : MonoBehaviour {

    public GameObject TroopGrid;
    public GameObject TroopItem;
    public UILabel Title;
    public UILabel EmptyHint;

    /// <summary>
    /// Holds each created row, keyed by the layout id in modes 0 and 2 or by the target user id in
    /// mode 1. Dictionary.Add throws on a repeated key, so two entries with the same id in one fill
    /// raise an exception partway through.
    /// </summary>
    public Dictionary<long, GameObject> Objs = new Dictionary<long, GameObject>();

    private void Start()
    {
    }

    private void Update()
    {

    }

    private void ClearTroopList()
    {
        if (Objs.Count == 0) { return; }
        // Unity's Destroy takes effect at the end of the frame, so old rows briefly remain under
        // the grid. Clearing the dictionary lets the next fill reuse the same keys.
        foreach (var go in Objs.Values)
        { GameObject.Destroy(go); }
        Objs.Clear();
    }
    /// <summary>
    /// 初始化驻防
    /// </summary>
    private void InitDispatch()
    {
        ClearTroopList();

        // Any OpenModel other than 0, 1 or 2 still clears the rows and repositions the grid, but
        // leaves the title and hint unchanged.
        if (DispatchTroopsFrame.Instance.OpenModel == 0)
        {
            // 增兵与收兵
            Title.text = MultilanguageMgr.GetMutiText("text_1694");
            DataSysWarrior dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            foreach (var layout in dataSys.MyDispatch)
            {
                // Modes 0 and 2 split MyDispatch on leftTime, with > 0 here and <= 0 below, so
                // each layout appears in exactly one of the two modes.
                if (layout.leftTime > 0)
                {
                    AddTroopItem(layout);
                }
            }
            // Objs was emptied by ClearTroopList, so its count here equals the number of rows
            // added in this call.
            EmptyHint.gameObject.SetActive(0 == Objs.Count);
            EmptyHint.text = MultilanguageMgr.GetMutiText("text_1695");
        }
        else if (DispatchTroopsFrame.Instance.OpenModel == 1)
        {
            // 红包助阵
            Title.text = MultilanguageMgr.GetMutiText("text_1694");
            DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (null != dataSys.ViewUser.chickenRunEscort
                && null != dataSys.ViewUser.chickenRunEscort.items)
            {
                foreach (var escort in dataSys.ViewUser.chickenRunEscort.items)
                {
                    AddChickenTroopItem(escort);
                }
                // In this mode the hint text is not set, so it keeps whatever it showed before. If
                // the escort or its item list is null, the hint is hidden.
                EmptyHint.gameObject.SetActive(0 == dataSys.ViewUser.chickenRunEscort.items.Count);
            }
            else
            {
                EmptyHint.gameObject.SetActive(false);
            }
        }
        else if (DispatchTroopsFrame.Instance.OpenModel == 2)
        {
            // 打援
            Title.text = MultilanguageMgr.GetMutiText("text_1706");
            DataSysWarrior dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            foreach (var layout in dataSys.MyDispatch)
            {
                if (layout.leftTime <= 0)
                {
                    AddTroopItem(layout);
                }
            }
            EmptyHint.gameObject.SetActive(0 == Objs.Count);
            EmptyHint.text = MultilanguageMgr.GetMutiText("text_1785");
        }
        // Every row was placed at local position zero, so the NGUI grid must lay them out on its
        // next update.
        TroopGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    private void AddTroopItem(PBViewHelpLayout Layout)
    {
        // SetActive(true) makes the copy visible whatever the template's own state. Resetting the
        // local position and scale after reparenting keeps the grid's layout consistent.
        GameObject obj = Instantiate(TroopItem);
        obj.SetActive(true);
        obj.transform.parent = TroopGrid.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        // DontRequireReceiver means a row with no InitDispatchTroopItem handler gets no data and
        // raises no error.
        obj.SendMessage("InitDispatchTroopItem", Layout, SendMessageOptions.DontRequireReceiver);
        Objs.Add(Layout.id, obj);
    }
    private void AddChickenTroopItem(PBViewChickenRunEscort.PBSingleEscort escort)
    {
        GameObject obj = Instantiate(TroopItem);
        obj.SetActive(true);
        obj.transform.parent = TroopGrid.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        // This follows the same steps as AddTroopItem, but it sends the escort to a different
        // handler and keys the row by targetUserId.
        obj.SendMessage("InitChickenDispatchTroopItem", escort, SendMessageOptions.DontRequireReceiver);
        Objs.Add(escort.targetUserId, obj);
    }

    private void OnCloseMyDispatch()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.DispatchTroopsFrame, false);
    }

    private void Awake()
    {
        XDataDispatchTroopsFrameWrapper xData = GetComponent<XDataDispatchTroopsFrameWrapper>();

        // When no XData component is present, the inspector-assigned fields are used as they are.
        if (xData != null)
        {
            enabled = xData.enabled;
            this.TroopGrid = xData.TroopGrid;
            this.TroopItem = xData.TroopItem;
            this.Title = xData.Title;
            this.EmptyHint = xData.EmptyHint;
        }
    }
}
