/*
 * Lists the alliance's war reports. RefreshUI copies each entry of DataSysAlliance.WarReportList,
 * in order, into an ArrayList and hands it to the populator as table rows. Awake binds that
 * populator from the XData component on the same object, adding an InfiniteListPopulator to the
 * referenced object if it has none.
 */
using LittleEmpire2.GameLogic.UI;
using System.Collections;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using view;
using rpc;

public class AllianceBattleReportFrameWrapper : MonoBehaviour
{
	public InfiniteListPopulator listPopulator;

	void RefreshUI()
	{
		DataSysAlliance dataAlliance = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
		ArrayList lilst = new ArrayList();
		foreach (PBAllianceWarReportList.PBWarSimpleView item in dataAlliance.WarReportList)
		{
			lilst.Add(item);
		}

		// Each RefreshUI passes the whole current report list again.
		listPopulator.InitTableView(lilst);
	}

	void CloseUI()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceBattleReportFrame, false);
	}

    void Awake()
    {        
        XDataAllianceBattleReportFrameWrapper XDataObj = GetComponent<XDataAllianceBattleReportFrameWrapper>();
        if (XDataObj != null)
        {
            enabled = XDataObj.enabled;
            if (XDataObj.listPopulator != null)
            {
                listPopulator = XDataObj.listPopulator.gameObject.GetComponent<InfiniteListPopulator>();
                if (listPopulator == null)
                {
                    listPopulator = XDataObj.listPopulator.gameObject.AddComponent<InfiniteListPopulator>();
                }
            }
        }
    }
}
