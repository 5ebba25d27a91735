/*
 * Handles server replies for building actions, city expansion and daily-task rewards by updating
 * UI frames, data systems and events on the client. Selling plays a sound and returns the main UI
 * to its normal state. Harvesting opens the reward frame. Speed-up replies raise one
 * SoldierGoEvent per updated building, and a move reply clears the pending transformed buildings.
 * City expansion runs as a battle: the prepare reply enters it, the fight reply fills
 * BattleResultFrame and raises Battle3DState.BattleResultMessageBack, and the expand reply grows
 * the terrain to the user's city level.
 */
using System.Collections.Generic;
using LBE;
using LBE.Data;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using rpc;
using view;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    class Http_Building_Handler
    {
        public Http_Building_Handler()
        {
        }

        public static void HandleGetBuildingsInfoResponse(PBBaseMessage msg)
        {

        }

        public static void HandleCreateBuildResponse(PBBaseMessage msg)
        {

        }

        public static void HandleBuildProduceResponse(PBBaseMessage msg)
        {

        }

        public static void HandleUpgradeBuildResponse(PBBaseMessage msg)
        {

        }

        public static void HandleSellBuildResponse(PBBaseMessage msg)
        {
            PBSellBuildingMessage m_GuildChange = msg.buildingSell;
            if(m_GuildChange.commonResponse.success)
            {
                Logger.Log("HandleSellBuildResponseHandleSellBuildResponse");
                App.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.sell);
                // The main UI frame is looked up by id and cast, then switched back to its normal
                // state.
                MainUIFrame mainframe = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MainUIFrame) as MainUIFrame;
                mainframe.NormalState();
                // Unselect any building
                BuildingOperationMgr.Unselect();
            }
        }

        public static void HandleBuildConstructHarvestResponse(PBBaseMessage msg)
        {
        }

        public static void HandleBuildUpgradeHarvestResponse(PBBaseMessage msg)
        {
        }

        public static void HandleBuildHarvestResponse(PBBaseMessage msg)
        {
            PBHarvestBuildingMessage m_GuildChange = msg.buildingHarvest;
            // The reward frame opens only on success with a response and at least one reward.
            if (m_GuildChange.commonResponse.success && m_GuildChange.response != null && m_GuildChange.response.rewards != null && m_GuildChange.response.rewards.Count >0)
            {
                // Rewards are assigned to the frame before it is activated, so they are already
                // set when it opens.
                ReceiveRewardFrame frame = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                frame.Rewards = m_GuildChange.response.rewards;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
            }
        }

        public static void HandleBuildSpeedUpResponse(PBBaseMessage msg)
        {
            PBSpeedUpBuildingMessage m_GuildChange = msg.speedUpBuilding;

            // This handler does not require success. Whenever the reply carries an update, each
            // updated building gets an event holding the success flag, so listeners also see
            // failed speed-ups.
            if (m_GuildChange.commonResponse.update != null)
            {
                bool result = m_GuildChange.commonResponse.success;
                foreach (PBViewBuilding b in m_GuildChange.commonResponse.update.buildings)
                {
                    App.Game.EventMgr.SendEvent(new SoldierGoEvent(b.key, result));
                }
            }
        }
        public static void HandleBuildingTransformChangeResponse(PBBaseMessage msg)
        {
            Logger.Log("HandleBuildingTransformChangeResponse");
            PBMoveBuildingMessage m_GuildChange = msg.moveBuilding;
            if(m_GuildChange.commonResponse.success)
            {
                DataSysBuildings dataBuilding = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
                // TransformedBuildings is cleared only on success; after a failed move the pending
                // entries stay.
                dataBuilding.TransformedBuildings.Clear();
            }


        }

        public static void HandleExpandTerrainResponse(PBBaseMessage msg)
        {
            PBEnlargeCityMessage m_GuildChange = msg.enlargeCity;
            if (m_GuildChange.commonResponse.success)
            {
                Logger.LogWarning("HandleExpandTerrainResponseHandleExpandTerrainResponse");
                DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                // Terrain expansion uses the city level currently held in the user data system.
                int lv = user.ViewUser.cityLevel;
                App.Game.LogicSceneMgr.ExpandTerrain(lv);
            }
        }

        public static void HandleExpandTerrainPrepareResponse(PBBaseMessage msg)
        {
            PBEnlargeCityPrepareMessage m_GuildChange = msg.enlargeCityPrepare;
            if (m_GuildChange.commonResponse.success)
            {
                Logger.LogWarning("HandleExpandTerrainPrepareResponse");
                // Unlike the instance battles, expansion enters the battle directly, with the flag
                // set to true, instead of fading in.
                Battle3DState.EnterBattle(EBattle3DType.eExpand, new PlaybackData[] { m_GuildChange.response.playback }, true);
            }
        }

        public static void HandleExpandTerrainFightResponse(PBBaseMessage msg)
        {
            PBEnlargeCityFightMessage m_GuildChange = msg.enlargeCityFight;
            if (m_GuildChange.commonResponse.success)
            {
                Logger.LogWarning("HandleExpandTerrainFightResponse");
                // Result handling matches the raid and elite fight handlers: summary, reward
                // triples, hero level-ups, then the result flag last.
                if (m_GuildChange.response.summary != null)
                {
                    BattleResultFrame.Summary.leftWin = m_GuildChange.response.summary.leftWin;
                    BattleResultFrame.Summary.leftWarriorDead.Clear();
                    BattleResultFrame.Summary.leftWarriorDead.AddRange(m_GuildChange.response.summary.leftWarriorDead);
                    BattleResultFrame.Summary.rightWarriorDead.Clear();
                    BattleResultFrame.Summary.rightWarriorDead.AddRange(m_GuildChange.response.summary.rightWarriorDead);
                }
                else
                {
                    Logger.LogError("No Summary");
                }
                BattleResultFrame.rewards.Clear();
                foreach(var reward in m_GuildChange.response.reward)
                {
                    BattleResultFrame.rewards.Add(reward.type);
                    BattleResultFrame.rewards.Add(reward.count);
                    BattleResultFrame.rewards.Add(reward.level);
                }
                BattleResultFrame.heroLevelUps.Clear();
                BattleResultFrame.heroLevelUps.AddRange(m_GuildChange.response.heroLevelUp);
                Battle3DState.BattleResultMessageBack = true;
            }
        }

        public static void HandleCompleteTaskResponse(PBBaseMessage msg)
        {
        }

        public static void HandleCompleteDailyTaskResponse(PBBaseMessage msg)
        {
            PBGetDailyTaskRewardMessage m_GuildChange = msg.getDailyTaskReward;
            if (m_GuildChange.commonResponse.success)
            {
                // if from main city
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.TaskListFrame))
                {
                    // The reward list is replaced before TaskCompleteFrame is activated.
                    TaskCompleteFrame.Instance.DailyTaskRewards.Clear();
                    TaskCompleteFrame.Instance.DailyTaskRewards.AddRange(m_GuildChange.response.rewards);
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.TaskCompleteFrame);
                }

                // if from activity frame, no dialog box is opened, thus we should refresh the window
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ActivityFrame))
                {
                    ActivityFrame.Instance.Refresh();
                }
            }
        }
    }
}
