/*
 * Modal info panel for one level of an alliance adventure island, chosen by IslandIndex and
 * LevelIndex before activation. Active looks up the island and level config and shows the island
 * name with a 1-based level suffix. It also subscribes to the alliance data system's
 * instance-change event so the UI refreshes while open; DeActive resets the indices and
 * unsubscribes. The battle button runs hero preparation first, then closes this frame, stores the
 * level config for the battle state and sends a prepare request. Any error response is shown with
 * a confirm handler that refreshes the last alliance island.
 */
using System;
using LittleEmpire2.Base.Network.Http;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using rpc;

namespace LittleEmpire2.GameLogic.UI
{
    public class AllianceAdvLevelInfoFrame : GUIFrame
    {
        public int IslandIndex;
        public int LevelIndex;
        /// <summary>
        /// Reset to -1 on close along with the two indices.
        /// </summary>
        public int State;

        /// <summary>
        /// The State of a frame opened from a level on the island map, where the battle button
        /// shows.
        /// </summary>
        public const int MSG_LEVEL_IN_MAP = 1;

        private AllianceInstanceLevelConfig levelConfig;

        public AllianceAdvLevelInfoFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = true;
            haveShowAnimation = false;
        }
        public static AllianceAdvLevelInfoFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseAllianceAdvLevelInfo"), HandleCloseMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("PersonRankBtn"), HandlePersonRankMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("GotoBattleBtn"), HandleGotoBattleMsg);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseAllianceAdvLevelInfo"), HandleCloseMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("PersonRankBtn"), HandlePersonRankMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("GotoBattleBtn"), HandleGotoBattleMsg);
        }

        public override void Active()
        {
            base.Active();

            AllianceInstanceConfig islandConfig = App.Game.ConfigureMgr.AllianceInstanceConfigMgr.GetIslandConfig(IslandIndex);
            // LevelIndex is a 0-based index into the island's level list, so it must be in range
            // before Active.
            levelConfig = islandConfig.LevelConfigs[LevelIndex];

            // Example: LevelIndex 2 gives the translated island name followed by "_3".
            string instanceName = MultilanguageMgr.GetMutiText(islandConfig.NameId) + "_" + (LevelIndex + 1);
            CallWapperFunction("SetInstanceName", instanceName);

            DataSysAlliance dataSysAlliance = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
            // Subscribed on each Active and removed in DeActive. The pair must stay balanced, or
            // the refresh would run once for every extra subscription.
            dataSysAlliance.onAllianceInstChange += RefrshLevelData;
            RefrshLevelData();
        }

        private void RefrshLevelData()
        {
            CallWapperFunction("RefreshUI", levelConfig);
        }

        public override void DeActive()
        {
            base.DeActive();
            IslandIndex = -1;
            LevelIndex = -1;
            State = -1;

            DataSysAlliance dataSysAlliance = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
            dataSysAlliance.onAllianceInstChange -= RefrshLevelData;
        }

        private void HandleCloseMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(ID);
        }

        private void HandlePersonRankMsg(GUIMsg msg)
        {
            // The rank frame is keyed by the level id from the config, not by the island and level
            // indices.
            AllianceAdventurePersonRankFrame.Instance.LevelId = levelConfig.LevelId;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceAdventurePersonRankFrame);
        }

        private void HandleGotoBattleMsg(GUIMsg msg)
        {

            // Wrapped in an action so it runs only after FightHeroPrepareFrame calls back.
            Action GoFight = () =>
            {

                TweenFinishClose();
                // The level config is stored for the battle state before the prepare request goes
                // out.
                Battle3DState.CurrAllianceInstConfig = levelConfig;

                Logger.LogYellow("Go to Fight, instanceid:"+levelConfig.InstanceID +"  levelid:"+ levelConfig.LevelId + "  scene:" + levelConfig.Scene);
                Logger.LogYellow("CurrAllianceInstConfig:" + Battle3DState.CurrAllianceInstConfig.InstanceID + "  levelid:" + Battle3DState.CurrAllianceInstConfig.LevelId + "  scene:" + Battle3DState.CurrAllianceInstConfig.Scene);
                HttpBattleSender.AllianceInstancePrepareRequest(levelConfig.LevelId ,levelConfig.InstanceID, (PBBaseMessage req, PBBaseMessage res) =>
                {
                    // A common response for the request's action is treated as the error path. The
                    // wait indicator is hidden and the text for "error_" plus the code is shown.
                    // When there is no such response, this callback does nothing.
                    var commonRes = res.GetCommonResponseOfAction(req.action);
                    if (commonRes != null)
                    {
                        int code = commonRes.error;

                        UICommon.HideNetWait();

                        string tip = MultilanguageMgr.GetMutiText("error_" + code);
                        UICommon.ShowNetError(tip, MultilanguageMgr.GetMutiText("text_173"), confirm =>
                        {
                            BuildingState buildingS = App.Game.GameStateMgr.ActiveState as BuildingState;
                            buildingS.RefreshLastAllianceIsland();
                        });

                    }
                });
            };


            FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(() =>
            {
                GoFight();
            });
        }


        private void TweenFinishClose()
        {
            App.Game.GUIFrameMgr.DeActive(ID, true);
        }
    }
}
