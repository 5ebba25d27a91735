/*
 * Switches the alliance adventure screen between its map view and an island view, choosing which
 * buttons, the title and the challenge counter are visible. Island mode reads the instance ID from
 * AllianceAdventureFrame.Instance and pulls the name, pass state and challenge counts from config
 * and the alliance data system. Every state change also refreshes the hero and bag indicators, and
 * closing pops the matching building-state screen.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using view;

public class AllianceAdventureFrameWrapper : MonoBehaviour {

public GameObject mapBtnsObj;
public GameObject ChallengeTimeObj;
public GameObject IslandBtnsObj;
public GameObject ResetBtn;
public GameObject BackBtn;

public UILabel InstanceTitle;
public UILabel ChangeTimes;
public GameObject BagIndicator;
public GameObject HeroIndicator;

private bool inIsland;

void Start()
{
UpdateUIState();
}


/// <summary>
/// Stores the mode and redraws at once; OnClose reads the same flag to choose which screen to pop.
/// </summary>
public void SetInIsland(bool flag) {
this.inIsland = flag;
UpdateUIState();
}

public void UpdateIndicator()
{
HeroIndicator.SetActive(GameLogicUtil.HaveHeroIndicatorOn());
BagIndicator.SetActive(MainUIFrame.haveNewItemInBag);
}

private void UpdateUIState() {
BackBtn.SetActive(true);
int instId = AllianceAdventureFrame.Instance.InstanceId;
if (inIsland) {
mapBtnsObj.SetActive(false);
IslandBtnsObj.SetActive(true);
ChallengeTimeObj.SetActive(true);
InstanceTitle.gameObject.SetActive(true);

var self = App.Game.DataSysMgr.DataSysUser.ViewUser;
// Only the leader and the vice-leader see the reset button.
if (self.allianceMember != null &&
(self.allianceMember.title == (int)LittleEmpire2.GameLogic.AllianceTitle.VICELEADER ||
self.allianceMember.title == (int)LittleEmpire2.GameLogic.AllianceTitle.LEADER)) {
ResetBtn.SetActive(true);
} else {
ResetBtn.SetActive(false);
}

//instance name
AllianceInstanceConfigManager cfgMgr = App.Game.ConfigureMgr.AllianceInstanceConfigMgr;
AllianceInstanceConfig instCfg = cfgMgr.GetIslandConfigByInstanceId(instId);

InstanceTitle.text = MultilanguageMgr.GetMutiText(instCfg.NameId);
var dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
PBViewAllianceInstance viewInst = dataSys.GetAllianceInstanceByInstId(instId);
// A passed instance shows a fixed text instead of the challenge count.
if (viewInst.state == (int)PBAllianceInstanceState.PASSED_INSTANCE_ALLIANCEINSTANCE) {
string passed = MultilanguageMgr.GetMutiText("text_1780");
ChangeTimes.text = passed;
} else {
//get alliance instance config
int maxTimes = App.Game.ConfigureMgr.Cfg.globalConf.allianceInstanceFightCount;
int curTimes = dataSys.GetValidAllianceInstanceChallengedTimes(instId);
// Builds "current/max", such as "2/5", from the valid challenge count and the global fight limit,
// then puts it into the localized template.
string times = curTimes + "/" + maxTimes;
times = string.Format(MultilanguageMgr.GetMutiText("text_1556"), times);

ChangeTimes.text = times;
}

}
else {
// The map view hides everything island-only, including the reset button, whatever the player's
// title.
mapBtnsObj.SetActive(true);
IslandBtnsObj.SetActive(false);
ChallengeTimeObj.SetActive(false);
ResetBtn.SetActive(false);
InstanceTitle.gameObject.SetActive(false);
}

UpdateIndicator();
}

void Awake() {
XDataAllianceAdventureFrameWrapper baseType = GetComponent<XDataAllianceAdventureFrameWrapper>();
if (baseType != null) {
enabled = baseType.enabled;
mapBtnsObj = baseType.mapBtnsObj;
ChallengeTimeObj = baseType.ChallengeTimeObj;
IslandBtnsObj = baseType.IslandBtnsObj;
ResetBtn = baseType.ResetBtn;
BackBtn = baseType.BackBtn;
InstanceTitle = baseType.InstanceTitle;
ChangeTimes = baseType.ChangeTimes;
BagIndicator = baseType.BagIndicator;
HeroIndicator = baseType.HeroIndicator;
}

}

/// <summary>
/// The active state is cast to BuildingState with as and then used directly, so this must be called
/// while a BuildingState is active.
/// </summary>
public void OnClose()
{
var state = App.Game.GameStateMgr.ActiveState as BuildingState;
if (inIsland) {
state.PopFromAllianceAdventureIsland();
} else {
state.PopFromAllianceAdventureField();
}
}
}
