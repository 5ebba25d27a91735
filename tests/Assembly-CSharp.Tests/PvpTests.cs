using System;
using System.Collections.Generic;
using System.Linq;
using config;
using LBE;
using LBE.Data;
using LBE.Ralrorex;
using LittleEmpire2;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using rpc;
using UnityEngine;
using view;
using Xunit;
using static AssemblyCSharp.Tests.AdventureTests;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The PvP and raid modes (abyss, crusade, arena and the cross-server arena, chicken run, loot
    /// and resource rob), each from its view's buttons, tapped through PlayerInput, through the
    /// server stand-in to what the view shows and the client holds.
    /// </summary>
    public class PvpTests : IDisposable
    {
        /// <summary>
        /// Each test starts with the program at rest in the city, on its main view: the replies to
        /// what an earlier test sent are handled, the city's camera has ended its turn round a
        /// building (the main view's buttons wait for it), the frames an earlier test left open are
        /// closed, and none waits to be opened again by a return from a battle that an earlier test
        /// did not fight. What the program throws from here on is this test's.
        /// </summary>
        public PvpTests()
        {
            Client.Exceptions.Clear();
            Client.AtRest();
        }

        /// <summary>What the program threw while the test ran, the exceptions it caught included.</summary>
        public void Dispose()
        {
            Assert.True(Client.Exceptions.Count == 0, string.Join("\n", Client.Exceptions));
        }

        static GameClient Client
        {
            get { return GameClient.Shared; }
        }

        static GUIFrameMgr Frames
        {
            get { return App.Game.GUIFrameMgr; }
        }

        static T Data<T>(int id) where T : class
        {
            return App.Game.DataSysMgr.GetDataSys(id) as T;
        }

        /// <summary>
        /// The request of the action that the step makes the client send, once the client handled
        /// the server's reply, which reply fills.
        /// </summary>
        static PBBaseMessage Request(PBBaseMessage.Action action, Action step, Action<PBBaseMessage> reply = null)
        {
            GameClient client = Client;
            int mark = client.ReceivedCount;
            client.Server.Answering = (request, answer) => { if (request.action == action && reply != null) reply(answer); };
            try
            {
                step();
                return client.WaitFor(action, mark);
            }
            finally
            {
                client.Server.Answering = null;
            }
        }

        /// <summary>A tap on the view's object at the path, and the frames the program runs after it.</summary>
        static void Tap(string path)
        {
            PlayerInput.Tap(path);
            Client.RunFrames(2);
        }

        /// <summary>A tap on the object (one of rows of the same name).</summary>
        static void Tap(Transform button)
        {
            UICamera.Tap(button.gameObject);
            Client.RunFrames(2);
        }

        static string Shown(string path)
        {
            return GameObject.Find("/" + path).GetComponent<UILabel>().text;
        }

        /// <summary>The rows shown under the path (a grid).</summary>
        static List<Transform> Rows(string path)
        {
            Transform grid = GameObject.Find("/" + path).transform;
            return Enumerable.Range(0, grid.childCount).Select(grid.GetChild).Where(row => row.gameObject.activeSelf).ToList();
        }

        const string MenuPos = "BuildingMenuSelect(Clone)/Camera/Anchor/Panel/MenuPos/";

        /// <summary>
        /// A tap on the player's building of the key (GameData.json) in the city, as the operation
        /// mode's ray finds it (the stand-in's physics casts none), then on its menu's button.
        /// </summary>
        static void Menu(long key, string button)
        {
            ((BuildingOperationMgr)App.Game.LogicSceneMgr.OperationMgr).SelectBuilding(App.Game.LogicSceneMgr.GetObjByServerId(key));
            Client.RunFrames(2);
            Tap(MenuPos + button);
        }

        /// <summary>
        /// A tap on the city's command post (or its portal), whose physics hit the stand-in does
        /// not make: what BuildingOperationMgr.SelectArena (SelectPvpEntry) does on the hit, then
        /// the menu's button.
        /// </summary>
        static void CommandPost(string button, bool portal = false)
        {
            ((MainUIFrame)Frames.GetFrame((int)GameFrameID.MainUIFrame)).SelectBuildingState();
            var menu = (BuildingMenuSelectFrame)Frames.GetFrame((int)GameFrameID.BuildingMenuSelectFrame);
            Frames.Active(menu.ID);
            if (portal) menu.ShowCrossArenaSelect(); else menu.ShowCrusadeSelect();
            Tap(MenuPos + button);
        }

        /// <summary>The main view's button under its top left corner.</summary>
        static void MainView(string button)
        {
            Tap("MainUI(Clone)/Camera/Panel/TopLeft/" + button);
        }

        // Resource rob

        [Fact]
        public void ResourceRobListsTheCageOpponentsAndTheRevengeEnemies()
        {
            const string View = "AttackCityUI(Clone)/";
            // The cage's capture button.
            PBBaseMessage find = Request(PBBaseMessage.Action.CageRefreshOpponent, () => Menu(22, "ButtonFeature"),
                reply => reply.cageRefreshOpponent.response.users.Add(new PBViewUserSimple { id = 2004, name = "Keeper", level = 4, powerRank = 900 }));
            try
            {
                Assert.NotNull(find.cageRefreshOpponent);
                Assert.Equal(22, DataSysWarrior.SlaveBuildingId);
                Transform row = Assert.Single(Rows(View + "List/Grid"));
                Assert.Equal(new[] { "Keeper", "Lv5", "900" }, new[] { "Name", "Lv", "BattlePower" }.Select(l => row.Find(l).GetComponent<UILabel>().text));

                PBBaseMessage enemies = Request(PBBaseMessage.Action.CageGetEnemy, () => Tap(View + "Revenge"),
                    reply => reply.cageGetEnemy.response.enemy.Add(new PBViewUserSimple { id = 2005, name = "Raider" }));
                Assert.NotNull(enemies.cageGetEnemy);
                Assert.Equal("Raider", Assert.Single(Rows(View + "List/Grid")).Find("Name").GetComponent<UILabel>().text);
                Assert.Equal(2005, Assert.Single(Data<DataSysWarrior>(DataSysID.DS_WARRIOR).CageEnemy).id);
                Assert.False(GameObject.Find("/" + View + "Refresh") != null);
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.ResourceRobFrame, false);
            }
        }

        [Fact]
        public void ResourceRobFightFliesToTheCageOpponentAndNamesItsDefenders()
        {
            Request(PBBaseMessage.Action.CageRefreshOpponent, () => Menu(22, "ButtonFeature"),
                reply => reply.cageRefreshOpponent.response.users.Add(new PBViewUserSimple { id = 2004, name = "Keeper" }));
            try
            {
                BattleScene();
                int mark = Client.ReceivedCount;
                // The opponent's attack button, then the hero prepare's fight button.
                Tap("AttackCityUI(Clone)/List/Grid/RobItem(Clone)/Attack");
                ChooseHero();
                PlayerInput.Tap(PrepareView + "FightButton");
                PBBaseMessage fight = Request(PBBaseMessage.Action.CageAttack, FightOnTheField, reply =>
                {
                    PBCageAttack.PBResponse response = reply.cageAttack.response;
                    response.win = true;
                    response.defenseName.Add("Keeper");
                    response.icon.Add(3);
                    response.playback.Add(Playback(Client.Requests(PBBaseMessage.Action.CageAttack, mark).Last().cageAttack.request.layout.heroLayoutData));
                });
                Assert.Equal(EBattle3DType.eRobSlave, Battle3DState.CurrentBattleType);
                Assert.Equal(new long[] { 22, 2004 }, new[] { fight.cageAttack.request.buildingId, fight.cageAttack.request.enemyId });
                // The fight offers no skip: the data's slave skip switch is off.
                Client.RunUntil(() => Battle3DState.eState == Battle3DState.EBattle3DRunningState.eFighting);
                Assert.Null(GameObject.Find("/" + BattleView + "SkipButton"));
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.BattleResultFrame), 30);
                Assert.True(BattleResultFrame.Summary.leftWin);
                Assert.Equal(new List<string> { "Keeper" }, DataSysWarrior.OppoNames);
                Assert.Equal(new List<int> { 3 }, DataSysWarrior.OppoIcons);
            }
            finally
            {
                if (App.Game.GameStateMgr.ActiveState is Battle3DState) LeaveBattle();
                Frames.DeActive((int)GameFrameID.ResourceRobFrame, false);
            }
        }

        // Chicken run

        [Fact]
        public void ChickenRunEscortShowsItsPrepareAndInvitesTheChosenFriend()
        {
            const string Start = "ChickenRunStartUI(Clone)/", Invite = "ChickenRunInviteFriendUI(Clone)/";
            var chicken = Data<DataSysChickenRun>(DataSysID.DS_CHICKEN_RUN);
            var friends = Data<DataSysFriends>(DataSysID.DS_FRIENDS);
            var before = friends.Friends.ToList();
            // The farm's escort button: the server gives the run being prepared, and the player's
            // friends come with the reply's city.
            Request(PBBaseMessage.Action.ChickenRunEscort, () => Menu(32, "ButtonFeature"), reply =>
            {
                PBChickenRunEscortMessage.PBResponse response = reply.chickenRunEscort.response;
                response.openTime = true;
                response.prepare = new PBChickenPrepareView { quality = 2, remainCount = 3, refreshCost = 20 };
                response.prepare.rewards.AddRange(new[] { 98000001, 100 });
                reply.chickenRunEscort.commonResponse.city = new PBViewUser();
                reply.chickenRunEscort.commonResponse.city.friends.AddRange(new[] { new PBViewUserSimple { id = 1002, name = "Ally" }, new PBViewUserSimple { id = 1003, name = "Other" } });
            });
            try
            {
                Assert.Equal(new[] { "3", "20" }, new[] { Shown(Start + "LeftCount"), Shown(Start + "Change/CostMojo") });
                Transform reward = Assert.Single(Rows(Start + "RewardGrid"));
                Assert.Equal("icon_gold", reward.GetComponent<UISprite>().spriteName);
                Assert.Equal("100", reward.GetChild(0).GetComponent<UILabel>().text);
                Assert.Equal(new[] { "Highlight2" }, Rows(Start + "Chickens").Where(c => c.name.StartsWith("Highlight")).Select(c => c.name));

                Tap(Start + "Invite");
                Assert.Equal(new[] { "Ally", "Other" }, Rows(Invite + "Grid/item0").Where(i => i.name.StartsWith("Item")).Select(i => i.Find("Name").GetComponent<UILabel>().text));
                Tap(Invite + "Grid/item0/Item");
                PBBaseMessage invite = Request(PBBaseMessage.Action.ChickenRunInvite, () => Tap(Invite + "Confirm"),
                    reply => reply.chickenRunInvite.response.invitedFriends.Add(1002));

                Assert.Equal(new List<long> { 1002 }, invite.chickenRunInvite.request.friends);
                Assert.Equal(new List<long> { 1002 }, chicken.InvitedFriends);
                Assert.False(Frames.IsActive((int)GameFrameID.ChickRunInviteFriendFrame));
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.ChickRunInviteFriendFrame, false);
                Frames.DeActive((int)GameFrameID.ChickenRunStartFrame, false);
                friends.Friends.Clear();
                foreach (var friend in before) friends.Friends.Add(friend.Key, friend.Value);
            }
        }

        [Fact]
        public void ChickenRunStartsOnTheChosenPathAndShowsItsRunnerAndLootEvents()
        {
            const string Start = "ChickenRunStartUI(Clone)/", Map = "ChickenRunMapUI(Clone)/";
            // The escort's defence formation, as the start frame's formation button saved it.
            var formations = Data<DataSysFormantion>(DataSysID.DS_FORMATION);
            PBViewLayout saved = formations.GetChickenProtectFormation();
            formations.SaveFormationToDisk(20, false, new PBViewLayout { heroLayoutData = { 1, 20000001, 2, 1 } });
            Request(PBBaseMessage.Action.ChickenRunEscort, () => Menu(32, "ButtonFeature"), reply =>
            {
                reply.chickenRunEscort.response.openTime = true;
                reply.chickenRunEscort.response.prepare = new PBChickenPrepareView { quality = 1, remainCount = 2 };
            });
            try
            {
                Tap(Start + "Start");
                Assert.True(GameObject.Find("/" + Map + "PowerArrow") != null);
                Tap(Map + "Paths/Middle");
                // The run the server starts: the player's chicken, helped by a friend, and one
                // raid on it so far.
                var running = new PBChickenSingleRunning { quality = 1, path = 1, remainTime = 300, totalTime = 600, tripId = 7, friend = new PBPlayer { nickname = "Ally" } };
                var raid = new PBChickenSingleRunning.PBLootEvent { id = 3, remainTime = 450, attacker = new PBPlayer { nickname = "Raider", level = 4 } };
                raid.lootItems.AddRange(new[] { 98000001, 30 });
                running.events.Add(raid);
                PBBaseMessage start = Request(PBBaseMessage.Action.ChickenRunStart, () => Tap("CommonDialogUI(Clone)/Btn2/Feature1"),
                    reply => reply.chickenRunStart.response.running = new PBChickenRunningView { selfRunning = running });

                Assert.Equal(1, start.chickenRunStart.request.path);
                Assert.Equal(new List<long> { 1, 20000001, 2, 1 }, start.chickenRunStart.request.layout.heroLayoutData);
                Assert.False(Frames.IsActive((int)GameFrameID.ChickenRunStartFrame));
                Assert.Equal(new[] { "chicken1(Clone)", "Event(Clone)" }, Rows(Map + "Map").Select(c => c.name).Where(n => n.Contains("Clone")));
                // The map's start button during the run: the server gives the run again, and the
                // map shows it once.
                Request(PBBaseMessage.Action.ChickenRunStart, () => Tap(Map + "Start"),
                    reply => reply.chickenRunStart.response.running = new PBChickenRunningView { selfRunning = running });
                Assert.Equal(new[] { "chicken1(Clone)", "Event(Clone)" }, Rows(Map + "Map").Select(c => c.name).Where(n => n.Contains("Clone")));

                Tap(Map + "Map/Event(Clone)");
                Assert.Equal(new[] { "Raider", "Lv.5" }, new[] { Shown("ChickenLootEventUI(Clone)/PlayerName"), Shown("ChickenLootEventUI(Clone)/PlayerLevel") });
                Assert.Equal("30", Assert.Single(Rows("ChickenLootEventUI(Clone)/RewardGrid")).GetChild(0).GetComponent<UILabel>().text);

                // The raid's replay: its fight plays as a report, then the map is back.
                BattleScene();
                PlaybackData raidFight = Playback();
                PBBaseMessage replay = Request(PBBaseMessage.Action.ChickenRunLootPlayback, () => Tap("ChickenLootEventUI(Clone)/Replay"),
                    reply => reply.chickenRunLootPlayback.response.battles.Add(new PBBattleReport { attack = new PBPlayer { nickname = "Raider" }, defence = new PBPlayer { nickname = "Player" }, playback = raidFight }));
                Assert.Equal(new long[] { 7, 3 }, new[] { replay.chickenRunLootPlayback.request.tripId, replay.chickenRunLootPlayback.request.eventId });
                Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is Battle3DState && Battle3DState.AllResReady);
                Assert.Equal(EBattle3DType.eBattleReport, Battle3DState.CurrentBattleType);
                Assert.Equal(raidFight.randomSeed, Assert.Single(((Battle3DState)App.Game.GameStateMgr.ActiveState).GetPlayback()).randomSeed);
                LeaveBattle();
                Assert.True(Frames.IsActive((int)GameFrameID.ChickenRunMapFrame));
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.ChickenLootEventFrame, false);
                Frames.DeActive((int)GameFrameID.ChickenRunMapFrame, false);
                Frames.DeActive((int)GameFrameID.ChickenRunStartFrame, false);
                Data<DataSysChickenRun>(DataSysID.DS_CHICKEN_RUN).RunningView = null;
                formations.SaveFormationToDisk(20, false, saved ?? new PBViewLayout());
            }
        }

        [Fact]
        public void ChickenRunDefenceFormationIsTheHeroesPlacedOnTheField()
        {
            var formations = Data<DataSysFormantion>(DataSysID.DS_FORMATION);
            PBViewLayout saved = formations.GetChickenProtectFormation();
            Request(PBBaseMessage.Action.ChickenRunEscort, () => Menu(32, "ButtonFeature"), reply =>
            {
                reply.chickenRunEscort.response.openTime = true;
                reply.chickenRunEscort.response.prepare = new PBChickenPrepareView { quality = 1, remainCount = 2 };
            });
            try
            {
                // The formation button: the hero prepare, then the field, where the heroes placed
                // are kept as the escort's defence.
                BattleScene();
                Tap("ChickenRunStartUI(Clone)/Formation");
                ChooseHero();
                PlayerInput.Tap(PrepareView + "FightButton");
                Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is Battle3DState && Battle3DState.AllResReady);
                Client.RunUntil(() => GameObject.Find("/BattleMainUI(Clone)/ConfirmLayOutButton") != null);
                PlayerInput.Tap("BattleMainUI(Clone)/FormationBoard/Auto");
                PlayerInput.Tap("BattleMainUI(Clone)/ConfirmLayOutButton");
                Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is BuildingState);
                Client.RunFrames(2);
                Assert.Equal(EBattle3DType.eChickRunEmbattle, Battle3DState.CurrentBattleType);
                Placed(formations.GetChickenProtectFormation().heroLayoutData);
                Assert.True(Frames.IsActive((int)GameFrameID.ChickenRunStartFrame));
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.ChickenRunStartFrame, false);
                formations.SaveFormationToDisk(20, false, saved ?? new PBViewLayout());
            }
        }

        [Fact]
        public void ChickenRunRerollPaysItsCostAndStopsOnTheChickenTheServerChose()
        {
            const string Start = "ChickenRunStartUI(Clone)/";
            Request(PBBaseMessage.Action.ChickenRunEscort, () => Menu(32, "ButtonFeature"), reply =>
            {
                reply.chickenRunEscort.response.openTime = true;
                reply.chickenRunEscort.response.prepare = new PBChickenPrepareView { quality = 0, remainCount = 2, refreshCost = 20, endTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600 };
            });
            try
            {
                Tap(Start + "Change");
                PBBaseMessage refresh = Request(PBBaseMessage.Action.ChickenRunRefresh, () => Tap("CommonDialogUI(Clone)/Btn2/Feature1"), reply =>
                {
                    reply.chickenRunRefresh.response.prepare = new PBChickenPrepareView { quality = 3, remainCount = 1, refreshCost = 40 };
                    reply.chickenRunRefresh.response.prepare.rewards.AddRange(new[] { 98000005, 8 });
                });
                Assert.Equal(20, refresh.chickenRunRefresh.request.refreshCost);

                // The highlight runs round the chickens and stops on the one the server chose.
                Client.RunUntil(() => Rows(Start + "RewardGrid").Count > 0);
                Assert.Equal(new[] { "Highlight3" }, Rows(Start + "Chickens").Where(c => c.name.StartsWith("Highlight")).Select(c => c.name));
                Assert.Equal(new[] { "1", "40" }, new[] { Shown(Start + "LeftCount"), Shown(Start + "Change/CostMojo") });
                Assert.Equal("icon_fatigue", Assert.Single(Rows(Start + "RewardGrid")).GetComponent<UISprite>().spriteName);
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.ChickenRunStartFrame, false);
            }
        }

        [Fact]
        public void ChickenLootSearchesAPathForTargetsOnTheBridgeAndAttacksOne()
        {
            const string Map = "ChickenRunMapUI(Clone)/", Info = "ChickenInfoUI(Clone)/";
            var chicken = Data<DataSysChickenRun>(DataSysID.DS_CHICKEN_RUN);
            // The farm's loot button: the map of the roads, to loot on.
            Request(PBBaseMessage.Action.ChickenRunLootPrepare, () => Menu(32, "ButtonFeature2"), reply =>
            {
                reply.chickenRunLootPrepare.response.openTime = true;
                reply.chickenRunLootPrepare.response.remainAttackCount = 4;
            });
            Assert.True(GameObject.Find("/" + Map + "AttackHint") != null);
            Assert.Null(GameObject.Find("/" + Map + "PowerArrow"));

            // The lower road: its runners, on the bridge's scene (the battle's after it).
            BattleScene();
            PBBaseMessage search = Request(PBBaseMessage.Action.ChickenRunLootSearch, () => Tap(Map + "Paths/Down"), reply =>
            {
                PBChickenRunLootSearchMessage.PBResponse response = reply.chickenRunLootSearch.response;
                var target = new PBChickenRunLootSearchMessage.PBTarget { ownerId = 2002, quality = 1, remainTime = 60, totalTime = 120, owner = new PBPlayer { nickname = "Owner" } };
                target.rewards.AddRange(new[] { (int)GlobalType.Stamina, 5, (int)GlobalType.Gold, 100 });
                response.targets.Add(target);
                // The road's buff: a skill at its level.
                response.pathBuffInfo.AddRange(new[] { 40000002, 1 });
                // The heroes escorting the player's own run (not his one hero) cannot loot.
                response.escortHeros.Add(20000002);
                response.remainAttackCount = 4;
            });
            Assert.Equal(2, search.chickenRunLootSearch.request.path);
            Assert.Equal(new[] { 2, 40000002, 1, 4 }, new[] { chicken.CurrentTargetsPathIndex, chicken.CurrentTargetsPathBuffId, chicken.CurrentTargetsPathBuffLevel, chicken.RemainAttackCount });
            Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is BridgeState);
            Assert.Contains("Switching: load scene zc01", Client.Log);
            Assert.True(Frames.IsActive((int)GameFrameID.ChickenLootChooseFrame));
            GameObject runner = Assert.Single(((BridgeState)App.Game.GameStateMgr.ActiveState).chickensModelList);
            // It runs on along its road, on the clock.
            Vector3 start = runner.transform.position;
            Client.RunUntil(() => runner.transform.position != start);

            // A tap on the runner: its owner and what it carries.
            Tap(runner.transform);
            Transform rewards = GameObject.Find("/" + Info + "RewardRoot/RewardGrid").transform;
            Assert.Equal(new[] { "icon_fatigue", "icon_gold" }, new[] { rewards.GetChild(0).GetComponent<UISprite>().spriteName, rewards.GetChild(1).GetComponent<UISprite>().spriteName });
            Assert.Equal("5", rewards.GetChild(0).GetChild(0).GetComponent<UILabel>().text);

            try
            {
                // Its loot button: the hero prepare, then the battle.
                Tap(Info + "LootButton");
                ChooseHero();
                int mark = Client.ReceivedCount;
                PlayerInput.Tap(PrepareView + "FightButton");
                PBBaseMessage attack = Request(PBBaseMessage.Action.ChickenRunAttack, FightOnTheField, reply =>
                {
                    reply.chickenRunAttack.response.win = true;
                    reply.chickenRunAttack.response.rewards.AddRange(new[] { 98000001, 60 });
                    reply.chickenRunAttack.response.battles.Add(new PBBattleReport { defence = new PBPlayer { nickname = "Owner" },
                        playback = Playback(Client.Requests(PBBaseMessage.Action.ChickenRunAttack, mark).Last().chickenRunAttack.request.layout.heroLayoutData) });
                });
                Assert.Equal(EBattle3DType.eChickRunFight, Battle3DState.CurrentBattleType);
                Assert.Equal(2002, attack.chickenRunAttack.request.userId);
                Placed(attack.chickenRunAttack.request.layout.heroLayoutData);
                Assert.Equal(3, chicken.RemainAttackCount);
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.BattleResultFrame), 30);
                Assert.True(BattleResultFrame.Summary.leftWin);
                Assert.Equal(new List<int> { 98000001, 60, 0 }, BattleResultFrame.rewards);
                Client.RunFrames(60);
                Assert.Equal("Owner", Label(ResultView + "ResultRoot/FightingCapacity/Right/Name"));
                LeaveBattle();
            }
            finally
            {
                if (App.Game.GameStateMgr.ActiveState is Battle3DState) LeaveBattle();
            }
            Assert.Null(GameObject.Find("scene"));
        }

        // Rank list

        /// <summary>The name labels of the list's rows (an infinite list under the path).</summary>
        static string[] Names(string list, string label)
        {
            return Rows(list + "/Grid").Select(row => row.Find(label).GetComponent<UILabel>().text).ToArray();
        }

        [Fact]
        public void RankListShowsTheArenaHeroPowerAndCrossServerRanksAsItsTabsAskForThem()
        {
            const string View = "RanklistUI(Clone)/";
            // The main view's rank button; the list opens on the arena's ranks.
            PBBaseMessage arena = Request(PBBaseMessage.Action.GetPVPTopRank, () => MainView("ButtonRank"), reply =>
            {
                reply.getPVPTopRank.response.topRankItems.Add(new PBViewPVPRankItem { id = 1002, name = "Rival", level = 9, score = 1500 });
                reply.getPVPTopRank.response.topRankItems.Add(new PBViewPVPRankItem { id = 1003, name = "Other", rank = 1, score = 1400 });
            });
            try
            {
                Assert.Equal(0, arena.getPVPTopRank.request.rankType);
                Assert.Equal(new[] { "Rival", "Other" }, Names(View + "Arena", "Name"));
                Assert.Equal("Lv 10", Rows(View + "Arena/Grid")[0].Find("Level").GetComponent<UILabel>().text);

                PBBaseMessage heroes = Request(PBBaseMessage.Action.GetPVPTopRank, () => Tap(View + "Tabs/HeroPower"),
                    reply => reply.getPVPTopRank.response.heroPowerRank.Add(new PBViewUserHeroPowerRank { userId = 1002, gid = 20000001, name = "Rival", powerRank = 880 }));
                Assert.Equal(1, heroes.getPVPTopRank.request.rankType);
                Assert.Equal(new[] { "880" }, Names(View + "HeroPower", "Score"));
                Assert.False(GameObject.Find("/" + View + "Arena") != null);

                PBBaseMessage cross = Request(PBBaseMessage.Action.CrossArenaGetTopRank, () => Tap(View + "Tabs/Global"),
                    reply => reply.crossArenaGetTopRank.response.topRankItems.Add(new PBViewCrossPVPRankItem { userId = 2002, name = "Faraway", rank = 0 }));
                Assert.NotNull(cross.crossArenaGetTopRank);
                Assert.Equal(new[] { "Faraway" }, Names(View + "GlobalPvP", "Name"));

                Tap(View + "Close");
                Assert.False(Frames.IsActive((int)GameFrameID.RankListFrame));
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.RankListFrame, false);
            }
        }

        // Loot and the loot list

        /// <summary>
        /// The loot view, as the main view's loot button opens it, on the row of the artifact
        /// (GameData.json: 31000005, whose one fragment the player holds, and 31000006, whose one
        /// he does not).
        /// </summary>
        static void OpenLoot(int artifact)
        {
            MainView("ButtonLoot");
            Client.RunFrames(2);
            Tap(Assert.Single(Rows("LootUI(Clone)/List/Grid"), r => r.Find("Icon").GetComponent<UISprite>().spriteName == "artifact_" + artifact % 10));
        }

        /// <summary>
        /// The loot list of the fragment the player lacks, as the loot view's fragment and its
        /// information's confirm button ask for it, with the holders the server finds.
        /// </summary>
        static void FindHolders(params PBViewPVPOpponent[] holders)
        {
            OpenLoot(31000006);
            Tap("LootUI(Clone)/Combine/Combiner/NewguideFragmentPiece0");
            Assert.True(Frames.IsActive((int)GameFrameID.ArtifactFragmentInfoFrame));
            PBBaseMessage find = Request(PBBaseMessage.Action.ArenaGrabFindOpps, () => Tap("ArtifactFragmentInfoUI(Clone)/Confirm"),
                reply => reply.arenaGrabFindOpps.response.opps.AddRange(holders));
            Assert.Equal(32000006, find.arenaGrabFindOpps.request.fragment);
            Assert.False(Frames.IsActive((int)GameFrameID.ArtifactFragmentInfoFrame));
        }

        [Fact]
        public void LootListsTheLootableArtifactsAndSynthesisesTheChosenOne()
        {
            const string View = "LootUI(Clone)/";
            try
            {
                OpenLoot(31000005);
                // The normal artifacts before the scrolls (GameData.json's 34000001, which every level may loot).
                Assert.Equal(new[] { "artifact_5", "artifact_6", "scroll_1" }, Rows(View + "List/Grid").Select(r => r.Find("Icon").GetComponent<UISprite>().spriteName));
                Assert.Equal(31000005, LootFrameWrapper.currentCombineGid);
                Assert.False(GameObject.Find("/" + View + "CenterTex") != null);

                PBBaseMessage synthesis = Request(PBBaseMessage.Action.SynthesisArtifact, () => Tap(View + "Synthesis"));
                Assert.Equal(31000005, synthesis.synthesisArtifact.request.gid);
                Tap(View + "Close");
                Assert.False(Frames.IsActive((int)GameFrameID.LootFrame));
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.LootFrame, false);
            }
        }

        [Fact]
        public void LootListOfAFragmentShowsItsHoldersAndSweepsOne()
        {
            const string View = "LootListUI(Clone)/";
            try
            {
                var holder = new PBViewPVPOpponent { userSimple = new PBViewUserSimple { id = 2003, name = "Holder", level = 2 }, heros = new PBViewUserHerosSimple() };
                holder.heros.heros.Add(new PBViewHeroSimple { gid = 20000001 });
                FindHolders(holder, new PBViewPVPOpponent { userSimple = new PBViewUserSimple { id = 2004, name = "Robot", isRobot = true }, heros = new PBViewUserHerosSimple() });
                Assert.Equal(new[] { "Holder", "Robot" }, Rows(View + "List/Grid").Select(row => row.Find("Name").GetComponent<UILabel>().text));
                Assert.Equal("Lv.3", Rows(View + "List/Grid")[0].Find("Lv").GetComponent<UILabel>().text);

                // A robot is swept: its row shows the sweep button.
                PBBaseMessage sweep = Request(PBBaseMessage.Action.ArenaGrabFight, () => Tap(Rows(View + "List/Grid")[1].Find("Sweep")),
                    reply => reply.arenaGrabFight.response.grabRewards.Add(new PBArenaGrabFightMessage.PBResponse.RewardArr { rewards = { new PBViewReward { type = 32000006, count = 1 } } }));
                Assert.Equal(new long[] { 2004, 32000006 }, new[] { sweep.arenaGrabFight.request.oppId, sweep.arenaGrabFight.request.fragment });
                Assert.True(sweep.arenaGrabFight.request.grabFiveTimes);
                Assert.True(Frames.IsActive((int)GameFrameID.AdventureSweepResultFrame));
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.AdventureSweepResultFrame, false);
                Frames.DeActive((int)GameFrameID.LootListFrame, false);
                Frames.DeActive((int)GameFrameID.LootFrame, false);
            }
        }

        [Fact]
        public void LootFightFliesToTheChosenHolderAndReportsItsResult()
        {
            try
            {
                FindHolders(Opponent(2003, "Holder", 30));
                BattleScene();
                int mark = Client.ReceivedCount;
                // The holder's loot button, then the hero prepare's fight button.
                Tap("LootListUI(Clone)/List/Grid/SubItem(Clone)/Loot");
                ChooseHero();
                PlayerInput.Tap(PrepareView + "FightButton");
                PBBaseMessage fight = Request(PBBaseMessage.Action.ArenaGrabFight, FightOnTheField, reply =>
                {
                    Summary(s => reply.arenaGrabFight.response.summary = s, true);
                    reply.arenaGrabFight.response.reward.Add(new PBViewReward { type = 32000006, count = 1 });
                    reply.arenaGrabFight.commonResponse.create = new PBViewCreate { fragments = { new PBViewArtifactFragment { id = 3, gid = 32000006, count = 1 } } };
                    reply.arenaGrabFight.response.playback = Playback(Client.Requests(PBBaseMessage.Action.ArenaGrabFight, mark).Last().arenaGrabFight.request.layout.heroLayoutData);
                });
                Assert.Equal(EBattle3DType.eLoot, Battle3DState.CurrentBattleType);
                Assert.Equal(new long[] { 2003, 32000006 }, new[] { fight.arenaGrabFight.request.oppId, fight.arenaGrabFight.request.fragment });
                Assert.False(fight.arenaGrabFight.request.grabFiveTimes);
                // The fragment won is the player's.
                Assert.Equal(1, Assert.Single(App.Game.DataSysMgr.DataSysUser.ViewUser.heroArtFragments, f => f.gid == 32000006).count);
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.BattleResultFrame), 30);
                Assert.True(BattleResultFrame.Summary.leftWin);
                Assert.Equal(new List<int> { 32000006, 1, 0 }, BattleResultFrame.rewards);
            }
            finally
            {
                if (App.Game.GameStateMgr.ActiveState is Battle3DState) LeaveBattle();
                Frames.DeActive((int)GameFrameID.LootListFrame, false);
                Frames.DeActive((int)GameFrameID.LootFrame, false);
                App.Game.DataSysMgr.DataSysUser.ViewUser.heroArtFragments.RemoveAll(f => f.gid == 32000006);
            }
        }

        // Abyss

        const int AbyssChapter = 83000002, AbyssLevel = 84000001, Ticket = 50000003;

        /// <summary>Into the abyss field, as the command post's abyss button does, once the fade is over.</summary>
        static void EnterAbyss()
        {
            CommandPost("ButtonFeature2");
            Client.RunUntil(() => AbyssFrameWrapper.ActiveInstance != null && !Frames.IsActive((int)GameFrameID.FadingFrame));
            Client.RunFrames(2);
        }

        /// <summary>Back to the city from the abyss's chapter map, as its close button does.</summary>
        static void LeaveAbyss()
        {
            if (!Frames.IsActive((int)GameFrameID.AbyssFrame)) return;
            Frames.DeActive((int)GameFrameID.AbyssLevelFrame, false);
            Frames.DeActive((int)GameFrameID.AbyssChapterFrame, false);
            PlayerInput.Tap("AbyssUI(Clone)/Close");
            if (Frames.IsActive((int)GameFrameID.AbyssFrame)) PlayerInput.Tap("AbyssUI(Clone)/Close");
            Client.RunUntil(() => !Frames.IsActive((int)GameFrameID.AbyssFrame) && !Frames.IsActive((int)GameFrameID.FadingFrame));
            // The next tap on the city leaves the command post's selection.
            ((BuildingMenuSelectFrame)Frames.GetFrame((int)GameFrameID.BuildingMenuSelectFrame)).CancelCrusadeSelectIfNeeded();
        }

        [Fact]
        public void AbyssEntryPaysItsTicketAndShowsTheChaptersLevels()
        {
            const string View = "AbyssUI(Clone)/", Chapter = "AbyssChapterUI(Clone)/";
            var abyss = Data<DataSysAbyss>(DataSysID.DS_ABYSS);
            EnterAbyss();
            try
            {
                // The chapter map: one chapter, not entered yet.
                Transform button = Assert.Single(Rows(View + "Canvas"));
                Assert.Equal("abyss_2", button.Find("Title").GetComponent<UILabel>().text);
                Tap(button);
                string owned = Data<DataSysItem>(DataSysID.DS_ITEM).GetItemCount(Ticket).ToString();
                Assert.Equal(new[] { "abyss_2", "1", owned }, new[] { Shown(Chapter + "Title"), Shown(Chapter + "Unlocked/Cost/Count"), Shown(Chapter + "Unlocked/Owned/Count") });
                Assert.Single(Rows(Chapter + "Grid"));

                // The entry: the server takes the ticket and puts the chapter in play at its first level.
                PBBaseMessage enter = Request(PBBaseMessage.Action.abyssInstanceEnter, () => Tap(Chapter + "Entry"), reply =>
                {
                    var city = new PBViewUser { hasAbyssInstance = true };
                    city.abyssInstance.Add(new PBViewUserAbyssInstance { instanceId = AbyssChapter, levelId = AbyssLevel, status = 1 });
                    reply.abyssInstanceEnter.commonResponse.city = city;
                });
                Assert.Equal(AbyssChapter, enter.abyssInstanceEnter.request.instanceId);
                Assert.Equal(AbyssLevel, abyss.GetCurrentLevelID(AbyssChapter));
                Assert.False(Frames.IsActive((int)GameFrameID.AbyssChapterFrame));
                Assert.Equal("abyss_2", Shown(View + "Title"));
                List<Transform> levels = Rows(View + "Canvas").Where(c => c.name.StartsWith("LevelBtn")).ToList();
                Assert.Equal(new[] { "1", "2", "3" }, levels.Select(l => l.Find("NonBoss/Index").GetComponent<UILabel>().text));
                Assert.True(levels[0].Find("Current").gameObject.activeSelf);

                // The current level's information.
                Tap(levels[0]);
                Assert.Equal(new[] { "abyss_2 - 1", "100", "--:--" }, new[] { Shown("AbyssLevelUI(Clone)/Panel/Title"), Shown("AbyssLevelUI(Clone)/Panel/Gold"), Shown("AbyssLevelUI(Clone)/Panel/PersonalRecordTime") });
                Assert.Single(Rows("AbyssLevelUI(Clone)/Panel/Opponents"));
            }
            finally
            {
                LeaveAbyss();
                abyss.SetAbyssInstances(new List<PBViewUserAbyssInstance>());
            }
            Assert.True(Frames.IsActive((int)GameFrameID.MainUIFrame));
        }

        [Fact]
        public void AbyssSweepOfAChapterPassedWithFullStarsShowsTheSweptLevelsRewards()
        {
            const string View = "AbyssUI(Clone)/";
            // A chapter in play at its first level, each level passed before with three stars.
            var abyss = Data<DataSysAbyss>(DataSysID.DS_ABYSS);
            abyss.SetAbyssInstances(new List<PBViewUserAbyssInstance> { new PBViewUserAbyssInstance { instanceId = AbyssChapter, levelId = AbyssLevel, status = 1 } });
            abyss.SetAbyssLevels(Enumerable.Range(0, 3).Select(i => new PBViewUserAbyssLevel { instanceId = AbyssChapter, levelId = AbyssLevel + i, star = 3 }).ToList());
            EnterAbyss();
            try
            {
                Tap(Assert.Single(Rows(View + "Canvas")));
                Assert.Equal(3, Rows(View + "Canvas").Count(c => c.name.StartsWith("LevelBtn")));
                PBBaseMessage sweep = Request(PBBaseMessage.Action.abyssInstanceFight, () => Tap(View + "Sweep"), reply =>
                {
                    PBAbyssInstanceFightMessage.PBResponse response = reply.abyssInstanceFight.response;
                    for (int i = 0; i < 2; i++)
                        response.sweepReward.Add(new PBAbyssInstanceFightMessage.PBSweepReward { reward = { new PBViewReward { type = 98000001, count = 100 } } });
                    response.extraReward.Add(new PBViewReward { type = Ticket, count = 1 });
                });

                Assert.True(sweep.abyssInstanceFight.request.isSweep);
                Assert.Equal(AbyssChapter, sweep.abyssInstanceFight.request.instanceId);
                // The swept levels' rewards go to the adventure's sweep result.
                Assert.True(Frames.IsActive((int)GameFrameID.AdventureSweepResultFrame));
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.AdventureSweepResultFrame, false);
                LeaveAbyss();
                abyss.SetAbyssInstances(new List<PBViewUserAbyssInstance>());
                abyss.SetAbyssLevels(new List<PBViewUserAbyssLevel>());
            }
        }

        /// <summary>The chapter in play at its first level, as the login gave it, and into the abyss.</summary>
        static DataSysAbyss AbyssInPlay(PBViewUserAbyssInstance instance = null)
        {
            var abyss = Data<DataSysAbyss>(DataSysID.DS_ABYSS);
            abyss.SetAbyssInstances(new List<PBViewUserAbyssInstance> { instance ?? new PBViewUserAbyssInstance { instanceId = AbyssChapter, levelId = AbyssLevel, status = 1 } });
            EnterAbyss();
            // The chapter, in play, is shown with its levels.
            Tap(Assert.Single(Rows("AbyssUI(Clone)/Canvas")));
            return abyss;
        }

        [Fact]
        public void AbyssChestListsItsRewardsAndShowsWhatWasFetched()
        {
            const string Chest = "AbyssChestUI(Clone)/";
            DataSysAbyss abyss = AbyssInPlay(new PBViewUserAbyssInstance { instanceId = AbyssChapter, levelId = AbyssLevel, status = 1, firstReward = (int)RewardStatus.Available });
            try
            {
                // The first pass's chest glows: its rewards are to fetch.
                Assert.True(GameObject.Find("/AbyssUI(Clone)/Chest0/Glow") != null);
                Tap("AbyssUI(Clone)/Chest0");
                Assert.Equal(2, Rows(Chest + "Grid").Count);
                Assert.Contains("x500", Shown(Chest + "Desc"));

                PBBaseMessage fetch = Request(PBBaseMessage.Action.abyssInstanceGetReward, () => Tap(Chest + "Withdraw"),
                    reply => reply.abyssInstanceGetReward.response.reward.Add(new PBViewReward { type = 98000001, count = 500 }));
                Assert.Equal(AbyssChapter, fetch.abyssInstanceGetReward.request.instanceId);
                Assert.Equal(0, fetch.abyssInstanceGetReward.request.type);
                var reward = (ReceiveRewardFrame)Frames.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                Assert.True(reward.IsActive);
                Assert.Equal(500, Assert.Single(reward.Rewards).count);
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.ReceiveRewardFrame, false);
                Frames.DeActive((int)GameFrameID.AbyssChestFrame, false);
                LeaveAbyss();
                abyss.SetAbyssInstances(new List<PBViewUserAbyssInstance>());
            }
        }

        /// <summary>
        /// The abyss field of the city scene that the return from a battle loads again: the
        /// battle's scene would have unloaded the one the fight started on, which the blank city
        /// scene keeps (the engine scene is not in the project), so a blank one takes its place.
        /// </summary>
        static void ReloadedAbyssField()
        {
            GameObject field = GameObject.Find("/ROOT/root/AbyssField");
            Transform root = field.transform.parent;
            UnityEngine.Object.DestroyImmediate(field);
            new GameObject("AbyssField").transform.parent = root;
        }

        /// <summary>The current level's information, as its button on the abyss field opens it.</summary>
        static void LevelOfTheAbyss()
        {
            AbyssInPlay();
            Tap(Rows("AbyssUI(Clone)/Canvas").First(c => c.name.StartsWith("LevelBtn")));
            Assert.True(Frames.IsActive((int)GameFrameID.AbyssLevelFrame));
        }

        [Fact]
        public void AbyssRecordReplaysTheLevelsBestFight()
        {
            const string Level = "AbyssLevelUI(Clone)/Panel/";
            var abyss = Data<DataSysAbyss>(DataSysID.DS_ABYSS);
            abyss.SetAbyssRanks(new List<PBViewAbyssInstanceRank> { new PBViewAbyssInstanceRank { levelId = AbyssLevel, rankId = 7, name = "Best", passTime = 95 } });
            try
            {
                LevelOfTheAbyss();
                Assert.Equal(new[] { "Best", "01:35" }, new[] { Shown(Level + "ZoneRecord/Name"), Shown(Level + "ZoneRecord/Time") });
                BattleScene();
                PlaybackData best = Playback();
                // The record's replay: the rank's fight plays as a report, with the record holder's side.
                PBBaseMessage record = Request(PBBaseMessage.Action.abyssInstanceRankPlayback, () => Tap(Level + "Record"),
                    reply => reply.abyssInstanceRankPlayback.response.playback = best);
                PBAbyssInstanceRankPlaybackMessage.PBRequest sent = record.abyssInstanceRankPlayback.request;
                Assert.Equal(new long[] { AbyssChapter, AbyssLevel, 7, 0 }, new[] { sent.instanceId, sent.levelId, sent.rankid, sent.operation });
                Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is Battle3DState && Battle3DState.AllResReady);
                Assert.Equal(EBattle3DType.eBattleReport, Battle3DState.CurrentBattleType);
                Assert.Equal(best.randomSeed, Assert.Single(((Battle3DState)App.Game.GameStateMgr.ActiveState).GetPlayback()).randomSeed);
                Assert.Equal("Best", BattleMainFrame.SelfUserName);
                ReloadedAbyssField();
                LeaveBattle();
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.AbyssFrame));
            }
            finally
            {
                LeaveAbyss();
                abyss.SetAbyssInstances(new List<PBViewUserAbyssInstance>());
                abyss.SetAbyssRanks(new List<PBViewAbyssInstanceRank>());
            }
        }

        [Fact]
        public void AbyssLevelFightEntersTheAbyssBattleAndComesBackToTheChapter()
        {
            PlaybackData enemy = Playback();
            int mark = Client.ReceivedCount;
            try
            {
                // The current level's fight button: the hero prepare for the chapter, whose fight
                // button sends the prepare request.
                LevelOfTheAbyss();
                BattleScene();
                Tap("AbyssLevelUI(Clone)/Panel/Fight");
                ChooseHero();
                PBBaseMessage prepare = Request(PBBaseMessage.Action.abyssInstancePrepare, () => PlayerInput.Tap(PrepareView + "FightButton"),
                    reply => reply.abyssInstancePrepare.response.playback = enemy);
                Assert.Equal(AbyssLevel, prepare.abyssInstancePrepare.request.levelId);
                Assert.False(Frames.IsActive((int)GameFrameID.AbyssLevelFrame));

                // The reply switches to the abyss's battle scene. The fight button locks the heroes
                // placed, then the fight is played and reported.
                Client.Server.Answering = (request, reply) =>
                {
                    if (request.action != PBBaseMessage.Action.abyssInstanceFight || request.abyssInstanceFight.request.playback == null) return;
                    Summary(s => reply.abyssInstanceFight.response.summary = s, true);
                    reply.abyssInstanceFight.response.star = 2;
                };
                FightOnTheField();
                Client.RunUntil(() => Client.Requests(PBBaseMessage.Action.abyssInstanceFight, mark).Count == 2 && App.HttpManager.State == LittleEmpire2.Base.Network.Http.HttpManagerBase.SendingState.Idle);
                Client.Server.Answering = null;
                Assert.Contains("Switching: load scene zc05", Client.Log);
                Assert.Equal(EBattle3DType.eAbyss, Battle3DState.CurrentBattleType);
                List<PBBaseMessage> sent = Client.Requests(PBBaseMessage.Action.abyssInstanceFight, mark);
                Placed(sent[0].abyssInstanceFight.request.heroLayoutData);
                Assert.Equal(AbyssChapter, sent[1].abyssInstanceFight.request.instanceId);
                Assert.Equal(enemy.rightArmyData, sent[1].abyssInstanceFight.request.playback.rightArmyData);
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.BattleResultFrame));
                Assert.Equal(2, BattleResultFrame.starNum);

                // Leaving goes back to the abyss field, on the level's chapter.
                ReloadedAbyssField();
                LeaveBattle();
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.AbyssFrame));
                Client.RunFrames(2);
                Assert.Equal("abyss_2", Shown("AbyssUI(Clone)/Title"));
            }
            finally
            {
                Client.Server.Answering = null;
                LeaveAbyss();
                Data<DataSysAbyss>(DataSysID.DS_ABYSS).SetAbyssInstances(new List<PBViewUserAbyssInstance>());
            }
        }

        // Crusade

        /// <summary>
        /// The player's crusade as the login gave it: at stage 2 of 12, with its soldiers as (type,
        /// count) pairs (the second type has no config), a bonus and three opponents.
        /// </summary>
        static PBViewCrusade Crusade()
        {
            var crusade = new PBViewCrusade { currentStage = 2, finalStage = 12 };
            crusade.soldiers.AddRange(new[] { 21000001, 30, 21000099, 10 });
            crusade.bonuses.AddRange(new[] { 36000001, 2 });
            for (int i = 1; i <= 3; i++)
            {
                var opponent = new PBViewCrusade.PBOpponent { index = i, nickname = "Rival" + i, level = i, bonus = 36000001 };
                opponent.heros.Add(new PBViewCrusade.PBHero { gid = 20000001, hpRate = 1 });
                crusade.opponents.Add(opponent);
            }
            crusade.historyOpponents.Add(new PBViewCrusade.PBOpponent { index = 1, nickname = "Beaten", level = 4, heros = { new PBViewCrusade.PBHero { gid = 20000001, dead = true } } });
            crusade.historyRewards.Add(new PBViewCrusade.PBHistoryReward { rewards = { new PBViewReward { type = 98000001, count = 100 } } });
            App.Game.DataSysMgr.DataSysUser.ViewUser.crusade = crusade;
            return crusade;
        }

        /// <summary>A friend's hero as the server sends it: the battle engine's data of a warrior (the player's hero's kind).</summary>
        static int[] HeroData()
        {
            var rows = new List<int[]>();
            LittleEmpire2.GameLogic.GameLogicUtil.CreateHeroInfo(App.Game.DataSysMgr.DataSysUser.ViewUser.heroes[0], 0, 0).Write(rows);
            return PlaybackElem.ToInts(rows.ToArray());
        }

        /// <summary>Into the crusade field, as the command post's crusade button does, once the fade is over.</summary>
        static void EnterCrusade()
        {
            CommandPost("ButtonFeature");
            Client.RunUntil(() => Frames.IsActive((int)GameFrameID.CrusadeFrame) && !Frames.IsActive((int)GameFrameID.FadingFrame));
            Client.RunFrames(2);
        }

        /// <summary>Back to the city, as the crusade view's quit button does.</summary>
        static void LeaveCrusade()
        {
            if (!Frames.IsActive((int)GameFrameID.CrusadeFrame)) return;
            PlayerInput.Tap("AirWarUI(Clone)/Quit");
            Client.RunUntil(() => !Frames.IsActive((int)GameFrameID.CrusadeFrame) && !Frames.IsActive((int)GameFrameID.FadingFrame));
            ((BuildingMenuSelectFrame)Frames.GetFrame((int)GameFrameID.BuildingMenuSelectFrame)).CancelCrusadeSelectIfNeeded();
        }

        [Fact]
        public void CrusadeFieldShowsTheRunAndItsStagesAreGuardedByOneSoldierOfEachTypeCountPair()
        {
            const string View = "AirWarUI(Clone)/";
            PBViewCrusade before = App.Game.DataSysMgr.DataSysUser.ViewUser.crusade;
            Crusade();
            EnterCrusade();
            try
            {
                Assert.Equal("40", Shown(View + "BottomLeft/Warriors"));
                Assert.Equal(new[] { "Rival1", "Rival2", "Rival3" }, Rows(View + "TopRight/Players").Select(p => p.Find("Name").GetComponent<UILabel>().text));
                Assert.Equal("2", Assert.Single(Rows(View + "Left/Buffs")).Find("Icon/Count").GetComponent<UILabel>().text);
                // A soldier of the first pair's type stands on the first stage; the second pair's
                // type has no config and no soldier.
                Transform field = GameObject.Find("/ROOT/root/CrusadeField").transform;
                Transform stage = field.Find("CrusadeLevelModels/airshipbase_0");
                LogicObj soldier = Assert.Single(field.GetComponentsInChildren<LogicObj>());
                Assert.Equal(stage.position, soldier.transform.position);
                string model = App.Game.ConfigureMgr.GetWarriorConf(21000001).model + ".prefab(Clone)";
                Assert.Equal(stage.position, Assert.Single(field.GetComponentsInChildren<Transform>(), t => t.name == model).position);

                // The first stage's opponent, beaten.
                TapField("CrusadeLevelModels/airshipbase_0");
                Assert.Equal(new[] { "Beaten", "Lv.5", "2/12" }, new[] { "Name", "Level", "Wave" }.Select(l => Shown("AirWarGoFightUI(Clone)/" + l)));
                Assert.True(Assert.Single(Rows("AirWarGoFightUI(Clone)/Heroes")).Find("Mask").gameObject.activeSelf);
                Tap("AirWarGoFightUI(Clone)/Close");

                // The history of the stages' rewards.
                Tap(View + "BottomLeft/Reward");
                Transform wave = Assert.Single(Rows("AirWarRewardUI(Clone)/Rewards"));
                Assert.Equal("100", wave.Find("Gold").GetComponent<UILabel>().text);
                Tap("AirWarRewardUI(Clone)/Close");
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.CrusadeRewardFrame, false);
                LeaveCrusade();
                App.Game.DataSysMgr.DataSysUser.ViewUser.crusade = before;
            }
            Assert.Null(GameObject.Find("/ROOT/root/CrusadeField/CrusadeLevelModels"));
        }

        [Fact]
        public void CrusadeNotStartedStartsFromAStageWithTheFriendsHeroesToTakeAlong()
        {
            // The login's crusade (GameData.json): not started.
            PBViewCrusade before = App.Game.DataSysMgr.DataSysUser.ViewUser.crusade;
            EnterCrusade();
            try
            {
                // Before the run, the troops are the player's whole army.
                Assert.Equal(App.Game.DataSysMgr.DataSysUser.ViewUser.army.soldiers.Sum(s => s.count).ToString(), Shown("AirWarUI(Clone)/BottomLeft/Warriors"));
                Assert.Null(GameObject.Find("/AirWarUI(Clone)/TopLeft/WaveInfo"));
                // Any stage starts the run: the friends whose heroes may come along.
                PBBaseMessage friends = Request(PBBaseMessage.Action.CrusadeFriend, () => TapField("CrusadeLevelModels/airshipbase_0"),
                    reply =>
                    {
                        var friend = new PBCrusadeFriendMessage.FriendHero { user = new PBViewUserSimple { id = 1002, name = "Ally" } };
                        friend.heroinfo.AddRange(HeroData());
                        reply.crusadeFriend.response.heros.Add(friend);
                    });
                Assert.NotNull(friends.crusadeFriend);
                Assert.Equal("Ally", Data<DataSysFriends>(DataSysID.DS_FRIENDS).CrusadeList[1002].user.name);
                Assert.True(Frames.IsActive((int)GameFrameID.FriendToWarFrame));

                // The friend's card, chosen at once, and the frame's fight button: the run starts
                // with the friend's hero along.
                Assert.Equal("Ally", Shown("FriendToWarUI(Clone)/Grid/item0/Item/Name"));
                Assert.Equal("1/3", Shown("FriendToWarUI(Clone)/SelNum"));
                PBBaseMessage war = Request(PBBaseMessage.Action.CrusadeChangeStatus, () => Tap("FriendToWarUI(Clone)/Fight"));
                Assert.Equal((int)ECrusadeStatus.ECrusadeStatus_WAR, war.crusadeChangeStatus.request.operation);
                Assert.Equal(new List<long> { 1002 }, war.crusadeChangeStatus.request.friends);
                Assert.Equal(new List<int> { App.Game.DataSysMgr.DataSysUser.ViewUser.heroes[0].gid }, war.crusadeChangeStatus.request.heros);
                Assert.False(Frames.IsActive((int)GameFrameID.FriendToWarFrame));
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.FriendToWarFrame, false);
                LeaveCrusade();
                App.Game.DataSysMgr.DataSysUser.ViewUser.crusade = before;
            }
        }

        /// <summary>
        /// A finger's tap on the crusade field's object at the path (under the field), as InputMgr
        /// makes the click from the touch at the point where the city's camera shows it.
        /// </summary>
        static void TapField(string path)
        {
            Transform target = GameObject.Find("/ROOT/root/CrusadeField/" + path).transform;
            Vector3 screen = App.Game.LogicSceneMgr.Camera.UnityCamera.WorldToScreenPoint(target.GetComponent<Collider>().bounds.center);
            App.InputMgr.ActionMgr.Dispatch(new IA_OnePointClick { pos = screen });
            Client.RunFrames(2);
        }

        [Fact]
        public void CrusadeSweepAndRewardsGoToTheirCallers()
        {
            PBViewCrusade before = App.Game.DataSysMgr.DataSysUser.ViewUser.crusade;
            // Stage 2 won, its chest to open, and a sweep possible up to stage 4 (for two sweep
            // items, the player has two).
            PBViewCrusade crusade = Crusade();
            crusade.canOpenChest = true;
            crusade.sweepStage = 4;
            EnterCrusade();
            try
            {
                Tap("AirWarUI(Clone)/BottomLeft/Raid");
                PBBaseMessage sweep = Request(PBBaseMessage.Action.CrusadeSweep, () => Tap("CommonDialogUI(Clone)/Btn1/Sure"), reply =>
                {
                    PBCrusadeSweepMessage.PBResponse response = reply.crusadeSweep.response;
                    response.stageRewards.Add(new PBCrusadeSweepMessage.StageReward { reward = { new PBViewReward { type = 98000001, count = 100 } } });
                    response.stageRewards.Add(new PBCrusadeSweepMessage.StageReward { reward = { new PBViewReward { type = 98000001, count = 120 } } });
                    response.specialReward.Add(new PBViewReward { type = Ticket, count = 1 });
                });
                Assert.False(string.IsNullOrEmpty(sweep.crusadeSweep.commonRequest.token));
                // The sweep shows the stages' rewards, and the special one over them.
                Assert.True(Frames.IsActive((int)GameFrameID.AdventureSweepResultFrame));
                var special = (ReceiveRewardFrame)Frames.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                Assert.True(special.IsActive);
                Assert.Equal(Ticket, Assert.Single(special.Rewards).type);
                Frames.DeActive((int)GameFrameID.ReceiveRewardFrame, false);
                Frames.DeActive((int)GameFrameID.AdventureSweepResultFrame, false);

                // The chest of the stage won (the second stage's, airshipbase_3).
                PBBaseMessage reward = Request(PBBaseMessage.Action.CrusadeReward, () => TapField("CrusadeLevelModels/airshipbase_3"),
                    reply => reply.crusadeReward.response.reward.Add(new PBViewReward { type = 98000001, count = 300 }));
                Assert.False(string.IsNullOrEmpty(reward.crusadeReward.commonRequest.token));
                Client.RunUntil(() => special.IsActive);
                Assert.Equal(300, Assert.Single(special.Rewards).count);
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.ReceiveRewardFrame, false);
                Frames.DeActive((int)GameFrameID.AdventureSweepResultFrame, false);
                LeaveCrusade();
                App.Game.DataSysMgr.DataSysUser.ViewUser.crusade = before;
            }
        }

        [Fact]
        public void CrusadeChallengeFightsTheChosenOpponentAndTheFieldShowsTheStagesRewardsAndHelper()
        {
            const string Challenge = "AirWarChallengeUI(Clone)/", Result = "AirWarResultUI(Clone)/Panel/";
            PBViewCrusade before = App.Game.DataSysMgr.DataSysUser.ViewUser.crusade;
            // The run's first stage, with a friend's hero along who is no friend of the player's yet.
            PBViewCrusade crusade = Crusade();
            crusade.currentStage = 1;
            var helper = new PBViewCrusade.PBFriendHero { user = new PBViewUserSimple { id = 1005, name = "Helper", level = 3 }, allianceName = "Lions", heroGid = 20000001 };
            helper.heroinfo.AddRange(HeroData());
            crusade.friendHeros.Add(helper);
            PlaybackData enemy = Playback();
            EnterCrusade();
            try
            {
                // The current stage: the airboat flies in to it, then its challenge opens.
                TapField("CrusadeLevelModels/airshipbase_0");
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.CrusadeChallengeFrame));
                Assert.Equal(GameObject.Find("/ROOT/root/CrusadeField/CrusadeLevelModels/airshipbase_0").transform.position.x, GameObject.Find("/ROOT/root/CrusadeField/AirboatAnchor").transform.position.x);
                Assert.Equal(new[] { "Rival1", "Rival2", "Rival3" }, new[] { 1, 2, 3 }.Select(i => Shown(Challenge + "Players/Player" + i + "/Name")));

                // The second opponent's fight button: the heroes are picked, then the opponent is
                // chosen; the city's camera flies to the airboat, into the battle.
                BattleScene();
                Tap(Challenge + "Players/Player2/Fight");
                ChooseHero();
                PBBaseMessage choose = Request(PBBaseMessage.Action.CrusadeChooseOpponent, () => PlayerInput.Tap(PrepareView + "FightButton"), reply =>
                {
                    reply.crusadeChooseOpponent.response.playback = enemy;
                    reply.crusadeChooseOpponent.commonResponse.city = new PBViewUser { crusade = crusade };
                });
                Assert.Equal(2, choose.crusadeChooseOpponent.request.id);
                PBBaseMessage fight = Request(PBBaseMessage.Action.CrusadeFight, FightOnTheField, reply =>
                {
                    Summary(s => reply.crusadeFight.response.summary = s, true);
                    reply.crusadeFight.response.bonus = 36000001;
                    reply.crusadeFight.response.reviveHeros.Add(20000001);
                    reply.crusadeFight.response.reward.Add(new PBViewReward { type = 98000001, count = 80 });
                });
                Assert.Equal(EBattle3DType.eCrusade, Battle3DState.CurrentBattleType);
                PBCrusadeFightMessage.PBRequest sent = fight.crusadeFight.request;
                Assert.Equal(2, sent.id);
                Assert.Equal(PBCrusadeFightMessage.PBResultType.WIN, sent.type);
                Assert.Equal(enemy.rightArmyData, sent.playback.rightArmyData);
                Placed(sent.heroLayoutData);
                Assert.Equal(20000001, CrusadeResultFrame.ReBoneHeroId);
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.BattleResultFrame), 30);

                // Back on the crusade field: the stage's rewards and bonus, as its view slides in.
                LeaveBattle();
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.CrusadeResultFrame));
                Assert.Single(Rows(Result + "Items/Rewards/Grid"));
                Assert.Equal("buff_1", Assert.Single(Rows(Result + "Buffs")).Find("Icon").GetComponent<UISprite>().spriteName);
                Tap(Result + "Close");
                Assert.False(Frames.IsActive((int)GameFrameID.CrusadeResultFrame));

                // The first stage won with the friend's hero: the player is asked to befriend him.
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.CrusadeSuggestFriendFrame));
                Assert.Equal(new[] { "Helper", "Lv.4", "Lions" }, new[] { "Name", "Level", "Alliance" }.Select(l => Shown("AirWarSuggestFriendUI(Clone)/" + l)));
                PBBaseMessage befriend = Request(PBBaseMessage.Action.InviteFriend, () => Tap("AirWarSuggestFriendUI(Clone)/Confirm"));
                Assert.Equal(1005, befriend.inviteFriend.request.friendId);
                Assert.False(Frames.IsActive((int)GameFrameID.CrusadeSuggestFriendFrame));
            }
            finally
            {
                LeaveCrusade();
                App.Game.DataSysMgr.DataSysUser.ViewUser.crusade = before;
            }
        }

        // The cross-server arena

        /// <summary>
        /// Into the cross-server arena, as the portal's cross-server button does: the server's
        /// reply with two opponents (one of them the player) and the heroes it keeps for the
        /// player there, each in the battle engine's data of a warrior (the player's hero's kind);
        /// alter changes that reply.
        /// </summary>
        static PBBaseMessage EnterCrossArena(int heroes, Action<PBCrossArenaSwitchSceneMessage.PBResponse> alter = null)
        {
            PBBaseMessage change = Request(PBBaseMessage.Action.CrossArenaSwitchScene, () => CommandPost("ButtonFeature", true), reply =>
            {
                PBCrossArenaSwitchSceneMessage.PBResponse response = reply.crossArenaSwitchScene.response;
                var opponent = new PBViewCrossArenaOpponent { userSimple = new PBViewUserSimple { userId = 2002, userName = "Faraway", level = 6, rank = 4 } };
                for (int team = 0; team < 3; team++)
                {
                    opponent.heros.Add(new PBViewUserHerosSimple());
                    for (int i = 0; i <= team; i++) opponent.heros[team].heros.Add(new PBViewHeroSimple { gid = 20000001, star = 1 });
                }
                response.opps.Add(opponent);
                response.opps.Add(new PBViewCrossArenaOpponent { userSimple = new PBViewUserSimple { userId = 1001, userName = "Player", isSelf = true } });
                response.crossArenaInfo = new PBViewCrossArenaInfo { crossChatServer = Client.Server.ChatUrl, leftFightCount = 5 };
                for (int i = 0; i < heroes; i++) response.crossViewHeros.Add(new PBViewCrossArenaHeroInfo { heroData = HeroData().ToList() });
                alter?.Invoke(response);
            });
            Assert.NotNull(change.crossArenaSwitchScene);
            Client.RunUntil(() => Frames.IsActive((int)GameFrameID.MulServerPvpFrame) && !Frames.IsActive((int)GameFrameID.FadingFrame));
            return change;
        }

        /// <summary>
        /// Out of the cross-server arena, as its back button does, then what the next tap on the
        /// city does to the portal's selection; and the opponents it gave are gone again.
        /// </summary>
        static void LeaveCrossArena()
        {
            if (Frames.IsActive((int)GameFrameID.MulServerPvpFrame))
            {
                Tap("MulServerPvp(Clone)/Back");
                Client.RunUntil(() => !Frames.IsActive((int)GameFrameID.MulServerPvpFrame) && !Frames.IsActive((int)GameFrameID.FadingFrame));
            }
            ((BuildingMenuSelectFrame)Frames.GetFrame((int)GameFrameID.BuildingMenuSelectFrame)).CancelCrossArenaSelectIfNeeded();
            Data<DataSysBattleList>(DataSysID.DS_BATTLELIST).crossArenaOpps.Clear();
        }

        [Fact]
        public void CrossServerArenaEntryTakesTheOpponentsAndGoesBackToTheCity()
        {
            const string View = "MulServerPvp(Clone)/";
            try
            {
                EnterCrossArena(1);
                var battles = Data<DataSysBattleList>(DataSysID.DS_BATTLELIST);
                Assert.False(battles.crossArenaOpps[2002].Self);
                Assert.True(battles.crossArenaOpps[1001].Self);
                Assert.Equal(5, App.Game.DataSysMgr.DataSysUser.ViewUser.crossArenaInfo.leftFightCount);
                // The hero the server keeps for the player there, as the player's hero list shows it.
                Assert.Equal(App.Game.DataSysMgr.DataSysUser.ViewUser.heroes[0].gid, DataSysBattleList.crossViewHeroList.Single().gid);
                Assert.False(Frames.IsActive((int)GameFrameID.MainUIFrame));

                Tap(View + "Back");
                Client.RunUntil(() => !Frames.IsActive((int)GameFrameID.MulServerPvpFrame) && !Frames.IsActive((int)GameFrameID.FadingFrame));
                Assert.True(Frames.IsActive((int)GameFrameID.MainUIFrame));

                // In again: the opponents the server gives now, and not those of the last visit.
                EnterCrossArena(1, response => response.opps[0].userSimple.userId = 2003);
                Assert.Equal(new long[] { 2003, 1001 }, battles.crossArenaOpps.Keys);
            }
            finally
            {
                LeaveCrossArena();
            }
        }

        [Fact]
        public void CrossServerArenaEntryWithNoOpponentsTakesTheArenaAndItsHeroes()
        {
            try
            {
                EnterCrossArena(2, response => { response.opps.Clear(); response.crossArenaInfo.leftFightCount = 3; });
                Assert.Empty(Data<DataSysBattleList>(DataSysID.DS_BATTLELIST).crossArenaOpps);
                Assert.Equal(3, App.Game.DataSysMgr.DataSysUser.ViewUser.crossArenaInfo.leftFightCount);
                Assert.Equal(2, DataSysBattleList.crossViewHeroList.Count);
            }
            finally
            {
                LeaveCrossArena();
            }
        }

        [Fact]
        public void CrossServerArenaRankTabShowsTheRanksEachTimeItIsOpened()
        {
            const string View = "BattleListUI(Clone)/";
            var battles = Data<DataSysBattleList>(DataSysID.DS_BATTLELIST);
            var before = new Dictionary<long, TopListItemInfo>(battles.TopListInfos);
            try
            {
                EnterCrossArena(1);
                BattleListFrame.viewMulServerPvpHeros = true;
                Frames.Active((int)GameFrameID.BattleListFrame);
                Client.RunFrames(2);
                // The ranking tab, the opponents' tab, and the ranking tab again: the list shows
                // the ranks of each reply.
                var faraway = new PBViewCrossPVPRankItem { userId = 2002, name = "Faraway", rank = 0 };
                PBBaseMessage ranks = Request(PBBaseMessage.Action.CrossArenaGetTopRank, () => Tap(View + "Tabs/Top"),
                    reply => reply.crossArenaGetTopRank.response.topRankItems.Add(faraway));
                Assert.NotNull(ranks.crossArenaGetTopRank);
                Assert.Equal(new[] { "Faraway" }, Names(View + "Panel/Contents/TopBoard", "Name"));
                Tap(View + "Tabs/Pvp");
                Request(PBBaseMessage.Action.CrossArenaGetTopRank, () => Tap(View + "Tabs/Top"),
                    reply => reply.crossArenaGetTopRank.response.topRankItems.AddRange(new[] { faraway, new PBViewCrossPVPRankItem { userId = 2004, name = "Climber", rank = 1 } }));
                Assert.Equal(new[] { "Faraway", "Climber" }, Names(View + "Panel/Contents/TopBoard", "Name"));
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.BattleListFrame, false);
                LeaveCrossArena();
                battles.TopListInfos = before;
            }
        }

        /// <summary>
        /// A fight as the cross server sends it: the heroes a layout places (hero id, gid, column,
        /// row), the player's there, against a soldier of the game's.
        /// </summary>
        static PlaybackData CrossPlayback(IList<long> layout)
        {
            ArmyInfo left = new ArmyInfo();
            for (int i = 0; i + 3 < layout.Count; i += 4)
            {
                PBViewHero hero = DataSysBattleList.crossViewHeroList.Single(h => h.id == layout[i]);
                PlaybackUtils.AddHeroGroup(left, LittleEmpire2.GameLogic.GameLogicUtil.CreateHeroInfo(hero, (int)layout[i + 2], (int)layout[i + 3]), hero.soldierLevel, true);
            }
            ArmyInfo right = new ArmyInfo();
            right.AddWarrior(WarriorInfo.Create(21000001, 1, 0, 0, 0, 0, 2));
            BattleManager battle = new BattleManager(0.6F, 6, 6, 2, 1.95f, -4.2000003f);
            battle.PrepareFight(left, right, BattleMode.Default);
            return PlaybackUtils.Encode(battle.GetPlayback());
        }

        [Fact]
        public void CrossServerChallengeFightsTheOpponentWithThreeTeamsOfTheServersHeroes()
        {
            const string View = "CrossArenaHerosUI(Clone)/", List = "BattleListUI(Clone)/Panel/Contents/PvpBoard/Grid";
            try
            {
                EnterCrossArena(3);
                // The arena's list of opponents, as the return from its fight opens it (BuildingState;
                // no view of the first commit opens it, the field's scene would).
                BattleListFrame.viewMulServerPvpHeros = true;
                Frames.Active((int)GameFrameID.BattleListFrame);
                Client.RunFrames(2);
                // An opponent's challenge button: his three teams.
                Tap(Rows(List).Single(r => r.Find("Name").GetComponent<UILabel>().text == "Faraway").Find("Battle"));
                Assert.Equal(new[] { "LV 7", "Faraway" }, new[] { Shown(View + "Lv"), Shown(View + "Name") });
                // Team i fills slots 5i on: one, two and three heroes.
                string icon = App.Game.ConfigureMgr.GetWarriorConf(20000001).icon;
                Assert.Equal(new[] { 0, 5, 6, 10, 11, 12 }, Enumerable.Range(0, 15).Where(i => GameObject.Find("/" + View + "Heroes/Hero" + i + "/Icon") != null));
                Assert.Equal(icon, GameObject.Find("/" + View + "Heroes/Hero12/Icon").GetComponent<UISprite>().spriteName);

                // The hero prepare: one of the server's heroes, another each time, in each of the
                // player's three teams.
                Tap(View + "Fight");
                Assert.True(Frames.IsActive((int)GameFrameID.FightHeroPrepare));
                DataSysWarrior warriors = Data<DataSysWarrior>(DataSysID.DS_WARRIOR);
                string[] groups = { "First", "Second", "Third" };
                for (int i = 0; i < 3; i++)
                {
                    Tap(PrepareView + "Formations/" + groups[i]);
                    Tap(PrepareView + "List/Grid/item0/Item" + i);
                }
                BattleScene();
                int mark = Client.ReceivedCount;
                Tap(PrepareView + "FightButton");
                var teams = new[] { warriors.CrossArena1Heros, warriors.CrossArena2Heros, warriors.CrossArena3Heros };
                Assert.Equal(DataSysBattleList.crossViewHeroList.Select(h => h.id), teams.Select(t => t.Single()).OrderBy(id => id));
                Assert.Equal(EBattle3DType.eCrossArena, Battle3DState.CurrentBattleType);

                // On the field, each team's button and the auto formation place its hero; the
                // fight button sends the three layouts, the server fights them.
                PBBaseMessage fight = Request(PBBaseMessage.Action.CrossArenaFight, () =>
                {
                    Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is Battle3DState && Battle3DState.AllResReady);
                    Client.RunUntil(() => GameObject.Find("/" + BattleView + "ConfirmButton") != null);
                    for (int i = 1; i <= 3; i++)
                    {
                        Tap(BattleView + "CrossArenaBtns/" + i);
                        Tap(BattleView + "FormationBoard/Auto");
                    }
                    PlayerInput.Tap(BattleView + "ConfirmButton");
                }, reply =>
                {
                    PBCrossArenaFightMessage message = reply.crossArenaFight;
                    message.response.isWin = true;
                    foreach (PBViewLayout layout in Client.Requests(PBBaseMessage.Action.CrossArenaFight, mark).Last().crossArenaFight.request.layout)
                        message.response.playback.Add(CrossPlayback(layout.heroLayoutData));
                });
                Assert.Equal(4, fight.crossArenaFight.request.rank);
                Assert.Equal(teams.Select(t => t.Single()), fight.crossArenaFight.request.layout.Select(l => l.heroLayoutData[0]));

                // The client plays the server's fights to their end and shows the result; its
                // quit goes back to the cross-server arena's list.
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.BattleResultFrame), 60);
                Assert.True(((Battle3DState)App.Game.GameStateMgr.ActiveState).GetBattleManager().Result.IsLeftWin);
                Assert.True(BattleResultFrame.Summary.leftWin);
                Assert.Empty(Client.Requests(PBBaseMessage.Action.BattleErrorLog, mark));
                Client.RunFrames(60);
                LeaveBattle();
                Assert.True(Frames.IsActive((int)GameFrameID.MulServerPvpFrame));
                Assert.Equal(2, Rows(List).Count);

                // The list's close and the arena's back button: the city's heroes are the
                // player's own again.
                Tap("BattleListUI(Clone)/Close");
                LeaveCrossArena();
                Assert.False(FightHeroPrepareFrame.viewMulServerPvpHeros || BattleListFrame.viewMulServerPvpHeros);
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.FightHeroPrepare, false);
                Frames.DeActive((int)GameFrameID.CrossArenaHerosFrame, false);
                Frames.DeActive((int)GameFrameID.BattleListFrame, false);
                LeaveCrossArena();
            }
        }

        // Arena

        static PBViewPVPOpponent Opponent(long id, string name, int rank)
        {
            var opponent = new PBViewPVPOpponent { userSimple = new PBViewUserSimple { id = id, name = name }, pvpRank = new PBViewPVPRankItem { id = id, rank = rank, score = 1000 - rank }, heros = new PBViewUserHerosSimple() };
            opponent.heros.heros.Add(new PBViewHeroSimple { gid = 20000001 });
            return opponent;
        }

        [Fact]
        public void ArenaListsItsOpponentsAndRanksAndSweepsOneRankedBelowThePlayer()
        {
            const string View = "BattleListUI(Clone)/";
            long me = App.Game.DataSysMgr.DataSysUser.ViewUser.userInfo.id;
            try
            {
                // The castle's arena button.
                Menu(1, "ButtonFeature");
                // The list's refresh: above the player (rank 11), the player, and below (rank 21).
                PBBaseMessage find = Request(PBBaseMessage.Action.FindPVPOpponent, () => Tap(View + "Refresh"), reply =>
                {
                    reply.findPVPOpponent.response.opps.Add(Opponent(1002, "Higher", 5));
                    reply.findPVPOpponent.response.opps.Add(Opponent(me, "Player", 10));
                    reply.findPVPOpponent.response.opps.Add(Opponent(1003, "Lower", 20));
                });
                Assert.NotNull(find.findPVPOpponent);
                List<Transform> rows = Rows(View + "Panel/Contents/PvpBoard/Grid");
                Assert.Equal(new[] { "6", "11", "21" }, rows.Select(r => r.Find("No").GetComponent<UILabel>().text));
                Assert.Equal(new[] { true, false, false }, rows.Select(r => r.Find("Battle").gameObject.activeSelf));
                Assert.Equal(new[] { false, false, true }, rows.Select(r => r.Find("Sweep").gameObject.activeSelf));

                // The ranks' tab.
                PBBaseMessage rank = Request(PBBaseMessage.Action.GetPVPTopRank, () => Tap(View + "Tabs/Top"),
                    reply => reply.getPVPTopRank.response.topRankItems.Add(new PBViewPVPRankItem { id = 1004, name = "Best", rank = 0 }));
                Assert.Equal(0, rank.getPVPTopRank.request.rankType);
                Assert.Equal("Best", Assert.Single(Rows(View + "Panel/Contents/TopBoard/Grid")).Find("Name").GetComponent<UILabel>().text);

                // Back to the opponents: the lower one is swept.
                Tap(View + "Tabs/Pvp");
                PBBaseMessage sweep = Request(PBBaseMessage.Action.ArenaPVPFight, () => Tap(Rows(View + "Panel/Contents/PvpBoard/Grid")[2].Find("Sweep")),
                    reply => reply.arenaPVPFight.response.reward.Add(new PBViewReward { type = 98000001, count = 40 }));
                Assert.Equal(1003, sweep.arenaPVPFight.request.oppId);
                Assert.True(sweep.arenaPVPFight.request.sweep);
                var reward = (ReceiveRewardFrame)Frames.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                Assert.True(reward.IsActive);
                Assert.Equal(40, Assert.Single(reward.Rewards).count);
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.ReceiveRewardFrame, false);
                Frames.DeActive((int)GameFrameID.BattleListFrame, false);
            }
        }

        [Fact]
        public void ArenaChallengeFliesToTheArenaAndFightsTheChosenOpponent()
        {
            const string View = "BattleListUI(Clone)/";
            long me = App.Game.DataSysMgr.DataSysUser.ViewUser.userInfo.id;
            try
            {
                // The main view's arena button.
                MainView("ButtonBattle");
                Request(PBBaseMessage.Action.FindPVPOpponent, () => Tap(View + "Refresh"), reply =>
                {
                    reply.findPVPOpponent.response.opps.Add(Opponent(1002, "Rival", 5));
                    reply.findPVPOpponent.response.opps.Add(Opponent(me, "Player", 10));
                });
                BattleScene();
                int mark = Client.ReceivedCount;
                // The opponent's challenge button: the hero prepare, whose fight button takes the
                // city's camera to the arena, into the battle.
                Tap(Rows(View + "Panel/Contents/PvpBoard/Grid")[0].Find("Battle"));
                ChooseHero();
                PlayerInput.Tap(PrepareView + "FightButton");
                PBBaseMessage fight = Request(PBBaseMessage.Action.ArenaPVPFight, FightOnTheField, reply =>
                {
                    // The server fights the layout the client sent and sends the fight back.
                    PBArenaPVPFightMessage message = reply.arenaPVPFight;
                    Summary(s => message.response.summary = s, true);
                    message.response.playback = Playback(Client.Requests(PBBaseMessage.Action.ArenaPVPFight, mark).Last().arenaPVPFight.request.layout.heroLayoutData);
                    message.response.reward.Add(new PBViewReward { type = 98000001, count = 40 });
                });
                Assert.Equal(EBattle3DType.eArena, Battle3DState.CurrentBattleType);
                Assert.Equal(1002, fight.arenaPVPFight.request.oppId);
                Assert.False(fight.arenaPVPFight.request.sweep);
                Placed(fight.arenaPVPFight.request.layout.heroLayoutData);

                // The client plays the server's fight to the same end and shows its result.
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.BattleResultFrame), 30);
                Assert.True(((Battle3DState)App.Game.GameStateMgr.ActiveState).GetBattleManager().Result.IsLeftWin);
                Assert.Empty(Client.Requests(PBBaseMessage.Action.BattleErrorLog, mark));
                Assert.True(BattleListFrame.Instance.Win);
                Client.RunFrames(60);
                Assert.Equal("Rival", Label(ResultView + "ResultRoot/FightingCapacity/Right/Name"));
                Assert.Equal("x40", Label(ResultView + "ResultRoot/Reward/Scroll/Grid/Item(Clone)/Number"));
                LeaveBattle();
                Assert.True(Frames.IsActive((int)GameFrameID.MainUIFrame));
            }
            finally
            {
                if (App.Game.GameStateMgr.ActiveState is Battle3DState) LeaveBattle();
                BattleListFrame.Instance.NeedShowBattleRet = false;
                Frames.DeActive((int)GameFrameID.BattleListFrame, false);
            }
        }
    }
}
