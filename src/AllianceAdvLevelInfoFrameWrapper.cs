/*
 * Fills the alliance adventure level info panel: title, description, drop rewards, whether another
 * player is fighting the level, and one avatar per opponent with HP taken from the server view.
 * RefreshUI does the work in that order. Awake copies scene references from the XData component,
 * and SetInstanceName can override the config's title.
 */
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;
using rpc;
using UnityEngine;
using view;

public class AllianceAdvLevelInfoFrameWrapper : MonoBehaviour {

public GameObject OtherInBattle;
public UILabel OtherPlayerName;
public UISprite OtherPlayerIcon;
public GameObject GotoBattleBtn;
public UILabel Title;
public UILabel LevelDesc;
public UILabel ChallengeCount;
public UIGrid DropGrid;
public VipRewardItem DropObj;
public UIGrid OpponentGrid;
public GameObject OpponentObj;
AllianceInstanceLevelConfig instanceConfig;
string instanceName;

void Start()
{
}

void Update()
{
}

void SetInstanceName(string name)
{
instanceName = name;
}

/// <summary>
/// The go-to-battle button is shown only in the in-map state. It is hidden again below when no
/// valid challenges remain, so the count check wins.
/// </summary>
void RefreshUI(AllianceInstanceLevelConfig conf)
{
instanceConfig = conf;
OtherInBattle.SetActive(false);
// A name set through SetInstanceName is kept across refreshes and takes precedence over the
// config's name text.
if (instanceName != null) {
Title.text = instanceName;
} else {
Title.text = MultilanguageMgr.GetMutiText(conf.NameID);
}
LevelDesc.text = MultilanguageMgr.GetMutiText(conf.DescID);
//drop reward
DropGrid.gameObject.RemoveAllChildren();
foreach (var dropId in conf.Drop) {
GameObject go = NGUITools.AddChild(DropGrid.gameObject, DropObj.gameObject);
go.SetActive(true);
var vdrop = go.GetComponent<VipRewardItem>();
vdrop.InitVipRewardInfo(dropId, -1, 0, string.Empty);
}
DropGrid.repositionNow = true;

if (AllianceAdvLevelInfoFrame.Instance.State != AllianceAdvLevelInfoFrame.MSG_LEVEL_IN_MAP)
GotoBattleBtn.SetActive(false);
else
GotoBattleBtn.SetActive(true);

//challenge times
var dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
int count = dataSys.GetValidAllianceInstanceChallengedTimes(conf.InstanceID);
if (count <= 0)
{
GotoBattleBtn.SetActive(false);
}

PBViewAllianceInstance viewInst = dataSys.GetAllianceInstanceByInstId(conf.InstanceID);
// The in-battle marker and the fighter's icon and name are shown only when the server view names a
// current fighter.
if (viewInst != null && viewInst.fightUser != null) {
OtherInBattle.SetActive(true);
OtherPlayerIcon.spriteName = App.Game.ConfigureMgr.GetAvatarIconName(viewInst.fightUser.icon);
OtherPlayerName.text = viewInst.fightUser.name;

}

//opponent info
OpponentGrid.gameObject.RemoveAllChildren();
// With no view data, lvlState matches no state below and HP is hidden.
int lvlState = viewInst != null ? viewInst.InstanceLevelState(conf.LevelId) : -1;
int disPlayCnt = 0;
// Opponent data is a flat list read in steps of 4, with one avatar per step; for example a list of
// 8 values gives avatars for offsets 0 and 4.
for (int i = 0; i < conf.Opponent.Count; i += 4)
{
GameObject go = NGUITools.AddChild(OpponentGrid.gameObject, OpponentObj);
go.SetActive(true);
AllianceOpponentInfo info = new AllianceOpponentInfo(conf.Opponent, i, true);
AllianceAdvHeroAvatar heroAvatar = go.GetComponent<AllianceAdvHeroAvatar>();

// A passed level shows every opponent at 0 HP, and a conquered one reads each opponent's HP from
// the server view. In any other state HP is hidden and set to 100.
if(lvlState == (int)PBAllianceInstanceState.PASSED_INSTANCE_ALLIANCEINSTANCE) {
info.Hp = 0;
} else if(lvlState == (int)PBAllianceInstanceState.CONQUERED_INSTANCE_ALLIANCEINSTANCE) {
info.Hp = GetOpponentViewHP(viewInst, info.Gid);
} else {
info.ShowHP = false;
info.Hp = 100;
}
heroAvatar.SetData(info);
disPlayCnt++;
}
OpponentGrid.repositionNow = true;
}

/// <summary>
/// bossType is read as records of 5 ints, with the opponent gid at offset 0 and HP at offset 4. For
/// [7,x,x,x,80,...] and gid 7 the result is 80; a gid with no record gives 0.
/// </summary>
int GetOpponentViewHP(PBViewAllianceInstance inst, int gid) {
int hp = 0;
for (int i = 0; i < inst.bossType.Count; i += 5) {
int curGid = inst.bossType[i];
if (curGid == gid) {
hp = inst.bossType[i + 4];
break;
}
}
return hp;
}

void Awake() {
XDataAllianceAdvLevelInfoFrameWrapper baseType = GetComponent<XDataAllianceAdvLevelInfoFrameWrapper>();
if (baseType != null) {
enabled = baseType.enabled;
OtherInBattle = baseType.OtherInBattle;
OtherPlayerIcon = baseType.OtherPlayerIcon;
OtherPlayerName = baseType.OtherPlayerName;
GotoBattleBtn = baseType.GotoBattleBtn;
Title = baseType.Title;
LevelDesc = baseType.LevelDesc;
ChallengeCount = baseType.ChallengeCount;
DropGrid = baseType.DropGrid;
// Ensures the drop template carries a VipRewardItem before RefreshUI clones it.
DropObj = baseType.DropObj.EnsureComponent<VipRewardItem>();
OpponentGrid = baseType.OpponentGrid;
OpponentObj = baseType.OpponentObj;
}
}
}
