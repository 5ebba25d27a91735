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
        const string BattleView = "BattleMainUI(Clone)/", ResultView = "BattleResultUI(Clone)/", PrepareView = "FightHeroPrepareUI(Clone)/";

        static GameClient Client
        {
            get { return GameClient.Shared; }
        }

        /// <summary>
        /// Sends as the job's button does, with the server's reply given by reply, and returns the
        /// request once the client handled the reply.
        /// </summary>
        static PBBaseMessage Exchange(PBBaseMessage.Action action, Action send, Action<PBBaseMessage> reply)
        {
            return Exchange(action, send, (request, answer) => reply(answer));
        }

        static PBBaseMessage Exchange(PBBaseMessage.Action action, Action send, Action<PBBaseMessage, PBBaseMessage> reply)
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
        static GameObject BattleScene()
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
        static PlaybackData Playback(IList<long> layout = null)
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
        static void ChooseHero()
        {
            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FightHeroPrepare));
            Client.RunFrames(2);
            List<long> carried = Data<DataSysWarrior>(DataSysID.DS_WARRIOR).CarryedHeros;
            if (carried.Count == 0) PlayerInput.Tap(PrepareView + "List/Grid/item0/Item0");
            Assert.NotEmpty(carried);
        }

        /// <summary>The heroes a layout places (hero id, gid, column, row each), checked to be carried ones.</summary>
        static List<long> Placed(List<long> layout)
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
        static void FightOnTheField()
        {
            Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is Battle3DState && Battle3DState.AllResReady);
            // The camera has turned to the player's side, where the fight button shows.
            Client.RunUntil(() => GameObject.Find("/" + BattleView + "ConfirmButton") != null);
            PlayerInput.Tap(BattleView + "FormationBoard/Auto");
            PlayerInput.Tap(BattleView + "ConfirmButton");
        }

        /// <summary>The battle frame's quit: back to the city, built again.</summary>
        static void LeaveBattle()
        {
            Client.Send(new GUIMsg("BattleQuit"));
            Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is BuildingState);
            Client.RunFrames(2);
        }

        static string Label(string path)
        {
            return GameObject.Find("/" + path).GetComponent<UILabel>().text;
        }

        static void Summary(Action<PBBattleSummaryMessage> set, bool leftWin)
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

        // Abyss

        [Fact]
        public void AbyssChestListsItsRewardsAndShowsWhatWasFetched()
        {
            Assert.NotNull(Client);
            const int Instance = 83000001;
            var baseConf = new config.PBAbyssInstanceBaseConf { instanceId = Instance, nameId = "abyss_1" };
            baseConf.firstReward.Add(new config.PBConfReward { type = 98000001, count = 500 });
            baseConf.firstReward.Add(new config.PBConfReward { type = 98000002, count = 20 });
            AbyssInstanceConfig config = new AbyssInstanceConfig(baseConf);
            var abyss = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
            abyss.AddAbyssInstances(new List<PBViewUserAbyssInstance> { new PBViewUserAbyssInstance { instanceId = Instance, firstReward = (int)RewardStatus.Available } });
            GUIFrame rewardFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame)
                ?? App.Game.GUIFrameMgr.GUIFrameBuilder.BuildGuiFrame<ReceiveRewardFrame>((int)GameFrameID.ReceiveRewardFrame);

            // As the abyss frame's first chest button does.
            AbyssChestFrame.ShowFrame(true, config);
            Client.RunFrames(2);
            AbyssChestFrameWrapper chest = AbyssChestFrame.Instance.Root.GetComponent<AbyssChestFrameWrapper>();
            Assert.Equal(2, chest.BaseType.Grid.transform.childCount);
            Assert.Contains("x500", chest.BaseType.DescLabel.text);

            PBBaseMessage fetch = Exchange(PBBaseMessage.Action.abyssInstanceGetReward, chest.OnFetchBtn,
                reply => reply.abyssInstanceGetReward.response.reward.Add(new PBViewReward { type = 98000001, count = 500 }));

            Assert.Equal(Instance, fetch.abyssInstanceGetReward.request.instanceId);
            Assert.Equal(0, fetch.abyssInstanceGetReward.request.type);
            Assert.True(rewardFrame.IsActive);
            Assert.Equal(500, Assert.Single(((ReceiveRewardFrame)rewardFrame).Rewards).count);
            App.Game.GUIFrameMgr.DeActive(rewardFrame.ID, false);
            App.Game.GUIFrameMgr.DeActive(AbyssChestFrame.Instance.ID, false);
        }

        static T Data<T>(int id) where T : class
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

        // Abyss

        [Fact]
        public void AbyssEnterSweepAndRecordGoToTheServerAndBack()
        {
            Assert.NotNull(Client);
            const int Instance = 83000002, LevelId = 84000001;
            var abyss = Data<DataSysAbyss>(DataSysID.DS_ABYSS);
            // Entering: the instance as the server then holds it comes back in the player's data.
            PBBaseMessage enter = Exchange(PBBaseMessage.Action.abyssInstanceEnter, () => HttpAbyssSender.SendEnterRequest(Instance, null),
                reply =>
                {
                    var city = new PBViewUser { hasAbyssInstance = true };
                    city.abyssInstance.Add(new PBViewUserAbyssInstance { instanceId = Instance, levelId = LevelId, status = 1 });
                    reply.abyssInstanceEnter.commonResponse.city = city;
                });
            Assert.Equal(Instance, enter.abyssInstanceEnter.request.instanceId);
            Assert.Equal(LevelId, abyss.GetCurrentLevelID(Instance));

            PlaybackData enemy = Playback();
            // The sweep and the record's replay go to their callers.
            PBBaseMessage swept = null, record = null;
            PBBaseMessage sweep = Exchange(PBBaseMessage.Action.abyssInstanceFight, () => HttpAbyssSender.SendSweepRequest(Instance, (req, resp) => swept = resp),
                reply => reply.abyssInstanceFight.response.extraReward.Add(new PBViewReward { type = 98000001, count = 5 }));
            Exchange(PBBaseMessage.Action.abyssInstanceRankPlayback, () => HttpAbyssSender.SendAbyssInstanceRankPlaybackMessage(Instance, LevelId, 7, 0, (req, resp) => record = resp),
                reply => reply.abyssInstanceRankPlayback.response.playback = enemy);
            Assert.True(sweep.abyssInstanceFight.request.isSweep);
            Assert.Equal(5, Assert.Single(swept.abyssInstanceFight.response.extraReward).count);
            Assert.Equal(enemy.randomSeed, record.abyssInstanceRankPlayback.response.playback.randomSeed);
        }

        [Fact]
        public void AbyssPrepareEntersTheAbyssBattleWithTheReplysArmyAndReportsItsFight()
        {
            Assert.NotNull(Client);
            const int Instance = 83000002, LevelId = 84000001;
            PlaybackData enemy = Playback();
            AbyssInstanceLevelConfig config = App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetInstanceLevelConfig(LevelId);
            var instance = new PBViewUserAbyssInstance { instanceId = Instance, levelId = LevelId, status = 1 };
            BattleScene();
            // As the abyss level frame's fight does (that frame has no view here): the hero
            // prepare for the instance, whose fight button sends the prepare request.
            Data<DataSysAbyss>(DataSysID.DS_ABYSS).BuildAbysHeroData(instance);
            FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(() =>
            {
                Battle3DState.CurrAbyssConfig = config;
                HttpAbyssSender.SendPrepareRequest(LevelId);
            }, FightHeroPrepareFrame.EPrepareType.eAbyss, instance);
            ChooseHero();
            PBBaseMessage prepare = Exchange(PBBaseMessage.Action.abyssInstancePrepare, () => PlayerInput.Tap(PrepareView + "FightButton"),
                reply => reply.abyssInstancePrepare.response.playback = enemy);
            Assert.Equal(LevelId, prepare.abyssInstancePrepare.request.levelId);

            // The reply switches to the abyss's battle scene, whose state enters whole. The fight
            // button locks the heroes placed, then the fight is played and reported.
            int mark = Client.ReceivedCount;
            Client.Server.Answering = (request, reply) =>
            {
                if (request.action != PBBaseMessage.Action.abyssInstanceFight || request.abyssInstanceFight.request.playback == null) return;
                Summary(s => reply.abyssInstanceFight.response.summary = s, true);
                reply.abyssInstanceFight.response.star = 2;
            };
            try
            {
                FightOnTheField();
                Client.RunUntil(() => Client.Requests(PBBaseMessage.Action.abyssInstanceFight, mark).Count == 2 && App.HttpManager.State == LittleEmpire2.Base.Network.Http.HttpManagerBase.SendingState.Idle);
            }
            finally
            {
                Client.Server.Answering = null;
            }
            Assert.Contains("Switching: load scene zc05", Client.Log);
            Assert.Equal(EBattle3DType.eAbyss, Battle3DState.CurrentBattleType);
            Assert.Equal(enemy.randomSeed, Assert.Single(((Battle3DState)App.Game.GameStateMgr.ActiveState).GetPlayback()).randomSeed);
            List<PBBaseMessage> sent = Client.Requests(PBBaseMessage.Action.abyssInstanceFight, mark);
            Placed(sent[0].abyssInstanceFight.request.heroLayoutData);
            Assert.Equal(Instance, sent[1].abyssInstanceFight.request.instanceId);
            Assert.Equal(enemy.rightArmyData, sent[1].abyssInstanceFight.request.playback.rightArmyData);
            Client.RunUntil(() => App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BattleResultFrame));
            Assert.Equal(2, BattleResultFrame.starNum);

            // Leaving goes back to the abyss's field in the city; its frame's back button leaves it.
            LeaveBattle();
            BuildingState city = (BuildingState)App.Game.GameStateMgr.ActiveState;
            Assert.True(AbyssField.ActiveField.IsInAbyss);
            city.PopFromAbyssField();
            Assert.False(AbyssField.ActiveField.IsInAbyss);
        }

        // Crusade

        [Fact]
        public void CrusadeOpponentFightFliesToTheAirboatAndKeepsTheBonusAndRevivedHero()
        {
            Assert.NotNull(Client);
            var user = Data<DataSysUser>(DataSysID.DS_USER);
            PBViewCrusade before = user.ViewUser.crusade;
            PlaybackData enemy = Playback();
            BattleScene();
            // The airboat's anchor on the city's crusade field, a scene object.
            Transform field = GameObject.Find("ROOT/root/CrusadeField").transform;
            GameObject anchor = field.Find("AirboatAnchor") != null ? field.Find("AirboatAnchor").gameObject : new GameObject("AirboatAnchor");
            anchor.transform.parent = field;
            // The opponent the challenge frame holds (its view is not here).
            CrusadeChallengeFrame.Instance.opponent = new PBViewCrusade.PBOpponent { index = 2, nickname = "Guard" };
            App.Game.GUIFrameMgr.Active((int)GameFrameID.CrusadeSuggestFriendFrame);
            // The crusade as the player has it, entered.
            user.ViewUser.crusade = new PBViewCrusade();
            try
            {
                // As the challenge frame's fight does (that frame has no view here): the hero
                // prepare for the crusade, whose fight button chooses the opponent; the reply holds
                // the crusade as the player now has it.
                FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(() => HttpCrusadeSender.SendPBCrusadeChooseOpponentMessage(2), FightHeroPrepareFrame.EPrepareType.eCrusade);
                ChooseHero();
                PBBaseMessage choose = Exchange(PBBaseMessage.Action.CrusadeChooseOpponent, () => PlayerInput.Tap(PrepareView + "FightButton"),
                    reply =>
                    {
                        reply.crusadeChooseOpponent.response.playback = enemy;
                        reply.crusadeChooseOpponent.commonResponse.city = new PBViewUser { crusade = new PBViewCrusade() };
                    });
                Assert.Equal(2, choose.crusadeChooseOpponent.request.id);
                Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CrusadeSuggestFriendFrame));

                // The city's camera flies to the airboat, into the crusade's battle; its fight is
                // reported by Battle3DState.OnFinish.
                PBBaseMessage fight = Exchange(PBBaseMessage.Action.CrusadeFight, FightOnTheField,
                    reply =>
                    {
                        Summary(s => reply.crusadeFight.response.summary = s, true);
                        reply.crusadeFight.response.bonus = 5;
                        reply.crusadeFight.response.reviveHeros.Add(20000001);
                    });
                Assert.Equal(EBattle3DType.eCrusade, Battle3DState.CurrentBattleType);
                PBCrusadeFightMessage.PBRequest sent = fight.crusadeFight.request;
                Assert.Equal(2, sent.id);
                Assert.Equal(PBCrusadeFightMessage.PBResultType.WIN, sent.type);
                Assert.Equal(enemy.rightArmyData, sent.playback.rightArmyData);
                Placed(sent.heroLayoutData);
                Assert.True(Battle3DState.BattleResultMessageBack);
                Assert.Equal(new List<int> { 5 }, CrusadeFrame.lastWinBuffs);
                Assert.Equal(20000001, CrusadeResultFrame.ReBoneHeroId);
                LeaveBattle();
            }
            finally
            {
                user.ViewUser.crusade = before;
            }
        }

        [Fact]
        public void CrusadeWithAFriendListsTheFriendsHeroesInTheFriendToWarFrame()
        {
            Assert.NotNull(Client);
            PBBaseMessage friend = Exchange(PBBaseMessage.Action.CrusadeFriend, HttpCrusadeSender.SendPBCrusadeFriendMessage,
                reply => reply.crusadeFriend.response.heros.Add(new PBCrusadeFriendMessage.FriendHero { user = new PBViewUserSimple { id = 1002, name = "Ally" } }));

            Assert.NotNull(friend.crusadeFriend);
            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FriendToWarFrame));
            Assert.Equal("Ally", Data<DataSysFriends>(DataSysID.DS_FRIENDS).CrusadeList[1002].user.name);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FriendToWarFrame, false);
        }

        [Fact]
        public void CrusadeSweepAndRewardsGoToTheirCallers()
        {
            Assert.NotNull(Client);
            PBBaseMessage swept = null, rewarded = null;
            Exchange(PBBaseMessage.Action.CrusadeSweep, () => HttpCrusadeSender.SendPBCrusadeSweepMessage((req, resp) => swept = resp), reply => { });
            Exchange(PBBaseMessage.Action.CrusadeReward, () => HttpCrusadeSender.SendPBCrusadeRewardMessage((req, resp) => rewarded = resp), reply => { });

            Assert.True(swept.crusadeSweep.commonResponse.success);
            Assert.True(rewarded.crusadeReward.commonResponse.success);
        }

        [Fact]
        public void CrusadeStagesAreGuardedByOneSoldierOfEachTypeCountPair()
        {
            Assert.NotNull(Client);
            var user = Data<DataSysUser>(DataSysID.DS_USER);
            PBViewCrusade before = user.ViewUser.crusade;
            // The crusade's soldiers as (type, count) pairs: the player's soldier type and a type
            // with no config.
            user.ViewUser.crusade = new PBViewCrusade();
            user.ViewUser.crusade.soldiers.AddRange(new[] { 21000001, 30, 21000099, 10 });
            // The soldier's model and texture, which the game data leaves out.
            config.PBWarriorItemConf soldier = App.Game.ConfigureMgr.GetWarriorConf(21000001);
            soldier.model = soldier.model ?? "soldier_model";
            soldier.texture = soldier.texture ?? "soldier_texture_1";
            int mark = Client.Log.Count;
            var field = new GameObject("CrusadeField");
            try
            {
                var manager = field.AddComponent<LittleEmpire2.GameLogic.City.CrusadeSoldierManager>();
                manager.Spawn(new[] { new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0) });

                // One soldier stands on the first stage; the second pair's type has none to make,
                // and the third stage has no pair.
                List<string> log = Client.Log.GetRange(mark, Client.Log.Count - mark);
                Assert.Single(log.FindAll(e => e.Contains("WConf is null. Type: 21000099")));
                Assert.Empty(log.FindAll(e => e.Contains("WConf is null. Type: 30")));
            }
            finally
            {
                UnityEngine.Object.Destroy(field);
                user.ViewUser.crusade = before;
            }
        }

        // Arena and the cross-server arena

        [Fact]
        public void ArenaListsOpponentsAndTheRankListAndFightsTheChosenOne()
        {
            Assert.NotNull(Client);
            var list = Data<DataSysBattleList>(DataSysID.DS_BATTLELIST);
            long me = Data<DataSysUser>(DataSysID.DS_USER).ViewUser.userInfo.id;
            // The opponents, as the list's refresh button asks for them (refreshing costs nothing).
            if (App.Game.ConfigureMgr.Cfg.globalConf == null) App.Game.ConfigureMgr.Cfg.globalConf = new config.PBGlobalConf();
            PBBaseMessage find = Exchange(PBBaseMessage.Action.FindPVPOpponent, () => Client.Send(new GUIMsg("RefreshBattleListMsg")),
                reply =>
                {
                    reply.findPVPOpponent.response.opps.Add(new PBViewPVPOpponent { userSimple = new PBViewUserSimple { id = 1002, name = "Rival" } });
                    reply.findPVPOpponent.response.opps.Add(new PBViewPVPOpponent { userSimple = new PBViewUserSimple { id = me, name = "Player" } });
                });
            Assert.NotNull(find.findPVPOpponent);
            Assert.False(list.BattleItemInfos[1002].Self);
            Assert.True(list.BattleItemInfos[me].Self);

            // The rank list, as its tab asks for it.
            BattleListFrame.Instance.CurTab = 0;
            PBBaseMessage rank = Exchange(PBBaseMessage.Action.GetPVPTopRank, () => Client.Send(new GUIMsg("TopListMsg")),
                reply => reply.getPVPTopRank.response.topRankItems.Add(new PBViewPVPRankItem { id = 1002 }));
            Assert.Equal(0, rank.getPVPTopRank.request.rankType);
            Assert.Equal(1002, Assert.Single(list.TopListInfos).Key);

            // The fight: the chosen opponent's challenge button opens the hero prepare frame, whose
            // fight button takes the city's camera to the arena, into the battle.
            BattleScene();
            int mark = Client.ReceivedCount;
            Client.Send(new PvpWithOtherMsg("PvpWithOtherMsg") { Item = list.BattleItemInfos[1002] });
            ChooseHero();
            PlayerInput.Tap(PrepareView + "FightButton");
            PBBaseMessage fight = Exchange(PBBaseMessage.Action.ArenaPVPFight, FightOnTheField,
                (request, reply) =>
                {
                    // The server fights the layout the client sent and sends the fight back.
                    PBArenaPVPFightMessage message = reply.arenaPVPFight;
                    Summary(s => message.response.summary = s, true);
                    message.response.playback = Playback(request.arenaPVPFight.request.layout.heroLayoutData);
                    message.response.reward.Add(new PBViewReward { type = 98000001, count = 40 });
                });
            Assert.Equal(EBattle3DType.eArena, Battle3DState.CurrentBattleType);
            Assert.Equal(1002, fight.arenaPVPFight.request.oppId);
            Assert.False(fight.arenaPVPFight.request.sweep);
            // The heroes the auto formation placed.
            Placed(fight.arenaPVPFight.request.layout.heroLayoutData);

            // The client plays the server's fight, at the speed its speed button sets, to the same
            // end, and shows its result.
            Client.Send(new GUIMsg("BattleSpeedUp"));
            Assert.Equal(2f, Time.timeScale);
            Client.RunUntil(() => App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BattleResultFrame), 30);
            Battle3DState battle = (Battle3DState)App.Game.GameStateMgr.ActiveState;
            Assert.True(battle.GetBattleManager().Result.IsLeftWin);
            Assert.Empty(Client.Requests(PBBaseMessage.Action.BattleErrorLog, mark));
            Assert.True(BattleListFrame.Instance.Win);
            Client.RunFrames(60);
            Assert.Equal("Rival", Label(ResultView + "ResultRoot/FightingCapacity/Right/Name"));
            Assert.Equal("x40", Label(ResultView + "ResultRoot/Reward/Scroll/Grid/Item(Clone)/Number"));

            // Back in the city, at normal speed.
            LeaveBattle();
            Assert.Equal(1f, Time.timeScale);
            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.MainUIFrame));
            BattleListFrame.Instance.NeedShowBattleRet = false;

            // The sweep of a beaten opponent goes to its caller.
            PBBaseMessage swept = null;
            PBBaseMessage sweep = Exchange(PBBaseMessage.Action.ArenaPVPFight, () => HttpPvpSender.SendArenaPVPSweepRequset(1002, (req, resp) => swept = resp), reply => { });
            Assert.True(sweep.arenaPVPFight.request.sweep);
            Assert.NotNull(swept);
        }

        [Fact]
        public void CrossArenaChallengeShowsTheOpponentsHeroes()
        {
            Assert.NotNull(Client);
            var item = new BattleItemInfo { opp = new PBViewCrossArenaOpponent { userSimple = new PBViewUserSimple { userId = 2002, rank = 4 } } };
            BattleListFrame.viewMulServerPvpHeros = true;
            try
            {
                // As an opponent's challenge button in the cross-server arena does.
                Client.Send(new PvpWithOtherMsg("PvpWithOtherMsg") { Item = item });

                Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CrossArenaHerosFrame));
                Assert.Same(item, CrossArenaHerosFrame.Instance.Info);
            }
            finally
            {
                BattleListFrame.viewMulServerPvpHeros = false;
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrossArenaHerosFrame, false);
            }
        }

        [Fact]
        public void CrossServerPvpFightSendsTheThreeFormationsAgainstTheOpponentsRank()
        {
            Assert.NotNull(Client);
            var formations = Data<DataSysFormantion>(DataSysID.DS_FORMATION);
            foreach (DataSysFormantion.FormationType slot in new[] { DataSysFormantion.FormationType.CrossArena1, DataSysFormantion.FormationType.CrossArena2, DataSysFormantion.FormationType.CrossArena3 })
            {
                formations.SaveFormationToDisk((int)slot, false, new PBViewLayout { heroLayoutData = { 1, 20000001, (long)slot, 1 } });
            }
            CrossArenaHerosFrame.Instance.Info = new BattleItemInfo { opp = new PBViewCrossArenaOpponent { userSimple = new PBViewUserSimple { userId = 2002, rank = 4 } } };
            Battle3DState.CurrentBattleType = EBattle3DType.eCrossArena;

            // As the battle frame's fight button sends a cross-server fight.
            PBBaseMessage fight = Exchange(PBBaseMessage.Action.CrossArenaFight, BattleMainFrame.Instance.DoFight,
                reply => reply.crossArenaFight.response.isWin = true);

            Assert.Equal(4, fight.crossArenaFight.request.rank);
            Assert.Equal(new long[] { 21, 22, 23 }, fight.crossArenaFight.request.layout.ConvertAll(l => l.heroLayoutData[2]));
            Assert.True(BattleResultFrame.Summary.leftWin);
        }

        // Chicken run

        [Fact]
        public void ChickenRunEscortInviteAndAttackKeepWhatTheServerSends()
        {
            Assert.NotNull(Client);
            var chicken = Data<DataSysChickenRun>(DataSysID.DS_CHICKEN_RUN);
            // The escort: a run being prepared opens its start frame.
            Exchange(PBBaseMessage.Action.ChickenRunEscort, HttpChickenRunSender.SendChickenRunEscort,
                reply =>
                {
                    reply.chickenRunEscort.response.status = 0;
                    reply.chickenRunEscort.response.remainAttackCount = 3;
                    reply.chickenRunEscort.response.invitedFriends.Add(1002);
                });
            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ChickenRunStartFrame));
            Assert.Equal(new List<long> { 1002 }, chicken.InvitedFriends);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChickenRunStartFrame, false);

            // The invite, as the invite frame's confirm sends the chosen friends.
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ChickRunInviteFriendFrame);
            PBBaseMessage invite = Exchange(PBBaseMessage.Action.ChickenRunInvite, () => HttpChickenRunSender.SendChickenRunInvite(new List<long> { 1003 }),
                reply => reply.chickenRunInvite.response.invitedFriends.AddRange(new long[] { 1002, 1003 }));
            Assert.Equal(new List<long> { 1003 }, invite.chickenRunInvite.request.friends);
            Assert.Equal(new List<long> { 1002, 1003 }, chicken.InvitedFriends);
            Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ChickRunInviteFriendFrame));

            // The attack on a target, as the battle frame's fight button sends it.
            chicken.CurrentLootTarget = new PBChickenRunLootSearchMessage.PBTarget { ownerId = 2002, quality = 1 };
            chicken.RemainAttackCount = 3;
            Battle3DState.CurrentBattleType = EBattle3DType.eChickRunFight;
            PBBaseMessage attack = Exchange(PBBaseMessage.Action.ChickenRunAttack, BattleMainFrame.Instance.DoFight,
                reply =>
                {
                    reply.chickenRunAttack.response.win = true;
                    reply.chickenRunAttack.response.rewards.AddRange(new[] { 98000001, 60 });
                });
            Assert.Equal(2002, attack.chickenRunAttack.request.userId);
            Assert.True(BattleResultFrame.Summary.leftWin);
            Assert.Equal(new List<int> { 98000001, 60, 0 }, BattleResultFrame.rewards);
            Assert.Equal(2, chicken.RemainAttackCount);
        }

        [Fact]
        public void ChickenRunLootSearchKeepsThePathsTargetsAndPutsThemOnTheBridge()
        {
            Assert.NotNull(Client);
            var chicken = Data<DataSysChickenRun>(DataSysID.DS_CHICKEN_RUN);
            GameObject scene = BattleScene();
            try
            {
                // As a path of the chicken run map does (that frame has no view here).
                PBBaseMessage search = Exchange(PBBaseMessage.Action.ChickenRunLootSearch, () => HttpChickenRunSender.SendChickenRunLootSearch(2),
                    reply =>
                    {
                        PBChickenRunLootSearchMessage.PBResponse response = reply.chickenRunLootSearch.response;
                        response.targets.Add(new PBChickenRunLootSearchMessage.PBTarget { ownerId = 2002, quality = 1, remainTime = 60, totalTime = 120 });
                        response.pathBuffInfo.AddRange(new[] { 7, 3 });
                        response.escortHeros.Add(20000001);
                        response.remainAttackCount = 4;
                    });
                Assert.Equal(2, search.chickenRunLootSearch.request.path);
                Assert.Equal(2002, Assert.Single(chicken.CurrentPathTargets).ownerId);
                Assert.Equal(new[] { 2, 7, 3, 4 }, new[] { chicken.CurrentTargetsPathIndex, chicken.CurrentTargetsPathBuffId, chicken.CurrentTargetsPathBuffLevel, chicken.RemainAttackCount });
                Assert.Equal(new List<int> { 20000001 }, chicken.EscortHeros);

                // The bridge's scene, where the target runs on one of the roads.
                Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is BridgeState);
                Assert.Contains("Switching: load scene zc01", Client.Log);
                Assert.Equal(BridgeState.EUsefulType.eChickenLootChoose, BridgeState.CurrentUsefulType);
                Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ChickenLootChooseFrame));
                GameObject runner = Assert.Single(((BridgeState)App.Game.GameStateMgr.ActiveState).chickensModelList);
                Vector3 start = runner.transform.position;
                Client.RunFrames(30);
                Assert.NotEqual(start, runner.transform.position);

                // As the choose frame's back button does.
                App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, false, 0), true);
                Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is BuildingState);
                Client.RunFrames(1);
                Assert.True(runner == null);
                Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ChickenLootChooseFrame));
            }
            finally
            {
                UnityEngine.Object.Destroy(scene);
            }
        }

        [Fact]
        public void ChickenInfoOfALootTargetShowsItsRewardsWithTheirIcons()
        {
            Assert.NotNull(Client);
            var target = new PBChickenRunLootSearchMessage.PBTarget { ownerId = 2002, quality = 1, owner = new PBPlayer { nickname = "Owner" } };
            target.rewards.AddRange(new[] { (int)GlobalType.Stamina, 5, (int)GlobalType.Gold, 100 });
            // As a target on the loot choose map opens its information.
            ChickenInfoFrame.Instance.OpenChickenInfoFrame(target, 0, 0);
            try
            {
                Transform grid = ChickenInfoFrame.Instance.Root.transform.Find("RewardRoot/RewardGrid");
                Assert.Equal(new[] { "icon_fatigue", "icon_gold" }, new[] { grid.GetChild(0).GetComponent<UISprite>().spriteName, grid.GetChild(1).GetComponent<UISprite>().spriteName });
                Assert.Equal("5", grid.GetChild(0).GetChild(0).GetComponent<UILabel>().text);
            }
            finally
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChickenInfoFrame, false);
            }
        }

        // Loot, the loot list and resource rob

        [Fact]
        public void LootListOfAFragmentOpensWithItsOpponentsAndTheLootFightReportsItsResult()
        {
            Assert.NotNull(Client);
            // As a fragment of the loot frame asks for its holders.
            PBBaseMessage find = Exchange(PBBaseMessage.Action.ArenaGrabFindOpps, () => LootListFrame.Instance.HandleFragmentClick(32000001),
                reply => reply.arenaGrabFindOpps.response.opps.Add(new PBViewPVPOpponent { userSimple = new PBViewUserSimple { id = 2003 } }));
            Assert.Equal(32000001, find.arenaGrabFindOpps.request.fragment);
            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.LootListFrame));
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.LootListFrame, false);

            // The fight against one, as the battle frame's fight button sends it.
            DataSysPlayBackData.LootTarget = new PBViewPVPOpponent { userSimple = new PBViewUserSimple { id = 2003 } };
            Battle3DState.CurrentBattleType = EBattle3DType.eLoot;
            Battle3DState.PVPArenaMailId = -1;
            PBBaseMessage fight = Exchange(PBBaseMessage.Action.ArenaGrabFight, BattleMainFrame.Instance.DoFight,
                reply =>
                {
                    Summary(s => reply.arenaGrabFight.response.summary = s, true);
                    reply.arenaGrabFight.response.reward.Add(new PBViewReward { type = 32000001, count = 1 });
                });
            Assert.Equal(new long[] { 2003, 32000001 }, new[] { fight.arenaGrabFight.request.oppId, fight.arenaGrabFight.request.fragment });
            Assert.False(fight.arenaGrabFight.request.grabFiveTimes);
            Assert.True(BattleResultFrame.Summary.leftWin);
            Assert.Equal(new List<int> { 32000001, 1, 0 }, BattleResultFrame.rewards);
        }

        [Fact]
        public void ResourceRobFightNamesTheDefendersAndReportsItsResult()
        {
            Assert.NotNull(Client);
            // As a rob target's attack button and the battle frame's fight button do.
            DataSysWarrior.RobUserId = 2004;
            DataSysWarrior.HelpUserId = 0;
            Battle3DState.CurrentBattleType = EBattle3DType.eRobSlave;
            PBBaseMessage fight = Exchange(PBBaseMessage.Action.CageAttack, BattleMainFrame.Instance.DoFight,
                reply =>
                {
                    reply.cageAttack.response.win = true;
                    reply.cageAttack.response.defenseName.Add("Keeper");
                    reply.cageAttack.response.icon.Add(3);
                });

            Assert.Equal(2004, fight.cageAttack.request.enemyId);
            Assert.True(BattleResultFrame.Summary.leftWin);
            Assert.Equal(new List<string> { "Keeper" }, DataSysWarrior.OppoNames);
            Assert.Equal(new List<int> { 3 }, DataSysWarrior.OppoIcons);
        }
    }
}
