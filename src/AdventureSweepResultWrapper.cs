/*
 * Builds the scrolling sweep result view: one round entry per sweep round, then an optional block
 * of bonus rewards, each set to fade in on a staggered timer. SetData or SetData2 stores the
 * reward lists and starts a three-frame countdown. Update counts it down, calls RefreshUI, then
 * keeps adjusting the scroll view for about 25 more frames. RefreshUI lays the rounds out top to
 * bottom and times the title and item fades. It also schedules scroll jumps and a final callback
 * that clears the frame's animating flag and runs the random-event checks.
 */
using LittleEmpire2.UnityEx;
using rpc;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using view;

public class AdventureSweepResultWrapper : MonoBehaviour {
/// <summary>
/// Seconds between successive reward items; the item index counts across all rounds, so delays keep
/// growing from one round to the next.
/// </summary>
public const float SweepItemAnimationDelay = 0.15f;
/// <summary>
/// Seconds added per round; with the item delay it sets when each round, the bonus block and the
/// end callback are reached.
/// </summary>
public const float SweepRoundDelay = 0.5f;
public AdventureSweepRound SweepRoundItem;
public GameObject BonusRewardObj;
public UIScrollView ScrollView;
public UIGrid BonusRewardGrid;
public AdventureSweepRewardItem RewardItem;
public UITweener BonusTitleTweener;
public XDataAdventureSweepResultWrapper baseType;
/// <summary>
/// One list per sweep round, filled by SetData or SetData2; RefreshUI rebuilds the view from it.
/// </summary>
List<List<PBViewReward>> rewards = new List<List<PBViewReward>>();
/// <summary>
/// Read without a null check in RefreshUI, so one of the SetData methods must run first.
/// </summary>
List<PBViewReward> bonusRewards;
/// <summary>
/// Positive values count frames down to RefreshUI; after zero it keeps falling to -26 so the scroll
/// view can be reset at -24 and the panel dirtied at -25.
/// </summary>
int needsRefreshUIAfterFrame;
void Update()
{
if (this.needsRefreshUIAfterFrame > 0) {
// With the value 3 from SetData, this reaches zero on the third Update, after the new children
// have had a few frames to settle.
if ((--this.needsRefreshUIAfterFrame) == 0) {
this.RefreshUI();
this.ScrollView.ResetPosition();
}
} else if (this.needsRefreshUIAfterFrame > -26) {
this.needsRefreshUIAfterFrame--;
if (this.needsRefreshUIAfterFrame == -24) {
this.ScrollView.ResetPosition();
} else if (this.needsRefreshUIAfterFrame == -25){
this.ScrollView.GetComponent<UIPanel>().SetDirty();
}
}
}
void GenerateMockupItems(int count)
{
float currentY = 0;
for (int i = 0; i < count; ++i) {
GameObject item = Instantiate(SweepRoundItem.gameObject);
item.SetActive(true);
var round = item.GetComponent<AdventureSweepRound>();
round.GenerateMockupItems(i);
round.transform.parent = ScrollView.transform;
round.transform.ResetLocalTRS();
// Each item sits 50 units below the running Y, which drops by the item's height so items stack
// without overlap.
round.transform.localPosition = new Vector3(0, currentY - 50, 0);
currentY -= round.Height;
}
this.ScrollView.ResetPosition();
}
IEnumerator TimerCoroutine(Action<int> action, int index, float delay)
{
yield return new WaitForSeconds(delay);
if (action != null) action(index);
}

/// <summary>
/// Removes old round entries, instantiates one per round in order and stacks them downward. amounts
/// holds the total height above each round and roundIndexs holds the running item count before each
/// round; both start with an entry of 0.
/// </summary>
void RefreshUI()
{
LittleEmpire2.GameLogic.UI.LogicFrame.AdventureSweepResultFrame.Instance.IsAnimating = true;
this.ScrollView.gameObject.RemoveChildrenWithComponent<AdventureSweepRound>(false);
float startY = 0;
int index = 0;
var amounts = new List<float>();
var roundIndexs = new List<int>();
amounts.Add(0);
roundIndexs.Add(0);
for (int i = 0; i < rewards.Count; ++i) {
GameObject item = Instantiate(SweepRoundItem.gameObject);
item.SetActive(true);
var round = item.GetComponent<AdventureSweepRound>();
// Passes the 1-based round number and the global index of the round's first item, which the round
// uses to stagger its own fades.
round.SetData(rewards[i], i + 1, index);
index += rewards[i].Count;
round.transform.parent = ScrollView.transform;
round.transform.ResetLocalTRS();
round.transform.localPosition = new Vector3(0, startY - 50, 0);
startY -= round.Height;
amounts.Add(amounts[i] + round.Height);
roundIndexs.Add(index);
}
this.BonusRewardGrid.gameObject.RemoveAllChildren();

if (bonusRewards.Count > 0) {
this.BonusTitleTweener.GetComponent<UISprite>().alpha = 0;
// Example with rounds of 3 and 2 items: index is 5 and roundIndexs is [0,3,5], so the title waits
// 5*0.15 + 0.5*3 = 2.25 seconds.
this.BonusTitleTweener.delay = index * SweepItemAnimationDelay + SweepRoundDelay * roundIndexs.Count;
this.BonusTitleTweener.PlayForward();
BonusRewardObj.SetActive(true);
BonusRewardObj.transform.localPosition = new Vector3(0, startY - 50, 0);
for (int i = 0; i < bonusRewards.Count; ++i) {
GameObject item = Instantiate(RewardItem.gameObject);
item.SetActive(true);
var reward = item.GetComponent<AdventureSweepRewardItem>();
reward.SetData(bonusRewards[i]);
reward.transform.parent = BonusRewardGrid.transform;
reward.transform.ResetLocalTRS();
reward.GetComponent<UISprite>().alpha = 0;
// Bonus items continue the global item count after the title: in the same example the first bonus
// item waits (0+5+1)*0.15 + 1.5 = 2.4 seconds.
reward.GetComponent<UITweener>().delay = (i + index + 1) * SweepItemAnimationDelay + SweepRoundDelay * roundIndexs.Count;
reward.GetComponent<UITweener>().PlayForward();
}
BonusRewardGrid.repositionNow = true;

}
else {
BonusRewardObj.SetActive(false);
}

bool hasBonus = bonusRewards.Count > 0;
if (rewards.Count > 1) {
// Without a bonus the last boundary is skipped. For [0,3,5] only i=1 runs, which waits 3*0.15 +
// 0.5 = 0.95 seconds and then springs the panel to the first round's height. With a bonus, i=2
// also runs and scrolls to amounts[2].
for (int i = 1; i < roundIndexs.Count - ((hasBonus) ? 0 : 1); ++i) {
this.StartCoroutine(TimerCoroutine((int j) =>
{
float val = Mathf.Max(0, (amounts[j] - 130f) / (-startY - 200 + ((hasBonus) ? 60 : 0)));
var springPanel = this.ScrollView.gameObject.EnsureComponent<SpringPanel>();
springPanel.target.y = amounts[j];
springPanel.enabled = true;
}, i, roundIndexs[i] * SweepItemAnimationDelay + SweepRoundDelay * i));
}

}
// The end callback waits as long as the last round's timing, 5*0.15 + 0.5*3 = 2.25 seconds in the
// example. It then shows the finish indicator and releases the frame's IsAnimating flag.
this.StartCoroutine(TimerCoroutine((int j) =>
{
Logger.LogCyan("End of Sweep Animation");
baseType.FinishIndicatorTweener.enabled = true;
baseType.FinishIndicatorTweener.PlayForward();

LittleEmpire2.GameLogic.UI.LogicFrame.AdventureSweepResultFrame.Instance.IsAnimating = false;

//random event
var type = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_RANDOM_EVENT) as LittleEmpire2.GameLogic.DataSystem.DataSysRandomEvent;
type.CheckHightlightEvent();
if (LittleEmpire2.App.Game.GameStateMgr.ActiveState is LittleEmpire2.GameLogic.GameState.BuildingState)
{
(LittleEmpire2.App.Game.GameStateMgr.ActiveState as LittleEmpire2.GameLogic.GameState.BuildingState).CheckRandomEvents();
}
}, 0, (roundIndexs.Count > 0) ? roundIndexs[roundIndexs.Count - 1] * SweepItemAnimationDelay + SweepRoundDelay * roundIndexs.Count : 1));
}

