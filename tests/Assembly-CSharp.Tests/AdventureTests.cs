using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.Scripts.Battle;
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
        const int Level = 89000001;

        static GameClient Client
        {
            get
            {
                GameClient client = GameClient.Shared;
                // BuildingState.Enter stopped at the city scene's first lookup, and Main quits on
                // such an error after 5 s: called off.
                UnityEngine.Object.FindObjectOfType<Main>().CancelInvoke("ForceQuitOnError");
                return client;
            }
        }

        /// <summary>
        /// Sends as the job's button does, with the server's reply given by reply, and returns the
        /// request once the client handled the reply.
        /// </summary>
        static PBBaseMessage Exchange(PBBaseMessage.Action action, Action send, Action<PBBaseMessage> reply)
        {
            GameClient client = Client;
            int mark = client.ReceivedCount;
            client.Server.Answering = (request, answer) => { if (request.action == action) reply(answer); };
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
        /// What the server sends to prepare a fight: the enemy army, one soldier (BattleTests'
        /// tables), and the seed.
        /// </summary>
        static PlaybackData Enemy()
        {
            Assert.NotNull(Client);
            BattleTests.LoadConfigs();
            ArmyInfo right = new ArmyInfo();
            right.AddWarrior(WarriorInfo.Create(BattleTests.Soldier, 0, 0, 0, 0, 0, 2));
            BattleManager battle = new BattleManager(0.6F, 6, 6, 2, 1.95f, -4.2000003f);
            battle.PrepareFight(new ArmyInfo(), right, BattleMode.Default);
            PlaybackData prepared = PlaybackUtils.Encode(battle.GetPlayback());
            // The client's own tables again, for what follows.
            new ConfigsLoader().Load(App.Game.ConfigureMgr.Cfg);
            return prepared;
        }

        /// <summary>
        /// The fight as Battle3DState plays it: the player's hero group against the army the
        /// server sent, to its end; the playback it saves.
        /// </summary>
        static PlaybackData Fight(PlaybackData prepared, out BattleResult result)
        {
            BattleTests.LoadConfigs();
            ArmyInfo left = new ArmyInfo();
            left.AddHeroGroup((HeroInfo)WarriorInfo.Create(BattleTests.Hero, 10, 0, 0, 0, 1, 2), 0, true);
            ArmyInfo right = new ArmyInfo();
            right.Initiate(PlaybackElem.ToIntsInts(prepared.rightArmyData.ToArray()), prepared.versionId);
            BattleManager battle = new BattleManager(0.6F, 6, 6, 2, 1.95f, -4.2000003f);
            battle.PrepareFight(left, right, BattleMode.Default);
            Assert.Equal(1, BattleTests.PlayToEnd(battle));
            result = battle.Result;
            // The client's own tables again, for the tests that follow.
            new ConfigsLoader().Load(App.Game.ConfigureMgr.Cfg);
            return PlaybackUtils.Encode(battle.GetPlayback());
        }

        /// <summary>
        /// The prepare exchange as the city runs it while its camera flies to the battle
        /// (BuildingState.FlyToBattle, whose camera is not here): the flight takes the reply's
        /// playbacks and enters the battle when it lands. Returns the request; carried is what the
        /// flight took.
        /// </summary>
        static PBBaseMessage Flying(Func<PBBaseMessage> exchange, out List<PlaybackData> carried)
        {
            var city = (BuildingState)App.Game.GameStateMgr.ActiveState;
            FieldInfo transition = typeof(BuildingState).GetField("transition", BindingFlags.Instance | BindingFlags.NonPublic);
            var flight = new GameObject("Flight").AddComponent<CityToBattleTransition>();
            transition.SetValue(city, flight);
            // Without the city scene no camera flies (another test may have left the city's).
            LittleEmpire2.GameLogic.Camera.CameraAI camera = App.Game.LogicSceneMgr.Camera.CameraAI;
            App.Game.LogicSceneMgr.Camera.CameraAI = null;
            try
            {
                PBBaseMessage request = exchange();
                carried = (List<PlaybackData>)typeof(CityToBattleTransition).GetField("playback", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(flight);
                return request;
            }
            finally
            {
                transition.SetValue(city, null);
                App.Game.LogicSceneMgr.Camera.CameraAI = camera;
                UnityEngine.Object.Destroy(flight.gameObject);
            }
        }

        /// <summary>A game state that keeps the param it is entered with.</summary>
        sealed class Probe : LittleEmpire2.GameLogic.GameState.GameState
        {
            public GameStateParam Entered;

            public Probe(int id) : base(id) { }

            public override void Enter(GameStateParam param) { Entered = param; }
        }

        /// <summary>
        /// Runs body with a probe in the city's place as the active state: the city's scene is not
        /// here, and BuildingState.Exit and the city's flights look up its objects.
        /// </summary>
        static void OffCity(Action body)
        {
            GameStateMgr states = App.Game.GameStateMgr;
            FieldInfo active = typeof(GameStateMgr).GetField("activeState", BindingFlags.Instance | BindingFlags.NonPublic);
            LittleEmpire2.GameLogic.GameState.GameState city = states.ActiveState;
            LittleEmpire2.GameLogic.Camera.CameraAI camera = App.Game.LogicSceneMgr.Camera.CameraAI;
            active.SetValue(states, new Probe(GameStateID.ST_BUILDING));
            try
            {
                body();
            }
            finally
            {
                active.SetValue(states, city);
                App.Game.LogicSceneMgr.Camera.CameraAI = camera;
                SwitchingState.CloseSwitchingManually();
                App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
            }
        }

        /// <summary>
        /// An exchange whose reply switches the game state to target, whose scene is not here: a
        /// probe takes the target's place. Returns the param the target was entered with.
        /// </summary>
        static GameStateParam Switching(int target, Func<PBBaseMessage> exchange, out PBBaseMessage request)
        {
            GameStateMgr states = App.Game.GameStateMgr;
            LittleEmpire2.GameLogic.GameState.GameState real = states.GetState(target);
            var probe = new Probe(target);
            PBBaseMessage sent = null;
            states.Register(probe);
            try
            {
                OffCity(() => { sent = exchange(); Client.RunUntil(() => probe.Entered != null); });
            }
            finally
            {
                states.Register(real);
            }
            request = sent;
            return probe.Entered;
        }

        static void Summary(Action<PBBattleSummaryMessage> set, bool leftWin)
        {
            PBBattleSummaryMessage summary = new PBBattleSummaryMessage { leftWin = leftWin };
            summary.rightWarriorDead.Add(BattleTests.Soldier);
            set(summary);
        }

        // Adventure levels

        [Fact]
        public void LevelFightGoesFromPrepareThroughTheBattleToItsResultAndNextLevel()
        {
            PlaybackData enemy = Enemy();
            InstanceLevelConfig config = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(Level);
            // As the level information frame's fight button does.
            Battle3DState.CurrInstanceLevelConfig = config;
            List<PlaybackData> carried;
            PBBaseMessage prepare = Flying(() => Exchange(PBBaseMessage.Action.InstancePrepare, () => HttpBattleSender.InstancePrepareRequest(Level),
                reply => reply.instancePrepare.response.playbacks.Add(enemy)), out carried);

            Assert.Equal(Level, prepare.instancePrepare.request.levelId);
            // The handler keeps the level and hands the army to the flight into the battle.
            Assert.Same(config, Battle3DState.CurrInstanceLevelConfig);
            Assert.Equal(enemy.randomSeed, Assert.Single(carried).randomSeed);

            BattleResult result;
            PlaybackData fought = Fight(enemy, out result);
            PBBaseMessage fight = Exchange(PBBaseMessage.Action.InstanceFight,
                () => HttpBattleSender.InstanceFightRequest(new[] { fought }, result),
                reply =>
                {
                    PBInstanceFightMessage.PBResponse response = reply.instanceFight.response;
                    Summary(s => response.summary = s, true);
                    response.reward.Add(new PBViewReward { type = 98000001, count = 100 });
                    response.star = 3;
                    response.nextLevelId = Level + 1;
                    response.nextLevelPlaybacks.Add(enemy);
                });

            PBInstanceFightMessage.PBRequest sent = fight.instanceFight.request;
            Assert.Equal(Level, sent.levelId);
            Assert.Equal(PBResultType.WIN, sent.type);
            Assert.Equal(3, sent.star);
            Assert.Equal(fought.randomSeed, Assert.Single(sent.playbacks).randomSeed);
            Assert.True(Battle3DState.BattleResultMessageBack);
            Assert.Equal(new List<int> { 98000001, 100, 0 }, BattleResultFrame.rewards);
            Assert.Equal(3, BattleResultFrame.starNum);
            Assert.Equal(enemy.randomSeed, DataSysPlayBackData.NextLevelData.MainPlayback.randomSeed);
        }

        [Fact]
        public void LevelOfSeveralWavesReportsEveryWaveAndCountsTheHeroesLostInEarlierOnes()
        {
            PlaybackData enemy = Enemy();
            Battle3DState.CurrInstanceLevelConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(Level);
            BattleResult result;
            PlaybackData lastWave = Fight(enemy, out result);

            // As Battle3DState.OnFinish reports a sequence: all its waves, with the heroes that
            // died in the waves before the last.
            PBBaseMessage fight = Exchange(PBBaseMessage.Action.InstanceFight,
                () => HttpBattleSender.InstanceFightRequest(new[] { enemy, lastWave }, result, 1), reply => { });

            Assert.Equal(2, fight.instanceFight.request.playbacks.Count);
            Assert.Equal(2, fight.instanceFight.request.star);
            Assert.Equal(2, Battle3DState.InstanceStar);
            // A reply without a next level leaves none to go on to.
            Assert.Null(DataSysPlayBackData.NextLevelData);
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

        [Fact]
        public void LevelFightTakesTheHeroesPlacedOnTheField()
        {
            Assert.NotNull(Client);
            Battle3DState battle = (Battle3DState)App.Game.GameStateMgr.GetState(GameStateMgr.GAME_STATE_BATTLE3D);
            // The player's hero 1 as the embattle operation places it.
            LogicObj hero = LogicObjFactory.CreateTempWarroir(LittleEmpire2.Base.Util.SysUtil.GenId(), new GameObject("hero"));
            hero.GetComp<CharacterDataComp>(LogicObjCompID.COMPID_CHARACTER_DATA).Initiate(20000001, 1, 1, 2, 1, true, true);
            Client.RunFrames(2);
            Battle3DState.CurrentBattleType = EBattle3DType.eInstance;
            Battle3DState.CurrInstanceLevelConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(Level);
            battle.GetPlayback().Add(new PlaybackData());
            try
            {
                // The fight power the battle frame shows while heroes are placed.
                Assert.True(battle.GetMyCurrentFightCap() > 0);
                // As the battle frame's fight button starts a level's fight.
                battle.StartInstanceFight();

                // The hero fights and is reported in the fight request's layout.
                Assert.Equal(new List<long> { 1, 20000001, 2, 1 }, DataSysPlayBackData.fightHeros);
                Assert.Equal(new List<long> { 1 }, BattleResultFrame.carriedHeros);
            }
            finally
            {
                battle.GetPlayback().Clear();
                App.Game.LogicSceneMgr.DestroyLogicObj(hero.Guid);
                Client.RunFrames(2);
            }
        }

        // Battle reports

        [Fact]
        public void BattleReportReplayFliesToTheReportsFightsWithItsResult()
        {
            Assert.NotNull(Client);
            var report = new ReportItem
            {
                leftWin = true, leftArmyData = "1,2", rightArmyData = "3,4", randomSeed = 7, versionId = 3,
                leftArmyData2 = "5", rightArmyData2 = "6", randomSeed2 = 9,
            };
            report.BattleRewards.Add(new ReportItem.ReportReward { type = 98000001, count = 10 });
            report.LootRewards.Add(new ReportItem.ReportReward { type = 32000001, count = 1 });
            var button = new GameObject("DetailButton").AddComponent<BattleReportDetailButton>();
            button.Item = report;
            App.Game.GUIFrameMgr.PushStoreFrame();
            List<PlaybackData> carried;
            try
            {
                // As a report's replay button in the mail does.
                Flying(() => { button.gameObject.SendMessage("OnClick"); return null; }, out carried);
            }
            finally
            {
                UnityEngine.Object.Destroy(button.gameObject);
                App.Game.GUIFrameMgr.PopStoreFrame();
            }

            Assert.Equal(new[] { 7, 9 }, carried.ConvertAll(p => p.randomSeed));
            Assert.Equal(new List<int> { 1, 2 }, carried[0].leftArmyData);
            Assert.Equal(new List<int> { 6 }, carried[1].rightArmyData);
            Assert.True(BattleResultFrame.Summary.leftWin);
            Assert.Equal(new List<int> { 98000001, 10, 0, 32000001, 1, 0 }, BattleResultFrame.rewards);
        }

        // Elite adventure

        [Fact]
        public void EliteFightGoesFromPrepareToItsResult()
        {
            PlaybackData enemy = Enemy();
            const int Instance = 82000001;
            // As the elite level information frame's fight button does.
            Battle3DState.CurrEliteInstanceConfig = new EliteInstanceConfig(new config.PBEliteInstanceConf { instanceId = Instance });
            List<PlaybackData> carried;
            PBBaseMessage prepare = Flying(() => Exchange(PBBaseMessage.Action.ACT_ELITE_PREPARE, () => HttpBattleSender.EliteInstancePrepareRequest(Instance),
                reply => reply.ACT_ELITE_PREPARE.response.playback = enemy), out carried);

            Assert.Equal(Instance, prepare.ACT_ELITE_PREPARE.request.instanceId);
            Assert.Equal(enemy.randomSeed, Assert.Single(carried).randomSeed);

            BattleResult result;
            PlaybackData fought = Fight(enemy, out result);
            Battle3DState.BattleResultMessageBack = false;
            // As Battle3DState.OnFinish reports an elite fight.
            PBBaseMessage fight = Exchange(PBBaseMessage.Action.ACT_ELITE_CONFIRM,
                () => HttpBattleSender.EliteInstanceFightRequest(fought, result.IsLeftWin, Battle3DState.CurrEliteInstanceConfig.InstanceID),
                reply =>
                {
                    Summary(s => reply.ACT_ELITE_CONFIRM.response.summary = s, true);
                    reply.ACT_ELITE_CONFIRM.response.reward.Add(new PBViewReward { type = 98000001, count = 50 });
                    reply.ACT_ELITE_CONFIRM.response.heroLevelUp.Add(7);
                });

            PBEliteInstanceFightMessage.PBRequest sent = fight.ACT_ELITE_CONFIRM.request;
            Assert.Equal(Instance, sent.instanceId);
            Assert.Equal(PBResultType.WIN, sent.resultType);
            Assert.Equal(fought.randomSeed, sent.playback.randomSeed);
            Assert.True(Battle3DState.BattleResultMessageBack);
            Assert.True(BattleResultFrame.Summary.leftWin);
            Assert.Equal(new List<int> { 98000001, 50, 0 }, BattleResultFrame.rewards);
            Assert.Equal(new List<long> { 7 }, BattleResultFrame.heroLevelUps);
        }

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
            PlaybackData enemy = Enemy();
            const int Type = 3, Difficulty = 2;
            var config = new EventInstanceLevelConfig(new config.PBRaidLevelConf { gid = 88000001, difficulty = Difficulty }, new EventInstanceConfig(new config.PBRaidConf { type = Type }));
            int mark = Client.ReceivedCount;
            // As the event level information frame's fight button does: the prepare frame first,
            // the level and the prepare request once the player confirms there.
            FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(() =>
            {
                Battle3DState.CurrRaidInstanceLevelConfig = config;
                Battle3DState.RaidInstanceDifficulty = config.Difficulty;
                HttpBattleSender.RaidInstancePrepareRequest(config.EventInstanceConfig.Type, config.Difficulty);
            });
            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FightHeroPrepare));
            Client.RunFrames(3);
            Assert.Empty(Client.Requests(PBBaseMessage.Action.RaidInstancePrepare, mark));

            // As the prepare frame's fight button (ConfirmFight) does.
            List<PlaybackData> carried;
            PBBaseMessage prepare = Flying(() => Exchange(PBBaseMessage.Action.RaidInstancePrepare, () =>
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FightHeroPrepare);
                FightHeroPrepareFrame.Instance.ExcuteCallBack();
            }, reply => reply.raidInstancePrepare.response.playback = enemy), out carried);

            Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FightHeroPrepare));
            Assert.Equal(Type, prepare.raidInstancePrepare.request.type);
            Assert.Equal(Difficulty, prepare.raidInstancePrepare.request.difficulty);
            Assert.Equal(enemy.randomSeed, Assert.Single(carried).randomSeed);

            BattleResult result;
            PlaybackData fought = Fight(enemy, out result);
            // As Battle3DState.OnFinish reports a raid.
            PBBaseMessage fight = Exchange(PBBaseMessage.Action.RaidInstanceFight, () => HttpBattleSender.RaidInstanceFightRequest(fought, result.IsLeftWin),
                reply =>
                {
                    Summary(s => reply.raidInstanceFight.response.summary = s, true);
                    reply.raidInstanceFight.response.reward.Add(new PBViewReward { type = 98000001, count = 20 });
                });

            PBRaidInstanceFightMessage.PBRequest sent = fight.raidInstanceFight.request;
            Assert.Equal(new[] { Type, Difficulty }, new[] { sent.type, sent.difficulty });
            Assert.Equal(PBRaidInstanceFightMessage.PBResultType.WIN, sent.resultType);
            Assert.True(Battle3DState.BattleResultMessageBack);
            Assert.Equal(new List<int> { 98000001, 20, 0 }, BattleResultFrame.rewards);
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
        public void LevelsEndScenarioPlaysAfterTheBattleAndClosesBackToTheCity()
        {
            Assert.NotNull(Client);
            var conf = new config.PBScenarioConf { gid = 61000001, levelId = Level, timePoint = 2 };
            App.Game.ConfigureMgr.ScenarioConfMgr.ParseConfig(new List<config.PBScenarioConf> { conf });
            Battle3DState battle = (Battle3DState)App.Game.GameStateMgr.GetState(GameStateMgr.GAME_STATE_BATTLE3D);
            try
            {
                // The level is played for the first time: its scenarios are looked up.
                Battle3DState.PrepareInstanceData(new InstanceLevelData(new PlaybackData(), Level, false, null));
                battle.LaunchEndMovie();

                var frame = (ScenarioFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ScenarioFrame);
                Assert.True(frame.IsActive);
                Assert.Equal(61000001, frame.Config.ScenarioID);
                // As the scenario's close button does.
                Client.Send(new GUIMsg("OnScenarioCloseBtn"));
                Assert.False(frame.IsActive);
                Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.MainUIFrame));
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

            PlaybackData enemy = Enemy();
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
        public void AbyssPrepareEntersTheAbyssBattleWithTheReplysArmy()
        {
            Assert.NotNull(Client);
            var enemy = new PlaybackData { randomSeed = 5 };
            PBBaseMessage prepare;
            // As the abyss level frame's fight does once the hero prepare is confirmed.
            Battle3DState.CurrAbyssConfig = new AbyssInstanceLevelConfig(new config.PBAbyssInstanceConf { instanceId = 83000002, levelId = 84000001, scene = "zc05" });
            var param = (Battle3DStateParam)Switching(GameStateID.ST_BATTLE3D, () => Exchange(PBBaseMessage.Action.abyssInstancePrepare,
                () => HttpAbyssSender.SendPrepareRequest(Battle3DState.CurrAbyssConfig.LevelID), reply => reply.abyssInstancePrepare.response.playback = enemy), out prepare);

            Assert.Equal(84000001, prepare.abyssInstancePrepare.request.levelId);
            Assert.Equal(EBattle3DType.eAbyss, param.battleType);
            Assert.Equal("zc05", param.Scene);
            Assert.Equal(enemy.randomSeed, Assert.Single(param.playbackDatas).randomSeed);
            Assert.Equal(EBattle3DType.eAbyss, Battle3DState.CurrentBattleType);
        }

        // Crusade

        [Fact]
        public void CrusadeOpponentChoiceSendsTheOpponentAndClosesTheChoosingFrames()
        {
            Assert.NotNull(Client);
            App.Game.GUIFrameMgr.Active((int)GameFrameID.CrusadeSuggestFriendFrame);
            PBBaseMessage choose = null;
            // As the challenge frame's fight does once the hero prepare is confirmed. The flight to
            // the airboat that the handler starts from the city needs the city scene's "ROOT".
            OffCity(() => choose = Exchange(PBBaseMessage.Action.CrusadeChooseOpponent, () => HttpCrusadeSender.SendPBCrusadeChooseOpponentMessage(2),
                reply => reply.crusadeChooseOpponent.response.playback = new PlaybackData()));

            Assert.Equal(2, choose.crusadeChooseOpponent.request.id);
            Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CrusadeSuggestFriendFrame));
        }

        [Fact]
        public void CrusadeFightReportsItsFriendsAndKeepsTheBonusAndRevivedHero()
        {
            PlaybackData enemy = Enemy();
            BattleResult result;
            PlaybackData fought = Fight(enemy, out result);
            DataSysPlayBackData.CruadeFriendIds.Clear();
            DataSysPlayBackData.CruadeFriendIds.Add(1002);
            DataSysPlayBackData.CruadeFriendHeroGids.Clear();
            DataSysPlayBackData.CruadeFriendHeroGids.Add(20000001);
            // As Battle3DState.OnFinish reports a crusade stage.
            PBBaseMessage fight = Exchange(PBBaseMessage.Action.CrusadeFight,
                () => HttpCrusadeSender.SendPBCrusadeFightMessage(2, fought, result.IsLeftWin, new List<long> { 1, 20000001, 2, 1 }),
                reply =>
                {
                    Summary(s => reply.crusadeFight.response.summary = s, true);
                    reply.crusadeFight.response.bonus = 5;
                    reply.crusadeFight.response.reviveHeros.Add(20000001);
                });

            PBCrusadeFightMessage.PBRequest sent = fight.crusadeFight.request;
            Assert.Equal(2, sent.id);
            Assert.Equal(PBCrusadeFightMessage.PBResultType.WIN, sent.type);
            Assert.Equal(new List<long> { 1002 }, sent.friends);
            Assert.Equal(new List<int> { 20000001 }, sent.friendHeros);
            Assert.True(Battle3DState.BattleResultMessageBack);
            Assert.Equal(new List<int> { 5 }, CrusadeFrame.lastWinBuffs);
            Assert.Equal(20000001, CrusadeResultFrame.ReBoneHeroId);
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

            // The fight, as the battle frame's fight button sends it for the chosen opponent.
            DataSysBattleList.CurrentOpponentInfo = list.BattleItemInfos[1002].Opponent;
            Battle3DState.CurrentBattleType = EBattle3DType.eArena;
            Battle3DState.PVPArenaMailId = -1;
            PBBaseMessage fight = Exchange(PBBaseMessage.Action.ArenaPVPFight, BattleMainFrame.Instance.DoFight,
                reply =>
                {
                    Summary(s => reply.arenaPVPFight.response.summary = s, true);
                    reply.arenaPVPFight.response.reward.Add(new PBViewReward { type = 98000001, count = 40 });
                });
            Assert.Equal(1002, fight.arenaPVPFight.request.oppId);
            Assert.False(fight.arenaPVPFight.request.sweep);
            Assert.True(BattleListFrame.Instance.Win);
            Assert.True(BattleListFrame.Instance.NeedShowBattleRet);
            Assert.Equal(new List<int> { 98000001, 40, 0 }, BattleResultFrame.rewards);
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
        public void ChickenRunLootSearchKeepsThePathsTargetsAndGoesToTheLootChooseMap()
        {
            Assert.NotNull(Client);
            var chicken = Data<DataSysChickenRun>(DataSysID.DS_CHICKEN_RUN);
            PBBaseMessage search;
            // As a path of the chicken run map does.
            var param = (BridgeStateParam)Switching(GameStateID.ST_BRIDGE, () => Exchange(PBBaseMessage.Action.ChickenRunLootSearch,
                () => HttpChickenRunSender.SendChickenRunLootSearch(2),
                reply =>
                {
                    PBChickenRunLootSearchMessage.PBResponse response = reply.chickenRunLootSearch.response;
                    response.targets.Add(new PBChickenRunLootSearchMessage.PBTarget { ownerId = 2002, quality = 1 });
                    response.pathBuffInfo.AddRange(new[] { 7, 3 });
                    response.escortHeros.Add(20000001);
                    response.remainAttackCount = 4;
                }), out search);

            Assert.Equal(2, search.chickenRunLootSearch.request.path);
            Assert.Equal(BridgeState.EUsefulType.eChickenLootChoose, param.usefulType);
            Assert.Equal("zc01", param.Scene);
            Assert.Equal(2002, Assert.Single(chicken.CurrentPathTargets).ownerId);
            Assert.Equal(new[] { 2, 7, 3, 4 }, new[] { chicken.CurrentTargetsPathIndex, chicken.CurrentTargetsPathBuffId, chicken.CurrentTargetsPathBuffLevel, chicken.RemainAttackCount });
            Assert.Equal(new List<int> { 20000001 }, chicken.EscortHeros);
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
