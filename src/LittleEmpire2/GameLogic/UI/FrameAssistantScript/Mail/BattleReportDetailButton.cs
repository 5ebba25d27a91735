/*
 * Turns a stored battle report into replay input when its button is clicked. OnClick reads the
 * ReportItem in Item, which BattleReportListItem.SetData assigns. It fills the static
 * BattleResultFrame.Summary and rewards and clears the hero lists on BattleResultFrame. It then
 * passes one or two PlaybackData records to Battle3DState.FlyToReport. Awake only syncs enabled
 * from an XDataBattleReportDetailButton component on the same object when one exists.
 */
namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    using LittleEmpire2.Base.Util;
    using LittleEmpire2.GameLogic.GameState;
    using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
    using System.Collections.Generic;

    public class BattleReportDetailButton : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Stays null until a list item assigns a report; a click while Item is null only logs a
        /// message.
        /// </summary>
        [UnityEngine.HideInInspector]
        public ReportItem Item;

        private void OnClick()
        {
            if (this.Item != null)
            {
                Logger.Log("Battle report check button clicked: " + this.Item.ID);

                // The dead-warrior strings are parsed into int lists by SysUtil.StringToIntList
                // and stored with the win flag as BattleResultFrame.Summary.
                view.PBBattleSummaryMessage info = new view.PBBattleSummaryMessage();
                info.leftWarriorDead.AddRange(SysUtil.StringToIntList(this.Item.leftWarriorDead));
                info.leftWin = Item.leftWin;
                info.rightWarriorDead.AddRange(SysUtil.StringToIntList(this.Item.rightWarriorDead));
                BattleResultFrame.Summary = info;

                // rewards is a flat list of triples in the order type, count, level, with battle
                // rewards first and loot after. It is cleared first so entries from a previous
                // report don't remain. Example: battle reward (2, 50, 1) and loot (3, 10, 0) give
                // [2, 50, 1, 3, 10, 0].
                BattleResultFrame.rewards.Clear();
                foreach (ReportItem.ReportReward reward in Item.BattleRewards)
                {
                    BattleResultFrame.rewards.Add(reward.type);
                    BattleResultFrame.rewards.Add(reward.count);
                    BattleResultFrame.rewards.Add(reward.level);
                }
                foreach (ReportItem.ReportReward reward in Item.LootRewards)
                {
                    BattleResultFrame.rewards.Add(reward.type);
                    BattleResultFrame.rewards.Add(reward.count);
                    BattleResultFrame.rewards.Add(reward.level);
                }

                // A second playback record exists only when leftArmyData2 is non-empty; null or ""
                // gives one record. Each record takes the matching plain or 2-suffixed fields of
                // the report.
                int playbackDataCount = string.IsNullOrEmpty(Item.leftArmyData2) ? 1 : 2;
                
                LBE.Data.PlaybackData[] playbackData = new LBE.Data.PlaybackData[playbackDataCount];

                LBE.Data.PlaybackData firstPlaybackData = new LBE.Data.PlaybackData();
                firstPlaybackData.configVersionId = Item.configVersionId;
                firstPlaybackData.leftArmyData.AddRange(SysUtil.StringToIntList(Item.leftArmyData));
                firstPlaybackData.manipulationsData.AddRange(SysUtil.StringToIntList(Item.manipulationsData));
                firstPlaybackData.mode = Item.mode;
                firstPlaybackData.randomSeed = Item.randomSeed;
                firstPlaybackData.rightArmyData.AddRange(SysUtil.StringToIntList(Item.rightArmyData));
                firstPlaybackData.versionId = Item.versionId;
                playbackData[0] = firstPlaybackData;

                if (playbackDataCount == 2)
                {
                    LBE.Data.PlaybackData secondPlaybackData = new LBE.Data.PlaybackData();
                    secondPlaybackData.configVersionId = Item.configVersionId2;
                    secondPlaybackData.leftArmyData.AddRange(SysUtil.StringToIntList(Item.leftArmyData2));
                    secondPlaybackData.manipulationsData.AddRange(SysUtil.StringToIntList(Item.manipulationsData2));
                    secondPlaybackData.mode = Item.mode2;
                    secondPlaybackData.randomSeed = Item.randomSeed2;
                    secondPlaybackData.rightArmyData.AddRange(SysUtil.StringToIntList(Item.rightArmyData2));
                    secondPlaybackData.versionId = Item.versionId2;
                    playbackData[1] = secondPlaybackData;
                }
                
                // Both lists are emptied before the replay starts, so no hero data from an earlier
                // battle result goes with this report.
                BattleResultFrame.heroLevelUps.Clear();
                BattleResultFrame.carriedHeros.Clear();
                
                Battle3DState.FlyToReport(playbackData);
            }
            else
            {
                Logger.Log("Null-data battle report check button clicked.");
            }
        }

        void Awake()
        {
            var xData = GetComponent<XDataBattleReportDetailButton>();
            if (xData != null)
            {
                enabled = xData.enabled;
            }
        }
    }
}
