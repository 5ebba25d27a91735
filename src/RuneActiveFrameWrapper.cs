/*
 * Shows a list of rune ids in an infinite list and lets the player jump from it to the full rune
 * frame. Awake must run first so the list populator exists before InitUI hands it the data.
 */
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.Base;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;

public class RuneActiveFrameWrapper : MonoBehaviour {

    public InfiniteListPopulator listPopulator;

    private void InitUI(List<int> newRunes)
    {
        // InitTableView takes an untyped ArrayList, so the rune ids are copied into one.
        System.Collections.ArrayList dataList = new System.Collections.ArrayList();
        dataList.AddRange(newRunes);
        listPopulator.InitTableView(dataList, 0);
    }

	void Awake () {
        XDataRuneActiveFrameWrapper xData =
             this.gameObject.GetComponent<XDataRuneActiveFrameWrapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            if (xData.listPopulator != null)
            {
                // Reuses the populator already on the referenced object, or adds one, so the frame
                // always has a working populator when the data component names one.
                listPopulator = xData.listPopulator.gameObject.GetComponent<InfiniteListPopulator>();
                if (listPopulator == null)
                {
                    listPopulator = xData.listPopulator.gameObject.AddComponent<InfiniteListPopulator>();
                }
            }
        }
    }

    void CloseUI()
    {
        LittleEmpire2.App.Game.GUIFrameMgr.DeActive((int)GameFrameID.RuneActiveFrame, false);
    }

    void ShowAllRunes()
    {
        // This frame is closed and the rune quality map rebuilt before the rune frame opens.
        CloseUI();
        DataSysRune dataSysRune = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
        dataSysRune.ReBuildRuneQualityMap();
        LittleEmpire2.App.Game.GUIFrameMgr.Active((int)GameFrameID.RuneFrame);
    }
}
