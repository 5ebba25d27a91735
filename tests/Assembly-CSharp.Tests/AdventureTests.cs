using System;
using System.Collections.Generic;
using LBE;
using LBE.Data;
using LBE.Ralrorex;
using LittleEmpire2;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgHandler;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using rpc;
using UnityEngine;
using view;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// Adventure, battles and the PvP modes, from the request a frame sends through the server's
    /// stand-in to the handler, the battle engine and what the client then holds.
    /// </summary>
    public class AdventureTests
    {
        const int Level = 89000001, Soldier = 21000001;
        internal const string BattleView = "BattleMainUI(Clone)/", ResultView = "BattleResultUI(Clone)/", PrepareView = "FightHeroPrepareUI(Clone)/";

        internal static GameClient Client
        {
            get { return GameClient.Shared; }
        }

        /// <summary>
        /// Sends as the job's button does, with the server's reply given by reply, and returns the
        /// request once the client handled the reply.
        /// </summary>
        internal static PBBaseMessage Exchange(PBBaseMessage.Action action, Action send, Action<PBBaseMessage> reply)
        {
            return Exchange(action, send, (request, answer) => reply(answer));
        }

        internal static PBBaseMessage Exchange(PBBaseMessage.Action action, Action send, Action<PBBaseMessage, PBBaseMessage> reply)
        {
            GameClient client = Client;
            int mark = client.ReceivedCount;
            client.Server.Answering = (request, answer) => { if (request.action == action) reply(request, answer); };
            try
            {
                send();
                return client.WaitFor(action, mark);
            }
            finally
            {
                client.Server.Answering = null;
            }
        }

        /// <summary>
        /// The objects of a battle's scene (its engine scene is not in the project), blank, by the
        /// names that Battle3DState.Enter, its BattleSceneController and BridgeState find: the
        /// root "scene", tagged as a scene's root, with its "ROOT" and its "Main Camera". It is
        /// there before the state enters, as the scene the program loads for it would be (the
        /// fly-in's additive load and a LoadLevel of a scene the project does not hold destroy
        /// nothing); the battle's end destroys it with the scene's controller.
        /// </summary>
        internal static GameObject BattleScene()
        {
            GameObject scene = new GameObject("scene") { tag = "sceneroot" };
            new GameObject("ROOT").transform.parent = scene.transform;
            GameObject camera = new GameObject("Main Camera");
            camera.AddComponent<Camera>();
            camera.transform.parent = scene.transform;
            return scene;
        }

        /// <summary>
        /// A fight as the server sends it, in the form the battle engine plays (the armies and
        /// the seed): the player's heroes where a layout puts them (hero id, gid, column, row; none
        /// in a prepare, where the player places them) against a soldier of the game's.
        /// </summary>
        internal static PlaybackData Playback(IList<long> layout = null)
        {
            DataSysWarrior warriors = Data<DataSysWarrior>(DataSysID.DS_WARRIOR);
            ArmyInfo left = new ArmyInfo();
            for (int i = 0; layout != null && i + 3 < layout.Count; i += 4)
            {
                PBViewHero hero = warriors.GetHero(layout[i]);
                PlaybackUtils.AddHeroGroup(left, LittleEmpire2.GameLogic.GameLogicUtil.CreateHeroInfo(hero, (int)layout[i + 2], (int)layout[i + 3]), hero.soldierLevel, true);
            }
            ArmyInfo right = new ArmyInfo();
            right.AddWarrior(WarriorInfo.Create(Soldier, 1, 0, 0, 0, 0, 2));
            BattleManager battle = new BattleManager(0.6F, 6, 6, 2, 1.95f, -4.2000003f);
            battle.PrepareFight(left, right, BattleMode.Default);
            return PlaybackUtils.Encode(battle.GetPlayback());
        }

        /// <summary>
        /// The heroes the player takes along, in the hero prepare frame: those he took the last
        /// time, else the first of its list (a tap on it).
        /// </summary>
        internal static void ChooseHero()
        {
            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FightHeroPrepare));
            Client.RunFrames(2);
            List<long> carried = Data<DataSysWarrior>(DataSysID.DS_WARRIOR).CarryedHeros;
            if (carried.Count == 0) PlayerInput.Tap(PrepareView + "List/Grid/item0/Item0");
            Assert.NotEmpty(carried);
        }

        /// <summary>The heroes a layout places (hero id, gid, column, row each), checked to be carried ones.</summary>
        internal static List<long> Placed(List<long> layout)
        {
            var placed = new List<long>();
            for (int i = 0; i < layout.Count; i += 4) placed.Add(layout[i]);
            Assert.NotEmpty(placed);
            Assert.Subset(new HashSet<long>(Data<DataSysWarrior>(DataSysID.DS_WARRIOR).CarryedHeros), new HashSet<long>(placed));
            return placed;
        }

        /// <summary>
        /// A level's fight as the player starts it: the level information frame, opened for the
        /// level as the adventure map's level button and a task's button open it, its fight
        /// button, then the hero prepare frame's hero and fight button. The city's camera flies to
        /// the battle island while the prepare reply, with the waves, comes. Returns the request.
        /// </summary>
        static PBBaseMessage FlyToLevel(params PlaybackData[] waves)
        {
            BattleScene();
            var info = (AdventureLevelInfoFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.AdventureLevelInfoFrame);
            info.Config = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(Level);
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AdventureLevelInfoFrame);
            PlayerInput.Tap("AdventureLevelInfo(Clone)/Panel/FightButton");
            ChooseHero();
            return Exchange(PBBaseMessage.Action.InstancePrepare, () => PlayerInput.Tap(PrepareView + "FightButton"),
                reply => reply.instancePrepare.response.playbacks.AddRange(waves));
        }

        /// <summary>
        /// The battle, once the battle state has entered and its armies' art is in: the battle
        /// frame's auto formation places the carried heroes, its fight button starts the fight,
        /// which the battle engine plays to its end; the result frame opens with the result.
        /// </summary>
        internal static void FightOnTheField()
        {
            Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is Battle3DState && Battle3DState.AllResReady);
            // The camera has turned to the player's side, where the fight button shows.
            Client.RunUntil(() => GameObject.Find("/" + BattleView + "ConfirmButton") != null);
            PlayerInput.Tap(BattleView + "FormationBoard/Auto");
            PlayerInput.Tap(BattleView + "ConfirmButton");
        }

        /// <summary>The battle frame's quit: back to the city, built again.</summary>
        internal static void LeaveBattle()
        {
            Client.Send(new GUIMsg("BattleQuit"));
            Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is BuildingState);
            Client.RunFrames(2);
        }

        internal static string Label(string path)
        {
            return GameObject.Find("/" + path).GetComponent<UILabel>().text;
        }

        internal static void Summary(Action<PBBattleSummaryMessage> set, bool leftWin)
        {
            // The dead as (type, count) pairs.
            PBBattleSummaryMessage summary = new PBBattleSummaryMessage { leftWin = leftWin };
            summary.rightWarriorDead.AddRange(new[] { Soldier, 1 });
            set(summary);
        }

        // Adventure levels

        [Fact]
        public void LevelFightFliesToTheIslandFightsTheReplysArmyAndShowsItsResult()
        {
            Assert.NotNull(Client);
            PlaybackData enemy = Playback();
            PBBaseMessage prepare = FlyToLevel(enemy);
            Assert.Equal(Level, prepare.instancePrepare.request.levelId);

            // The flight lands in the level's battle against the reply's army; the player places
            // his hero and fights, and the client reports the fight it played.
            int mark = Client.ReceivedCount;
            string timeLimit = null;
            PBBaseMessage fight = Exchange(PBBaseMessage.Action.InstanceFight, () =>
                {
                    FightOnTheField();
                    // While the fight runs, the constraints frame counts its time limit down.
                    Client.RunUntil(() => Battle3DState.eState == Battle3DState.EBattle3DRunningState.eFighting);
                    timeLimit = Label("EliteInstanceInfoUI(Clone)/FightPanel/Grid/Item(Clone)/num");
                },
                reply =>
                {
                    PBInstanceFightMessage.PBResponse response = reply.instanceFight.response;
                    Summary(s => response.summary = s, true);
                    response.reward.Add(new PBViewReward { type = 98000001, count = 100 });
                    response.star = 3;
                });
            Assert.Contains("Loaded level zc03 (additive)", Client.Log);
            Battle3DState battle = (Battle3DState)App.Game.GameStateMgr.ActiveState;
            Assert.Equal(enemy.randomSeed, Assert.Single(battle.GetPlayback()).randomSeed);
            PBInstanceFightMessage.PBRequest sent = fight.instanceFight.request;
            // The battle lights the field with its red and blue lights.
            Assert.NotNull(GameObject.Find("redlight").GetComponent<Light>());
            Assert.NotNull(GameObject.Find("bluelight").GetComponent<Light>());
            Assert.Equal(Level, sent.levelId);
            Assert.Equal(PBResultType.WIN, sent.type);
            Assert.Equal(3, sent.star);
            PBViewHero hero = Data<DataSysWarrior>(DataSysID.DS_WARRIOR).GetHero(Placed(sent.heroLayoutData)[0]);
            PlaybackData fought = Assert.Single(sent.playbacks);
            Assert.Equal(enemy.rightArmyData, fought.rightArmyData);
            Assert.Contains(hero.gid, fought.leftArmyData);
            Assert.True(battle.GetBattleManager().Result.IsLeftWin);
            Assert.True(Battle3DState.BattleResultMessageBack);
            Assert.Equal("[33FF00]1:30s", timeLimit);

            // The result frame shows the reward and the hero that fought.
            Client.RunUntil(() => App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BattleResultFrame));
            Client.RunFrames(60);
            Assert.Equal(new List<int> { 98000001, 100, 0 }, BattleResultFrame.rewards);
            Assert.Equal(3, BattleResultFrame.starNum);
            Assert.Equal("x100", Label(ResultView + "ResultRoot/Reward/Scroll/Grid/Item(Clone)/Number"));
            Assert.Equal("Lv." + (hero.level + 1), Label(ResultView + "ResultRoot/HeroHeadRoot/0/Level"));
            Assert.Null(DataSysPlayBackData.NextLevelData);
            Assert.Empty(Client.Requests(PBBaseMessage.Action.BattleErrorLog, mark));

            // Leaving takes the battle's scene and lights away.
            LeaveBattle();
            Assert.Null(GameObject.Find("scene"));
            Assert.Null(GameObject.Find("redlight"));
        }

        [Fact]
        public void LevelOfSeveralWavesFightsThemInTurnAndReportsThemAll()
        {
            Assert.NotNull(Client);
            PlaybackData first = Playback(), second = Playback();
            Assert.Equal(first.rightArmyData, second.rightArmyData);
            FlyToLevel(first, second);

            // The first wave won, the hero walks on to the next wave's field, which the program
            // clones, and fights again; the report holds both waves.
            PBBaseMessage fight = Exchange(PBBaseMessage.Action.InstanceFight, FightOnTheField, reply => Summary(s => reply.instanceFight.response.summary = s, true));
            PBInstanceFightMessage.PBRequest sent = fight.instanceFight.request;
            Assert.Equal(2, sent.playbacks.Count);
            Assert.All(sent.playbacks, p => Assert.Equal(first.rightArmyData, p.rightArmyData));
            Assert.Equal(PBResultType.WIN, sent.type);
            Assert.Equal(3, sent.star);
            Assert.Equal(3, Battle3DState.InstanceStar);
            Assert.Equal(2, FightRoundFrame.Instance.Round);
            LeaveBattle();
        }

        [Fact]
        public void NextLevelTakesItsConfigIntoTheRunningBattle()
        {
            Assert.NotNull(Client);
            InstanceLevelConfig config = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(Level);
            Battle3DState.CurrInstanceLevelConfig = null;
            InstanceLevelData next = new InstanceLevelData(new PlaybackData(), Level, false, new[] { new PlaybackData(), new PlaybackData() });

            // As BattleSceneController.Transit goes on to the next level.
            Battle3DState.PrepareInstanceData(next);

            Assert.Same(config, Battle3DState.CurrInstanceLevelConfig);
            Assert.Same(config, next.config);
        }

        // The battle

        [Fact]
        public void BattleSpeedCyclesOneTwoFourAndRunsTheGameAtItExceptWhileFrozen()
        {
            Assert.NotNull(Client);
            Battle3DState battle = (Battle3DState)App.Game.GameStateMgr.GetState(GameStateMgr.GAME_STATE_BATTLE3D);
            try
            {
                // As BattleMainFrame's speed button does.
                Assert.Equal(2, battle.BattleSpeedUp());
                Assert.Equal(2f, Time.timeScale);
                Assert.Equal(4, battle.BattleSpeedUp());
                Assert.Equal(4f, Time.timeScale);
                battle.IsFreezing = true;
                Assert.Equal(1f, Time.timeScale);
                battle.IsFreezing = false;
                Assert.Equal(4f, Time.timeScale);
                Assert.Equal(1, battle.BattleSpeedUp());
                Assert.Equal(1f, Time.timeScale);
            }
            finally
            {
                battle.CurrentBattleSpeed = 1;
            }
        }

        // Battle reports

        [Fact]
        public void BattleReportReplayFliesToTheIslandAndPlaysTheReportsFights()
        {
            Assert.NotNull(Client);
            PlaybackData first = Playback(new List<long> { 1, 20000001, 1, 0 }), second = Playback(new List<long> { 1, 20000001, 1, 1 });
            var report = new ReportItem
            {
                leftWin = true, leftArmyData = string.Join(",", first.leftArmyData), rightArmyData = string.Join(",", first.rightArmyData), randomSeed = first.randomSeed, versionId = first.versionId,
                leftArmyData2 = string.Join(",", second.leftArmyData), rightArmyData2 = string.Join(",", second.rightArmyData), randomSeed2 = second.randomSeed, versionId2 = second.versionId,
            };
            report.BattleRewards.Add(new ReportItem.ReportReward { type = 98000001, count = 10 });
            report.LootRewards.Add(new ReportItem.ReportReward { type = 32000001, count = 1 });
            // The sides' names, as the report frame sets them before its replay (its view is not
            // here).
            BattleMainFrame.SelfUserName = "Player";
            BattleMainFrame.OppoUserName = new[] { "Rival", "Second" };
            BattleMainFrame.OppoIconID = new[] { 1, 1 };
            BattleMainFrame.OppoLevel = new[] { 1, 1 };
            BattleScene();
            var button = new GameObject("DetailButton").AddComponent<BattleReportDetailButton>();
            button.Item = report;
            App.Game.GUIFrameMgr.PushStoreFrame();
            try
            {
                // As a report's replay button does.
                button.gameObject.SendMessage("OnClick");
                Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is Battle3DState && Battle3DState.AllResReady);
            }
            finally
            {
                UnityEngine.Object.Destroy(button.gameObject);
            }

            Battle3DState battle = (Battle3DState)App.Game.GameStateMgr.ActiveState;
            Assert.Equal(EBattle3DType.eBattleReport, Battle3DState.CurrentBattleType);
            Assert.Equal(new List<int> { first.randomSeed, second.randomSeed }, battle.GetPlayback().ConvertAll(p => p.randomSeed));
            Assert.True(BattleResultFrame.Summary.leftWin);
            Assert.Equal(new List<int> { 98000001, 10, 0, 32000001, 1, 0 }, BattleResultFrame.rewards);
            // Both fights play, one after the other, to the replay's end controls.
            Client.RunUntil(() => Battle3DState.eState == Battle3DState.EBattle3DRunningState.eIdle, 30);
            Assert.Equal(second.randomSeed, PlaybackUtils.Encode(battle.GetBattleManager().GetPlayback()).randomSeed);
            Assert.NotNull(GameObject.Find("/" + BattleView + "PlayBackQuit"));
            LeaveBattle();
        }

        // Elite adventure

        internal static T Data<T>(int id) where T : class
        {
            return App.Game.DataSysMgr.GetDataSys(id) as T;
        }

        // Event adventure and the fight-hero prepare

        [Fact]
        public void RaidFightStartsOnlyOnceTheHeroPrepareIsConfirmedAndReportsItsResult()
        {
            Assert.NotNull(Client);
            EventInstanceLevelConfig config = App.Game.ConfigureMgr.EventInstanceConfMgr.GetConfig(1, 1).LevelConfigList[0];
            PlaybackData enemy = Playback();
            BattleScene();
            int mark = Client.ReceivedCount;
            // The event level information frame, opened for the raid's level as its level button
            // does; its fight button opens the hero prepare frame first.
            var info = (EventAdventureLevelInfoFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EventAdventureLevelInfoFrame);
            info.Config = config;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.EventAdventureLevelInfoFrame);
            Assert.Equal("3/3", Label("EventAdventureLevelInfo(Clone)/Panel/ChallengeCount"));
            PlayerInput.Tap("EventAdventureLevelInfo(Clone)/Panel/Difficulties/0/FightButton");
            ChooseHero();
            Client.RunFrames(3);
            Assert.Empty(Client.Requests(PBBaseMessage.Action.RaidInstancePrepare, mark));

            // The prepare frame's fight button: the flight to the island and the prepare request.
            PBBaseMessage prepare = Exchange(PBBaseMessage.Action.RaidInstancePrepare, () => PlayerInput.Tap(PrepareView + "FightButton"),
                reply => reply.raidInstancePrepare.response.playback = enemy);
            Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FightHeroPrepare));
            Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EventAdventureLevelInfoFrame));
            Assert.Equal(new[] { 1, config.Difficulty }, new[] { prepare.raidInstancePrepare.request.type, prepare.raidInstancePrepare.request.difficulty });

            // The raid's battle, fought and reported by Battle3DState.OnFinish.
            PBBaseMessage fight = Exchange(PBBaseMessage.Action.RaidInstanceFight, FightOnTheField,
                reply =>
                {
                    Summary(s => reply.raidInstanceFight.response.summary = s, true);
                    reply.raidInstanceFight.response.reward.Add(new PBViewReward { type = 98000001, count = 20 });
                });
            Assert.Equal(EBattle3DType.eRaidInstance, Battle3DState.CurrentBattleType);
            Assert.Equal(enemy.randomSeed, Assert.Single(((Battle3DState)App.Game.GameStateMgr.ActiveState).GetPlayback()).randomSeed);
            PBRaidInstanceFightMessage.PBRequest sent = fight.raidInstanceFight.request;
            Assert.Equal(new[] { 1, config.Difficulty }, new[] { sent.type, sent.difficulty });
            Assert.Equal(PBRaidInstanceFightMessage.PBResultType.WIN, sent.resultType);
            Assert.Equal(enemy.rightArmyData, sent.playback.rightArmyData);
            Assert.True(Battle3DState.BattleResultMessageBack);
            Client.RunUntil(() => App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BattleResultFrame));
            Client.RunFrames(60);
            Assert.Equal("x20", Label(ResultView + "ResultRoot/Reward/Scroll/Grid/Item(Clone)/Number"));
            LeaveBattle();
        }

        // Sweep and star chests

        [Fact]
        public void LevelSweepHandsItsResultToTheCallerOnce()
        {
            Assert.NotNull(Client);
            var got = new List<PBInstanceSweepMessage>();
            // As the level information frame's sweep button does.
            PBBaseMessage sweep = Exchange(PBBaseMessage.Action.InstanceSweep, () => HttpInstanceMsgSender.SendSweepRequest(Level, 1, 3, got.Add),
                reply =>
                {
                    for (int i = 0; i < 3; i++)
                    {
                        var times = new PBInstanceSweepMessage.PBSweepReward();
                        times.reward.Add(new PBViewReward { type = 98000001, count = 10 });
                        reply.instanceSweep.response.result.Add(times);
                    }
                });

            Assert.Equal(new[] { Level, 1, 3 }, new[] { sweep.instanceSweep.request.levelId, sweep.instanceSweep.request.difficulty, sweep.instanceSweep.request.count });
            Assert.Equal(3, Assert.Single(got).response.result.Count);
            Assert.Null(HttpInstanceMsgHandler.InstanceSweepCallback);
        }

        [Fact]
        public void StarChestOpenHandsTheChestsRewardsToTheCaller()
        {
            Assert.NotNull(Client);
            var got = new List<PBStarChestOpenMessage>();
            // As the chest board's and the auto-pop reward frame's chests do.
            PBBaseMessage open = Exchange(PBBaseMessage.Action.StarChestOpen, () => HttpInstanceMsgSender.SendStarChestOpenRequest(81000001, 1, got.Add),
                reply => reply.starChestOpen.response.reward.Add(new PBViewReward { type = 98000001, count = 300 }));

            Assert.Equal(new[] { 81000001, 1 }, new[] { open.starChestOpen.request.instanceId, open.starChestOpen.request.level });
            Assert.Equal(300, Assert.Single(Assert.Single(got).response.reward).count);
        }

        // Scenarios

        [Fact]
        public void LevelsEndScenarioPlaysAfterTheWonFightBeforeItsResult()
        {
            Assert.NotNull(Client);
            var conf = new config.PBScenarioConf { gid = 61000001, levelId = Level, timePoint = 2 };
            App.Game.ConfigureMgr.ScenarioConfMgr.ParseConfig(new List<config.PBScenarioConf> { conf });
            try
            {
                // The level, not yet won, is fought and won.
                FlyToLevel(Playback());
                Exchange(PBBaseMessage.Action.InstanceFight, FightOnTheField, reply => Summary(s => reply.instanceFight.response.summary = s, true));
                var frame = (ScenarioFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ScenarioFrame);
                Client.RunUntil(() => frame.IsActive);
                Assert.Equal(61000001, frame.Config.ScenarioID);
                Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BattleResultFrame));

                // As the scenario's close button does: the result follows.
                Client.Send(new GUIMsg("OnScenarioCloseBtn"));
                Assert.False(frame.IsActive);
                Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BattleResultFrame));
                LeaveBattle();
            }
            finally
            {
                App.Game.ConfigureMgr.ScenarioConfMgr.ParseConfig(new List<config.PBScenarioConf>());
            }
        }

        // Formations and their names

        [Fact]
        public void FormationIsSavedUnderItsNameWithTheHeroesPlacedOnTheField()
        {
            Assert.NotNull(Client);
            // A hero of the player's army as the embattle operation places it.
            LogicObj hero = LogicObjFactory.CreateTempWarroir(LittleEmpire2.Base.Util.SysUtil.GenId(), new GameObject("hero"));
            hero.GetComp<CharacterDataComp>(LogicObjCompID.COMPID_CHARACTER_DATA).Initiate(20000001, 1, 1, 2, 1, true, true);
            Client.RunFrames(2);
            try
            {
                // As a formation slot of the formation frame and the name frame's confirm do.
                FormationSetNameFrame.Index = 2;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.FormationSetNameFrame);
                FormationSetNameFrame.Instance.FormationSetName("Vanguard");

                PBViewLayout saved = Data<DataSysFormantion>(DataSysID.DS_FORMATION).LoadFormation(2);
                Assert.Equal("Vanguard", saved.name);
                Assert.Equal(new List<long> { 1, 20000001, 2, 1 }, saved.heroLayoutData);
                Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FormationSetNameFrame));
            }
            finally
            {
                App.Game.LogicSceneMgr.DestroyLogicObj(hero.Guid);
                Client.RunFrames(2);
            }
        }
    }
}
