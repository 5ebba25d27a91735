/*
 * Shows the alliance adventure drop distribution log, newest first, in an infinite list. When
 * there are no entries it shows a placeholder object instead. RefreshUI reads the list from the
 * alliance data system and relies on the list component found in OnEnable.
 */
using System;
using System.Collections;
using System.Linq;
using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using rpc;
using UnityEngine;
using view;

public class AllianceAdventureAllocLogFrameWrapper : MonoBehaviour
{
public GameObject NoLogObj;

private InfiniteListPopulator infiniteList;

void OnEnable()
{
// The list component is looked up on each enable, before RefreshUI uses it.
infiniteList = GetComponentInChildren<InfiniteListPopulator>();
}

void RefreshUI()
{
var dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;

ArrayList listdatas = new ArrayList();
// The sort works in place on the data system's own DistrList, so other readers of that list also
// see the new order.
dataSys.DistrList.Sort(new CompareChain<PBViewAllianceInstanceDropDistr>(true)
.Add<long>(e => e.distTime, false)); //降序显示
dataSys.DistrList.ForEach(e => listdatas.Add(e) );

// When the log is empty the list is not initialised at all, and only the placeholder is shown.
if (listdatas.Count <= 0) {
NoLogObj.SetActive(true);
return ;
} else {
NoLogObj.SetActive(false);
}
Logger.LogYellow("Distr list count: " + listdatas.Count);
infiniteList.InitTableView(listdatas, 0);
}

void Awake() {
XDataAllianceAdventureAllocLogFrameWrapper baseType = GetComponent<XDataAllianceAdventureAllocLogFrameWrapper>();
if (baseType != null) {
enabled = baseType.enabled;
NoLogObj = baseType.NoLogObj;
}

}
}
