using System;
using System.Collections.Generic;
using System.Linq;
using config;
using LBE.Data;
using LittleEmpire2;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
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
        public PvpTests()
        {
            Client.Exceptions.Clear();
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

        /// <summary>Edits the client's configuration and loads it again, as the login's handler does.</summary>
        static void Configure(Action<PBConf> edit)
        {
            edit(App.Game.ConfigureMgr.Cfg);
            App.Game.ConfigureMgr.InitGameConfig(App.Game.ConfigureMgr.Cfg);
        }

        /// <summary>The player's building of the key (GameData.json) selected in the city, as a tap on it does.</summary>
        static void Select(long key)
        {
            ((BuildingOperationMgr)App.Game.LogicSceneMgr.OperationMgr).SelectBuilding(App.Game.LogicSceneMgr.GetObjByServerId(key));
            Client.RunFrames(2);
        }

        // Resource rob

        [Fact]
        public void ResourceRobListsTheCageOpponentsAndTheRevengeEnemies()
        {
            const string View = "AttackCityUI(Clone)/";
            Select(22);
            // The cage's capture button.
            Request(PBBaseMessage.Action.CageRefreshOpponent, () => Client.Send(new GUIMsg("BuildingFeatureMsg")),
                reply => reply.cageRefreshOpponent.response.users.Add(new PBViewUserSimple { id = 2004, name = "Keeper", level = 4, powerRank = 900 }));
            try
            {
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

        // Chicken run

        [Fact]
        public void ChickenRunEscortShowsItsPrepareAndInvitesTheChosenFriend()
        {
            const string Start = "ChickenRunStartUI(Clone)/", Invite = "ChickenRunInviteFriendUI(Clone)/";
            var chicken = Data<DataSysChickenRun>(DataSysID.DS_CHICKEN_RUN);
            Select(32);
            // The farm's escort button: the server gives the run being prepared, and the player's
            // friends come with the reply's city.
            Request(PBBaseMessage.Action.ChickenRunEscort, () => Client.Send(new GUIMsg("BuildingFeatureMsg")), reply =>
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
            }
        }

        [Fact]
        public void ChickenRunStartsOnTheChosenPathAndShowsItsRunnerAndLootEvents()
        {
            const string Start = "ChickenRunStartUI(Clone)/", Map = "ChickenRunMapUI(Clone)/";
            // The escort's defence formation, as the start frame's formation button saved it.
            Data<DataSysFormantion>(DataSysID.DS_FORMATION).SaveFormationToDisk(20, false, new PBViewLayout { heroLayoutData = { 1, 20000001, 2, 1 } });
            Select(32);
            Request(PBBaseMessage.Action.ChickenRunEscort, () => Client.Send(new GUIMsg("BuildingFeatureMsg")), reply =>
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

                Tap(Map + "Map/Event(Clone)");
                Assert.Equal(new[] { "Raider", "Lv.5" }, new[] { Shown("ChickenLootEventUI(Clone)/PlayerName"), Shown("ChickenLootEventUI(Clone)/PlayerLevel") });
                Assert.Equal("30", Assert.Single(Rows("ChickenLootEventUI(Clone)/RewardGrid")).GetChild(0).GetComponent<UILabel>().text);
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.ChickenLootEventFrame, false);
                Frames.DeActive((int)GameFrameID.ChickenRunMapFrame, false);
                Frames.DeActive((int)GameFrameID.ChickenRunStartFrame, false);
                Data<DataSysChickenRun>(DataSysID.DS_CHICKEN_RUN).RunningView = null;
            }
        }

        [Fact]
        public void ChickenRunRerollPaysItsCostAndStopsOnTheChickenTheServerChose()
        {
            const string Start = "ChickenRunStartUI(Clone)/";
            Select(32);
            Request(PBBaseMessage.Action.ChickenRunEscort, () => Client.Send(new GUIMsg("BuildingFeatureMsg")), reply =>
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
            PBBaseMessage arena = Request(PBBaseMessage.Action.GetPVPTopRank, () => Client.Send(new GUIMsg("RankListMsg")), reply =>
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

        const int LootArtifact = 31000005, LootFragment = 32000005;

        /// <summary>An artifact that is looted by its one fragment, which the player holds.</summary>
        static void LootableArtifact()
        {
            Configure(conf =>
            {
                if (conf.artifacts.Any(a => a.gid == LootArtifact)) return;
                var artifact = new PBArtifactConf { gid = LootArtifact, nameId = "artifact_31000005", icon = "artifact_5", quality = 1, type = (int)PBArtifactConf.PBArtifactType._PBArtType_Normal };
                artifact.synConf.Add(new PBArtifactSynthesisConf { gid = LootFragment, count = 1 });
                conf.artifacts.Add(artifact);
                conf.artiFragments.Add(new PBArtifactFragmentConf { gid = LootFragment, nameId = "fragment_32000005", icon = "fragment_5", synthesisArtifactGid = LootArtifact });
            });
            List<PBViewArtifactFragment> held = App.Game.DataSysMgr.DataSysUser.ViewUser.heroArtFragments;
            held.RemoveAll(f => f.gid == LootFragment);
            held.Add(new PBViewArtifactFragment { gid = LootFragment, count = 1 });
        }

        [Fact]
        public void LootListsTheLootableArtifactsAndSynthesisesTheChosenOne()
        {
            const string View = "LootUI(Clone)/";
            LootableArtifact();
            // The main view's loot button.
            Client.Send(new GUIMsg("OpenLootUI"));
            Client.RunFrames(3);
            try
            {
                Transform row = Assert.Single(Rows(View + "List/Grid"), r => r.Find("Icon").GetComponent<UISprite>().spriteName == "artifact_5");
                Tap(row);
                Assert.Equal(LootArtifact, LootFrameWrapper.currentCombineGid);
                Assert.False(GameObject.Find("/" + View + "CenterTex") != null);

                PBBaseMessage synthesis = Request(PBBaseMessage.Action.SynthesisArtifact, () => Tap(View + "Synthesis"));
                Assert.Equal(LootArtifact, synthesis.synthesisArtifact.request.gid);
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
            LootableArtifact();
            // As the fragment information's loot button does (ArtifactFragmentInfoFrameWrapper).
            PBBaseMessage find = Request(PBBaseMessage.Action.ArenaGrabFindOpps, () => LootListFrame.Instance.HandleFragmentClick(LootFragment), reply =>
            {
                var holder = new PBViewPVPOpponent { userSimple = new PBViewUserSimple { id = 2003, name = "Holder", level = 2 }, heros = new PBViewUserHerosSimple() };
                holder.heros.heros.Add(new PBViewHeroSimple { gid = 20000001 });
                reply.arenaGrabFindOpps.response.opps.Add(holder);
                reply.arenaGrabFindOpps.response.opps.Add(new PBViewPVPOpponent { userSimple = new PBViewUserSimple { id = 2004, name = "Robot", isRobot = true }, heros = new PBViewUserHerosSimple() });
            });
            try
            {
                Assert.Equal(LootFragment, find.arenaGrabFindOpps.request.fragment);
                Client.RunFrames(2);
                Assert.Equal(new[] { "Holder", "Robot" }, Rows(View + "List/Grid").Select(row => row.Find("Name").GetComponent<UILabel>().text));
                Assert.Equal("Lv.3", Rows(View + "List/Grid")[0].Find("Lv").GetComponent<UILabel>().text);

                // A robot is swept: its row shows the sweep button.
                PBBaseMessage sweep = Request(PBBaseMessage.Action.ArenaGrabFight, () => Tap(Rows(View + "List/Grid")[1].Find("Sweep")),
                    reply => reply.arenaGrabFight.response.grabRewards.Add(new PBArenaGrabFightMessage.PBResponse.RewardArr { rewards = { new PBViewReward { type = LootFragment, count = 1 } } }));
                Assert.Equal(new long[] { 2004, LootFragment }, new[] { sweep.arenaGrabFight.request.oppId, sweep.arenaGrabFight.request.fragment });
                Assert.True(sweep.arenaGrabFight.request.grabFiveTimes);
                Assert.True(Frames.IsActive((int)GameFrameID.AdventureSweepResultFrame));
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.AdventureSweepResultFrame, false);
                Frames.DeActive((int)GameFrameID.LootListFrame, false);
            }
        }

        // Abyss

        const int AbyssChapter = 83000002, AbyssLevel = 84000001, Ticket = 50000003;

        /// <summary>
        /// Into the abyss field, as the command post's abyss button does (the post found by the
        /// city's tap is the menu's crusade selection), once the fade has covered the screen.
        /// </summary>
        static void EnterAbyss()
        {
            var menu = (BuildingMenuSelectFrame)Frames.GetFrame((int)GameFrameID.BuildingMenuSelectFrame);
            Frames.Active(menu.ID);
            menu.ShowCrusadeSelect();
            Client.Send(new GUIMsg("BuildingFeature2Msg"));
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
            Configure(conf => conf.globalConf.sweepItemId = Ticket);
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

        // Crusade

        /// <summary>
        /// The player's crusade as the login gave it: at stage 2 of 12, with its soldiers as (type,
        /// count) pairs (the second type has no config), a bonus and three opponents.
        /// </summary>
        static PBViewCrusade Crusade()
        {
            Configure(conf =>
            {
                if (!conf.crusadeBonuses.Any(b => b.gid == 36000001)) conf.crusadeBonuses.Add(new PBCrusadeBonus { gid = 36000001, icon = "buff_1", descriptionId = "buff_desc_1", lastTime = 3 });
                // The player's VIP level's runs (another test may have raised the level).
                int vip = (int)App.Game.DataSysMgr.DataSysUser.ViewUser.vip.vipLevel;
                if (!conf.vipConf.Any(v => v.vipLevel == vip)) conf.vipConf.Add(new PBVipConf { vipLevel = vip });
            });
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

        /// <summary>Into the crusade field, as the command post's crusade button does, once the fade is over.</summary>
        static void EnterCrusade()
        {
            var menu = (BuildingMenuSelectFrame)Frames.GetFrame((int)GameFrameID.BuildingMenuSelectFrame);
            Frames.Active(menu.ID);
            menu.ShowCrusadeSelect();
            Client.Send(new GUIMsg("BuildingFeatureMsg"));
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
        public void CrusadeSweepAndTheOpenChestsRewardsGoToTheirCallers()
        {
            PBViewCrusade before = App.Game.DataSysMgr.DataSysUser.ViewUser.crusade;
            Configure(conf => conf.globalConf.sweepItemId = Ticket);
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

        // The cross-server arena

        [Fact]
        public void CrossServerArenaEntryTakesTheOpponentsAndGoesBackToTheCity()
        {
            const string View = "MulServerPvp(Clone)/";
            PBViewCrusade before = App.Game.DataSysMgr.DataSysUser.ViewUser.crusade;
            Crusade();
            var menu = (BuildingMenuSelectFrame)Frames.GetFrame((int)GameFrameID.BuildingMenuSelectFrame);
            Frames.Active(menu.ID);
            // The portal's cross-server arena button (the portal found by the city's tap is the
            // menu's cross-server selection).
            menu.ShowCrossArenaSelect();
            PBBaseMessage change = Request(PBBaseMessage.Action.CrossArenaSwitchScene, () => Client.Send(new GUIMsg("BuildingFeatureMsg")), reply =>
            {
                PBCrossArenaSwitchSceneMessage.PBResponse response = reply.crossArenaSwitchScene.response;
                response.opps.Add(new PBViewCrossArenaOpponent { userSimple = new PBViewUserSimple { userId = 2002, userName = "Faraway", rank = 4 } });
                response.opps.Add(new PBViewCrossArenaOpponent { userSimple = new PBViewUserSimple { userId = 1001, userName = "Player", isSelf = true } });
                response.crossArenaInfo = new PBViewCrossArenaInfo { crossChatServer = Client.Server.Url, leftFightCount = 5 };
            });
            try
            {
                Assert.NotNull(change.crossArenaSwitchScene);
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.MulServerPvpFrame) && !Frames.IsActive((int)GameFrameID.FadingFrame));
                var battles = Data<DataSysBattleList>(DataSysID.DS_BATTLELIST);
                Assert.False(battles.crossArenaOpps[2002].Self);
                Assert.True(battles.crossArenaOpps[1001].Self);
                Assert.Equal(5, App.Game.DataSysMgr.DataSysUser.ViewUser.crossArenaInfo.leftFightCount);
                Assert.False(Frames.IsActive((int)GameFrameID.MainUIFrame));

                Tap(View + "Back");
                Client.RunUntil(() => !Frames.IsActive((int)GameFrameID.MulServerPvpFrame) && !Frames.IsActive((int)GameFrameID.FadingFrame));
                Assert.True(Frames.IsActive((int)GameFrameID.MainUIFrame));
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.MulServerPvpFrame, false);
                menu.CancelCrossArenaSelectIfNeeded();
                App.Game.DataSysMgr.DataSysUser.ViewUser.crusade = before;
            }
        }

        [Fact]
        public void CrossServerChallengeShowsTheOpponentsThreeTeamsAndGoesToTheHeroPrepare()
        {
            const string View = "CrossArenaHerosUI(Clone)/";
            var opponent = new PBViewCrossArenaOpponent { userSimple = new PBViewUserSimple { userId = 2002, userName = "Faraway", level = 6, rank = 4 } };
            for (int team = 0; team < 3; team++)
            {
                opponent.heros.Add(new PBViewUserHerosSimple());
                for (int i = 0; i <= team; i++) opponent.heros[team].heros.Add(new PBViewHeroSimple { gid = 20000001, star = 1 });
            }
            BattleListFrame.viewMulServerPvpHeros = true;
            try
            {
                // An opponent's challenge button in the cross-server arena's list.
                Client.Send(new PvpWithOtherMsg("PvpWithOtherMsg") { Item = new BattleItemInfo { opp = opponent } });
                Client.RunFrames(2);
                Assert.Equal(new[] { "LV 7", "Faraway" }, new[] { Shown(View + "Lv"), Shown(View + "Name") });
                // Team i fills slots 5i on: one, two and three heroes.
                string icon = App.Game.ConfigureMgr.GetWarriorConf(20000001).icon;
                Assert.Equal(new[] { 0, 5, 6, 10, 11, 12 }, Enumerable.Range(0, 15).Where(i => GameObject.Find("/" + View + "Heroes/Hero" + i + "/Icon") != null));
                Assert.Equal(icon, GameObject.Find("/" + View + "Heroes/Hero12/Icon").GetComponent<UISprite>().spriteName);

                Tap(View + "Fight");
                Assert.True(Frames.IsActive((int)GameFrameID.FightHeroPrepare));
                Assert.True(FightHeroPrepareFrame.viewMulServerPvpHeros);
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.FightHeroPrepare, false);
                Frames.DeActive((int)GameFrameID.CrossArenaHerosFrame, false);
                BattleListFrame.viewMulServerPvpHeros = false;
                FightHeroPrepareFrame.viewMulServerPvpHeros = false;
            }
        }

        [Fact]
        public void CrusadeStageTapFliesTheAirboatThereAndItsChallengeOpensTheHeroPrepare()
        {
            const string View = "AirWarChallengeUI(Clone)/";
            PBViewCrusade before = App.Game.DataSysMgr.DataSysUser.ViewUser.crusade;
            Crusade();
            EnterCrusade();
            try
            {
                // The current stage (the second): the airboat flies there, then its challenge opens.
                TapField("CrusadeLevelModels/airshipbase_2");
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.CrusadeChallengeFrame));
                Transform stage = GameObject.Find("/ROOT/root/CrusadeField/CrusadeLevelModels/airshipbase_2").transform;
                Assert.Equal(stage.position.x, GameObject.Find("/ROOT/root/CrusadeField/AirboatAnchor").transform.position.x);
                Assert.Equal(new[] { "Rival1", "Rival2", "Rival3" }, new[] { 1, 2, 3 }.Select(i => Shown(View + "Players/Player" + i + "/Name")));
                Assert.Equal("Lv.3", Shown(View + "Players/Player2/Level"));

                // The second opponent's fight button: the heroes are picked first.
                Tap(View + "Players/Player2/Fight");
                Assert.True(Frames.IsActive((int)GameFrameID.FightHeroPrepare));
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.FightHeroPrepare, false);
                Frames.DeActive((int)GameFrameID.CrusadeChallengeFrame, false);
                LeaveCrusade();
                App.Game.DataSysMgr.DataSysUser.ViewUser.crusade = before;
            }
        }

        [Fact]
        public void CrusadeNotStartedStartsFromAStageWithTheFriendsHeroesToTakeAlong()
        {
            PBViewCrusade before = App.Game.DataSysMgr.DataSysUser.ViewUser.crusade;
            Crusade().currentStage = 0;
            EnterCrusade();
            try
            {
                // Before the run, the troops are the player's whole army.
                Assert.Equal(App.Game.DataSysMgr.DataSysUser.ViewUser.army.soldiers.Sum(s => s.count).ToString(), Shown("AirWarUI(Clone)/BottomLeft/Warriors"));
                Assert.Null(GameObject.Find("/AirWarUI(Clone)/TopLeft/WaveInfo"));
                // Any stage starts the run: the friends whose heroes may come along.
                PBBaseMessage friends = Request(PBBaseMessage.Action.CrusadeFriend, () => TapField("CrusadeLevelModels/airshipbase_0"),
                    reply => reply.crusadeFriend.response.heros.Add(new PBCrusadeFriendMessage.FriendHero { user = new PBViewUserSimple { id = 1002, name = "Ally" } }));
                Assert.NotNull(friends.crusadeFriend);
                Assert.Equal("Ally", Data<DataSysFriends>(DataSysID.DS_FRIENDS).CrusadeList[1002].user.name);
                Assert.True(Frames.IsActive((int)GameFrameID.FriendToWarFrame));
            }
            finally
            {
                Frames.DeActive((int)GameFrameID.FriendToWarFrame, false);
                LeaveCrusade();
                App.Game.DataSysMgr.DataSysUser.ViewUser.crusade = before;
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
            // The castle's arena button.
            Select(1);
            Client.Send(new GUIMsg("BuildingFeatureMsg"));
            try
            {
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
