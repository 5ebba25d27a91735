using System;
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.UI;
using rpc;
using UnityEngine;
using view;
using Xunit;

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
            Select(29);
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
            Select(29);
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
            Select(29);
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
    }
}