/// <summary>
/// Appends the response's rounds to any rounds already stored, so a second call adds to them rather
/// than replacing them. The refresh runs three frames later.
/// </summary>
public void SetData(PBInstanceSweepMessage.PBResponse responseData)
{
for (int i = 0; i < responseData.result.Count; ++i) {
this.rewards.Add(new List<PBViewReward>());
this.rewards[i].AddRange(responseData.result[i].reward);
}
this.bonusRewards = responseData.extraReward;
needsRefreshUIAfterFrame = 3;

LittleEmpire2.GameLogic.UI.LogicFrame.ArtifactAdventureListFrame.Instance.CheckSweepResult(responseData);
}

/// <summary>
/// Same as SetData but takes raw round lists and sets an empty bonus list, so RefreshUI hides the
/// bonus block.
/// </summary>
public void SetData2(List< List<PBViewReward> > rewards)
{
for (int i = 0; i < rewards.Count; ++i)
{
this.rewards.Add(new List<PBViewReward>());
this.rewards[i].AddRange(rewards[i]);
}
this.bonusRewards = new List<PBViewReward>();
needsRefreshUIAfterFrame = 3;
}
/// <summary>
/// Copies scene references from the XData component on the same object. On the round and reward
/// templates it finds the typed component, adding it if absent, so Instantiate copies carry it.
/// </summary>
void Awake() {

baseType = GetComponent<XDataAdventureSweepResultWrapper>();
if (baseType != null) {
enabled = baseType.enabled;
if (baseType.SweepRoundItem != null) {
SweepRoundItem = baseType.SweepRoundItem.gameObject.GetComponent<AdventureSweepRound>();
if (SweepRoundItem == null)
SweepRoundItem = baseType.SweepRoundItem.gameObject.AddComponent<AdventureSweepRound>();
}
BonusRewardObj = baseType.BonusRewardObj;
ScrollView = baseType.ScrollView;
BonusRewardGrid = baseType.BonusRewardGrid;
if (baseType.RewardItem != null) {
RewardItem = baseType.RewardItem.gameObject.GetComponent<AdventureSweepRewardItem>();
if (RewardItem == null)
RewardItem = baseType.RewardItem.gameObject.AddComponent<AdventureSweepRewardItem>();
}
BonusTitleTweener = baseType.BonusTitleTweener;
}
}
}
