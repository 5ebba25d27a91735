using System;
using System.Collections.Generic;
using System.Linq;
using LBE;
using LBE.Data;
using LBE.Ralrorex;
using LittleEmpire2;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using rpc;
using UnityEngine;
using view;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// Adventure and its battles (the map's chapters, levels, elite levels, chests and sweep, raids,
    /// scenarios, formations and battle reports), each from its view's buttons, tapped through
    /// PlayerInput, through the server's stand-in, the handler and the battle engine to what the
    /// views show and the client holds.
    /// </summary>
    public class AdventureTests : IDisposable
    {
        // What the program logged before the test began.
        readonly int exceptions = Client.Exceptions.Count;

        public AdventureTests()
        {
            Client.AtRest();
        }

        /// <summary>What the program threw while the test ran, the exceptions it caught included.</summary>
        public void Dispose()
        {
            List<string> thrown = Client.Exceptions.Skip(exceptions).ToList();
            Assert.True(thrown.Count == 0, string.Join("\n", thrown));
        }

        // The first chapter's level, won with three stars, and the second chapter's, the player's
        // last level, not yet won (GameData.json).
        const int Level = 89000001, Next = 89000101, Soldier = 21000001;
        internal const string MapView = "AdventureMapUI(Clone)/", BattleView = "BattleMainUI(Clone)/", ResultView = "BattleResultUI(Clone)/", PrepareView = "FightHeroPrepareUI(Clone)/";
        const string MainView = "MainUI(Clone)/Camera/Panel/", Info = "AdventureLevelInfo(Clone)/Panel/";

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
        /// A level's fight as the player starts it: the adventure map's level button, the level
        /// information's fight button, then the hero prepare frame's hero and fight button. The
        /// city's camera flies to the battle island while the prepare reply, with the waves,
        /// comes. Returns the request.
        /// </summary>
        static PBBaseMessage FlyToLevel(params PlaybackData[] waves)
        {
            BattleScene();
            OpenMap();
            // The map opens at the player's last level's chapter, the second.
            PlayerInput.Tap(MapView + "PrevChapter");
            PlayerInput.Tap(MapView + "LevelMap/Chapter0/LevelButton-" + Level);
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

        /// <summary>
        /// The battle's quit, once it shows: the battle frame's before the fight and at a replay's
        /// end, the result's after the fight. Back to the city, built again, and to the adventure
        /// map where a level's fight started, which is closed.
        /// </summary>
        internal static void LeaveBattle()
        {
            QuitBattle();
            CloseMap();
        }

        static void QuitBattle()
        {
            if (App.Game.GameStateMgr.ActiveState is BuildingState) return;
            string[] quits = { BattleView + "QuitButton", BattleView + "PlayBackQuit", ResultView + "ResultRoot/Quit" };
            Client.RunUntil(() => quits.Any(Shows), 30);
            PlayerInput.Tap(quits.First(Shows));
            Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is BuildingState);
            Client.RunFrames(2);
        }

        /// <summary>
        /// A button of the main view, its expand button first where its normal layout hides it;
        /// MainLayout puts the normal layout back.
        /// </summary>
        static void MainButton(string button)
        {
            if (!Shows(MainView + button)) PlayerInput.Tap(MainView + "BottomRight/ButtonExpand");
            PlayerInput.Tap(MainView + button);
        }

        static void MainLayout()
        {
            if (Shows(MainView + "BottomRight/ButtonMail")) PlayerInput.Tap(MainView + "BottomRight/ButtonExpand");
        }

        /// <summary>The rows under the path (a grid), those that show.</summary>
        static List<Transform> Rows(string path)
        {
            Transform grid = GameObject.Find("/" + path).transform;
            return Enumerable.Range(0, grid.childCount).Select(grid.GetChild).Where(row => row.gameObject.activeSelf).ToList();
        }

        /// <summary>The adventure map, as the main view's adventure button opens it, once the fade is over.</summary>
        static void OpenMap()
        {
            PlayerInput.Tap(MainView + "BottomLeft/ButtonInstance");
            Client.RunUntil(() => App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AdventureMapFrame) && !App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FadingFrame));
        }

        /// <summary>The map's close button: the map fades out.</summary>
        static void CloseMap()
        {
            if (!App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AdventureMapFrame)) return;
            PlayerInput.Tap(MapView + "Close");
            Client.RunUntil(() => !App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AdventureMapFrame) && !App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FadingFrame));
        }

        /// <summary>The player's warriors (heroes and their soldiers) placed on the battle's field.</summary>
        static int HeroesOnTheField()
        {
            return App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_TEMP_WARRIOR)
                .Count(w => ((CharacterDataComp)w.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA)).isMyArmy);
        }

        static bool Shows(string path)
        {
            return GameObject.Find("/" + path) != null;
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
            try
            {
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
                        // The level ends its chapter: the chapter's reward.
                        response.instanceRewards.Add(new PBViewReward { type = 50000003, count = 5 });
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

                // The result's quit takes the battle's scene and lights away; back in the city,
                // the adventure map the fight started from shows again, with the chapter's reward.
                const string Reward = "AdventureChapterRewardUI(Clone)/";
                QuitBattle();
                Assert.Null(GameObject.Find("scene"));
                Assert.Null(GameObject.Find("redlight"));
                Assert.Equal("chapter_81000001", Label(Reward + "Title"));
                Transform item = Assert.Single(Rows(Reward + "Grid"));
                Assert.Equal(new[] { "item_50000003", "5" }, new[] { "Name", "Num" }.Select(l => item.Find(l).GetComponent<UILabel>().text));
                PlayerInput.Tap(Reward + "Close");
                Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AdventurechapterRewardFrame));
            }
            finally
            {
                QuitBattle();
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AdventurechapterRewardFrame, false);
                CloseMap();
            }
        }

        [Fact]
        public void LevelOfSeveralWavesFightsThemInTurnAndItsResultGoesOnToTheNextLevelWhoseStoryPlaysFirst()
        {
            const string Scenario = "ScenarioUI(Clone)/";
            PlaybackData first = Playback(), second = Playback(), next = Playback();
            Assert.Equal(first.rightArmyData, second.rightArmyData);
            FlyToLevel(first, second);
            try
            {
                // The first wave won, the hero walks on to the next wave's field, which the program
                // clones, and fights again under the second round's banner (the battle state's
                // BattleAutoFightNext); the report holds both waves. The reply names the next level.
                PBBaseMessage fight = Exchange(PBBaseMessage.Action.InstanceFight, () =>
                    {
                        FightOnTheField();
                        Client.RunUntil(() => Shows("RoundUI(Clone)/Round") && Label("RoundUI(Clone)/Round") == "2", 20);
                    }, reply =>
                    {
                        Summary(s => reply.instanceFight.response.summary = s, true);
                        reply.instanceFight.response.nextLevelId = Next;
                        reply.instanceFight.response.nextLevelPlaybacks.Add(next);
                    });
                PBInstanceFightMessage.PBRequest sent = fight.instanceFight.request;
                Assert.Equal(2, sent.playbacks.Count);
                Assert.All(sent.playbacks, p => Assert.Equal(first.rightArmyData, p.rightArmyData));
                Assert.Equal(PBResultType.WIN, sent.type);
                Assert.Equal(3, sent.star);
                Assert.Equal(3, Battle3DState.InstanceStar);

                // The result loads the next level's field beside this one (its scene, blank here)
                // while its button slides in; a tap flies there, where the level's story plays
                // before the fight: a soldier of the game's speaks, then the player's hero.
                BattleScene();
                Client.RunUntil(() => Shows(ResultView + "ResultRoot/FightNext"));
                Client.RunFrames(60);
                PlayerInput.Tap(ResultView + "ResultRoot/FightNext");
                var frame = (ScenarioFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ScenarioFrame);
                Client.RunUntil(() => frame.IsActive, 20);
                Assert.Equal(Next, Battle3DState.CurrInstanceLevelConfig.LevelID);
                Assert.Equal(next.randomSeed, Assert.Single(((Battle3DState)App.Game.GameStateMgr.ActiveState).GetPlayback()).randomSeed);
                Assert.Equal(61000001, frame.Config.ScenarioID);

                // The soldier's line types itself out; a tap shows it whole, and once the next
                // mark shows, a tap goes on to the hero's line. After the last line the story
                // closes and the battle frame shows the next level's field.
                Client.RunUntil(() => Shows(Scenario + "Right/Line") && Label(Scenario + "Right/Line") != string.Empty);
                Assert.Equal("guard:", Label(Scenario + "Right/Title"));
                PlayerInput.Tap(Scenario + "Screen");
                Assert.Equal("line_1", Label(Scenario + "Right/Line"));
                Client.RunUntil(() => Shows(Scenario + "Right/Next"));
                PlayerInput.Tap(Scenario + "Screen");
                Client.RunUntil(() => Shows(Scenario + "Left/Line") && Label(Scenario + "Left/Line") != string.Empty);
                Assert.Equal("hero_010001:", Label(Scenario + "Left/Title"));
                Assert.False(Shows(Scenario + "Right/Line"));
                Client.RunUntil(() => Shows(Scenario + "Left/Next"));
                Assert.Equal("line_2", Label(Scenario + "Left/Line"));
                PlayerInput.Tap(Scenario + "Screen");
                Client.RunUntil(() => !frame.IsActive && Shows(BattleView + "QuitButton"));
            }
            finally
            {
                LeaveBattle();
            }
        }

        // Battle reports

        /// <summary>
        /// A battle report of the type as the server mails it, the player against Rival: a reply
        /// names the mail and the client downloads it.
        /// </summary>
        static void ReportMailed(long id, MailType type, params PBViewMailTransferContent.Pair[] data)
        {
            ReportMailed(id, type, MailCategory.AttackReport, data);
        }

        /// <summary>The same, among the reports of the category.</summary>
        static void ReportMailed(long id, MailType type, MailCategory category, params PBViewMailTransferContent.Pair[] data)
        {
            var mail = new PBViewMailTransferContent { id = id, transferType = ((int)type << 4) | ((int)category - 1),
                attackUser = new PBViewUserSimple { id = 1001, name = "Player", level = 1, icon = 1 },
                defenceUser = new PBViewUserSimple { id = 2002, name = "Rival", level = 4, icon = 1 } };
            mail.data.AddRange(data);
            int mark = Client.ReceivedCount;
            Client.Server.Answering = (request, reply) =>
            {
                if (request.action == PBBaseMessage.Action.MailOperation && request.mailOperation.request.type == PBMailOperationMessage.Operation.DOWNLOAD)
                    reply.mailOperation.response.mail.Add(mail);
                else if (request.action == PBBaseMessage.Action.GetRandomUser)
                {
                    reply.getRandomUser.commonResponse.hasMailId = true;
                    reply.getRandomUser.commonResponse.mailIds.AddRange(new[] { id, 0 });
                }
            };
            try
            {
                // Any reply may name new mail: here the friends view's tab of the players around.
                MainButton("BottomRight/ButtonFriends");
                PlayerInput.Tap("FriendsUI(Clone)/Tabs/Around");
                Client.WaitFor(PBBaseMessage.Action.MailOperation, mark);
                PlayerInput.Tap("FriendsUI(Clone)/Close");
            }
            finally
            {
                Client.Server.Answering = null;
            }
        }

        /// <summary>The mailbox's attack reports, as the main view's mail button opens them, and the newest report's row tapped.</summary>
        static void OpenReport()
        {
            MainButton("BottomRight/ButtonMail");
            Client.RunFrames(2);
            PlayerInput.Tap("Mail2UI(Clone)/Tabs/Attack");
            Client.RunFrames(2);
            PlayerInput.Tap("Mail2UI(Clone)/Attack/Grid/item0");
        }

        static void CloseReport()
        {
            foreach (GameFrameID frame in new[] { GameFrameID.CommonDialogFrame, GameFrameID.BattleReportFrame, GameFrameID.FriendsFrame })
                App.Game.GUIFrameMgr.DeActive((int)frame, false);
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.MailUIFrame)) PlayerInput.Tap("Mail2UI(Clone)/Close");
            MainLayout();
        }

        [Fact]
        public void BattleReportFromTheMailShowsBothSidesAndIsKeptAmongTheFavourites()
        {
            Assert.NotNull(Client);
            const string Report = "BattleReportUI(Clone)/";
            ReportMailed(601, MailType.AttackReport,
                new PBViewMailTransferContent.Pair { key = (int)MailParamType.PlayBack, playback = Playback(), summary = new PBBattleSummaryMessage { leftWin = true } },
                new PBViewMailTransferContent.Pair { key = (int)MailParamType.Reward, reward = { new PBViewReward { type = 98000001, count = 120 } } });
            try
            {
                OpenReport();
                Assert.Equal(new[] { "Player", "extra_level2", "Rival", "extra_level5", "120" },
                    new[] { "Left/Name", "Left/Level", "Right/Name", "Right/Level", "Gain/Gold" }.Select(l => Label(Report + l)));

                PBBaseMessage favourite = Exchange(PBBaseMessage.Action.MailOperation, () => PlayerInput.Tap(Report + "Favorite"), reply => { });
                Assert.Equal(PBMailOperationMessage.Operation.FAVORITE, favourite.mailOperation.request.type);
                Assert.Equal(new List<long> { 601 }, favourite.mailOperation.request.ids);
                Assert.Equal("text_870", Label("ToastUI(Clone)/MessageLabel"));
                PlayerInput.Tap(Report + "Close");
                Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BattleReportFrame));
            }
            finally
            {
                CloseReport();
            }
        }

        [Fact]
        public void BattleReportRemovedAfterTheConfirmLeavesTheMail()
        {
            Assert.NotNull(Client);
            ReportMailed(603, MailType.AttackReport,
                new PBViewMailTransferContent.Pair { key = (int)MailParamType.PlayBack, playback = Playback(), summary = new PBBattleSummaryMessage { leftWin = false } });
            try
            {
                OpenReport();
                // The report's remove button asks first; the dialog's confirm removes it.
                PlayerInput.Tap("BattleReportUI(Clone)/Remove");
                Assert.Equal("text_621", Label("CommonDialogUI(Clone)/Desc"));
                PBBaseMessage remove = Exchange(PBBaseMessage.Action.MailOperation, () => PlayerInput.Tap("CommonDialogUI(Clone)/Btn1/Sure"), reply => { });
                Assert.Equal(PBMailOperationMessage.Operation.DELETE, remove.mailOperation.request.type);
                Assert.Equal(new List<long> { 603 }, remove.mailOperation.request.ids);
                Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BattleReportFrame));
            }
            finally
            {
                CloseReport();
            }
        }

        [Fact]
        public void DefenceReportRemovedAsItsFoldersLastShowsTheFoldersNoMailSign()
        {
            Assert.NotNull(Client);
            ReportMailed(604, MailType.DefenceReport, MailCategory.DefenceReport,
                new PBViewMailTransferContent.Pair { key = (int)MailParamType.PlayBack, playback = Playback(), summary = new PBBattleSummaryMessage { leftWin = true } });
            try
            {
                // The main view's buttons do nothing while the city's camera still moves.
                Client.CameraAtRest();
                MainButton("BottomRight/ButtonMail");
                Client.RunFrames(2);
                PlayerInput.Tap("Mail2UI(Clone)/Tabs/Defence");
                Client.RunFrames(2);
                Assert.False(Shows("Mail2UI(Clone)/Defence/NoMail"));
                PlayerInput.Tap("Mail2UI(Clone)/Defence/Grid/item0");
                PlayerInput.Tap("BattleReportUI(Clone)/Remove");
                // The delete's reply names the mail the server still holds: all but the report.
                long[] held = MailController.Instance.AllItems.Where(m => m.ID != 604).SelectMany(m => new[] { m.ID, m.Flag }).ToArray();
                Exchange(PBBaseMessage.Action.MailOperation, () => PlayerInput.Tap("CommonDialogUI(Clone)/Btn1/Sure"), (request, reply) =>
                {
                    if (request.mailOperation.request.type != PBMailOperationMessage.Operation.DELETE) return;
                    reply.mailOperation.commonResponse.hasMailId = true;
                    reply.mailOperation.commonResponse.mailIds.AddRange(held);
                });

                Assert.Empty(MailController.Instance.DefenseReportItems);
                Assert.True(Shows("Mail2UI(Clone)/Defence/NoMail"));
            }
            finally
            {
                CloseReport();
            }
        }

        [Fact]
        public void BattleReportReplayFliesToTheIslandAndPlaysTheReportsFights()
        {
            Assert.NotNull(Client);
            PlaybackData first = Playback(new List<long> { 1, 20000001, 1, 0 }), second = Playback(new List<long> { 1, 20000001, 1, 1 });
            // A cage's rob: two fights, against its two defenders.
            var fights = new PBViewMailTransferContent.Pair { key = (int)MailParamType.PlaybackList };
            fights.valuePair.Add(new PBViewMailTransferContent.Pair { playback = first, summary = new PBBattleSummaryMessage { leftWin = true }, userSimpleView = new PBViewUserSimple { name = "Rival", level = 4, icon = 1 } });
            fights.valuePair.Add(new PBViewMailTransferContent.Pair { playback = second, summary = new PBBattleSummaryMessage { leftWin = true }, userSimpleView = new PBViewUserSimple { name = "Second", level = 4, icon = 1 } });
            ReportMailed(602, MailType.CageWinReport, fights,
                new PBViewMailTransferContent.Pair { key = (int)MailParamType.BattleReward, reward = { new PBViewReward { type = 98000001, count = 10 } } },
                new PBViewMailTransferContent.Pair { key = (int)MailParamType.LootReward, reward = { new PBViewReward { type = 32000001, count = 1 } } });
            BattleScene();
            try
            {
                OpenReport();
                // The report's replay button.
                PlayerInput.Tap("BattleReportUI(Clone)/Playback");
                Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is Battle3DState && Battle3DState.AllResReady);

                Battle3DState battle = (Battle3DState)App.Game.GameStateMgr.ActiveState;
                Assert.Equal(EBattle3DType.eBattleReport, Battle3DState.CurrentBattleType);
                Assert.Equal(new List<int> { first.randomSeed, second.randomSeed }, battle.GetPlayback().ConvertAll(p => p.randomSeed));
                Assert.Equal(new[] { "Rival", "Second" }, BattleMainFrame.OppoUserName);
                Assert.True(BattleResultFrame.Summary.leftWin);
                Assert.Equal(new List<int> { 98000001, 10, 0, 32000001, 1, 0 }, BattleResultFrame.rewards);
                // Both fights play, one after the other, to the replay's end controls, whose quit
                // goes back to the city, where the report shows again.
                Client.RunUntil(() => Battle3DState.eState == Battle3DState.EBattle3DRunningState.eIdle, 30);
                Assert.Equal(second.randomSeed, PlaybackUtils.Encode(battle.GetBattleManager().GetPlayback()).randomSeed);
                Assert.True(Shows(BattleView + "PlayBackQuit"));
                QuitBattle();
                Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BattleReportFrame));
            }
            finally
            {
                QuitBattle();
                CloseReport();
            }
        }

        // Elite adventure

        [Fact]
        public void MapsModeButtonShowsTheChaptersEliteLevelsWhoseButtonOpensTheirInformation()
        {
            Assert.NotNull(Client);
            const int Elite = 82000101;
            OpenMap();
            try
            {
                PlayerInput.Tap(MapView + "RightBottom/MenuButtons/SwitchModeButton");
                Client.RunFrames(2);
                Assert.Equal("text_1065", Label(MapView + "RightBottom/MenuButtons/SwitchModeButton/Label"));
                Assert.False(Shows(MapView + "LevelMap/Chapter0/LevelButton-" + Level));
                Assert.False(Shows(MapView + "AdventureUI/ChestGroup"));

                // The elite level's button: its information, with its stamina cost and plays.
                PlayerInput.Tap(MapView + "LevelMap/Chapter0/LevelButton-" + Elite);
                Assert.Equal(Elite, ((AdventureLevelInfoFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.AdventureLevelInfoFrame)).Config.LevelID);
                Assert.Equal(new[] { "level_82000101", "12", "3/3" }, new[] { "Level", "Stamina", "ChallengeCount" }.Select(l => Label("AdventureLevelInfo(Clone)/Panel/" + l)));
                // Its close button slides the panel away, then closes it.
                PlayerInput.Tap("AdventureLevelInfo(Clone)/Panel/CloseButton");
                Client.RunUntil(() => !App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AdventureLevelInfoFrame));

                // Back to the normal levels.
                PlayerInput.Tap(MapView + "RightBottom/MenuButtons/SwitchModeButton");
                Client.RunFrames(2);
                Assert.Equal("text_1066", Label(MapView + "RightBottom/MenuButtons/SwitchModeButton/Label"));
                Assert.True(Shows(MapView + "LevelMap/Chapter1/LevelButton-" + Next));
            }
            finally
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AdventureLevelInfoFrame, false);
                CloseMap();
            }
        }

        internal static T Data<T>(int id) where T : class
        {
            return App.Game.DataSysMgr.GetDataSys(id) as T;
        }

        // Event adventure and the fight-hero prepare

        [Fact]
        public void RaidFightStartsOnlyOnceTheHeroPrepareIsConfirmedAndReportsItsResult()
        {
            Assert.NotNull(Client);
            const string Raids = "EventAdventureUI(Clone)/", Difficulties = "EventAdventureDifficultyUI(Clone)/";
            EventInstanceLevelConfig config = App.Game.ConfigureMgr.EventInstanceConfMgr.GetConfig(1, 1).LevelConfigList[0];
            PlaybackData enemy = Playback();
            BattleScene();
            try
            {
                int mark = Client.ReceivedCount;
                // The expedition camp tapped in the city (the ray that finds it, which the engine's
                // stand-in does not cast), then its menu's feature button: its raids.
                ((BuildingOperationMgr)App.Game.LogicSceneMgr.OperationMgr).SelectBuilding(App.Game.LogicSceneMgr.GetObjByServerId(33));
                Client.RunFrames(2);
                PlayerInput.Tap("BuildingMenuSelect(Clone)/Camera/Anchor/Panel/MenuPos/ButtonFeature");
                Assert.Equal("text_739", Label(Raids + "Title"));
                Assert.Equal("raid_1", Label(Raids + "Entries/0/Name"));
                Assert.True(Shows(Raids + "Entries/0/Open"));

                // The raid's entry: its difficulties, the plays left and the stamina a play costs.
                PlayerInput.Tap(Raids + "Entries/0");
                Assert.Equal(new[] { "raid_1", "3/3", "6" }, new[] { "Title", "ChallengeCount", "StaminaCost" }.Select(l => Label(Difficulties + l)));
                Transform level = Assert.Single(Rows(Difficulties + "Grid"));
                Assert.Equal("text_1060", level.Find("Title").GetComponent<UILabel>().text);

                // The difficulty's button opens the raid level's information; its fight button opens
                // the hero prepare frame first.
                UICamera.Tap(level.gameObject);
                Assert.Same(config, ((EventAdventureLevelInfoFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EventAdventureLevelInfoFrame)).Config);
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
                // Back in the city, the raid's difficulties show again; their close buttons close them.
                QuitBattle();
                Assert.Equal("3/3", Label(Difficulties + "ChallengeCount"));
                PlayerInput.Tap(Difficulties + "Close");
                PlayerInput.Tap(Raids + "Close");
                Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EventAdventureDifficultyFrame) || App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EventAdventureFrame));
            }
            finally
            {
                QuitBattle();
                foreach (GameFrameID frame in new[] { GameFrameID.EventAdventureLevelInfoFrame, GameFrameID.FightHeroPrepare, GameFrameID.EventAdventureDifficultyFrame, GameFrameID.EventAdventureFrame })
                    App.Game.GUIFrameMgr.DeActive((int)frame, false);
            }
        }

        // Sweep, the map's chapters and their star chests

        [Fact]
        public void SweepOfALevelWonWithThreeStarsShowsEachRoundsRewardsAndTheBonusAndOfOneWithoutIsRefused()
        {
            Assert.NotNull(Client);
            const string Result = "AdventureSweepResult(Clone)/";
            OpenMap();
            try
            {
                // The map opens at the player's last level, not yet won: its information's
                // sweep-once button is refused, with no request.
                int mark = Client.ReceivedCount;
                PlayerInput.Tap(MapView + "LevelMap/Chapter1/LevelButton-" + Next);
                PlayerInput.Tap(Info + "SweepOnceButton");
                Client.RunFrames(3);
                Assert.Equal("text_1445", Label("ToastUI(Clone)/MessageLabel"));
                Assert.Empty(Client.Requests(PBBaseMessage.Action.InstanceSweep, mark));
                PlayerInput.Tap(Info + "CloseButton");
                Client.RunUntil(() => !App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AdventureLevelInfoFrame));

                // The first chapter's level, won with three stars: it shows the player's sweep
                // items; a sweep takes one.
                PlayerInput.Tap(MapView + "PrevChapter");
                PlayerInput.Tap(MapView + "LevelMap/Chapter0/LevelButton-" + Level);
                int items = Data<DataSysItem>(DataSysID.DS_ITEM).GetItemCount(App.Game.ConfigureMgr.Cfg.globalConf.sweepItemId);
                Assert.Equal(items.ToString(), Label(Info + "SweepItems"));
                PBBaseMessage sweep = Exchange(PBBaseMessage.Action.InstanceSweep, () => PlayerInput.Tap(Info + "SweepOnceButton"), reply =>
                {
                    var round = new PBInstanceSweepMessage.PBSweepReward();
                    round.reward.AddRange(new[] { new PBViewReward { type = 98000001, count = 100 }, new PBViewReward { type = 50000003, count = 2 } });
                    reply.instanceSweep.response.result.Add(round);
                    reply.instanceSweep.response.extraReward.Add(new PBViewReward { type = 50000003, count = 3 });
                });

                PBInstanceSweepMessage.PBRequest sent = sweep.instanceSweep.request;
                Assert.Equal(new[] { Level, 0, 1 }, new[] { sent.levelId, sent.difficulty, sent.count });
                // The rounds come in one after the other: the round's gold and item, then the bonus.
                Client.RunUntil(() => !AdventureSweepResultFrame.Instance.IsAnimating);
                Transform round1 = Assert.Single(Rows(Result + "Scroll"), r => r.name.StartsWith("Round"));
                Assert.Equal("100", round1.Find("Header/Gold/Count").GetComponent<UILabel>().text);
                Assert.Equal("2", Assert.Single(Rows(Result + "Scroll/Round(Clone)/Grid")).Find("Count").GetComponent<UILabel>().text);
                Assert.Equal("3", Assert.Single(Rows(Result + "Scroll/Bonus/Grid")).Find("Count").GetComponent<UILabel>().text);
                PlayerInput.Tap(Result + "Close");
                Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AdventureSweepResultFrame));
            }
            finally
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AdventureSweepResultFrame, false);
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AdventureLevelInfoFrame, false);
                CloseMap();
            }
        }


        [Fact]
        public void MapShowsThePlayersProgressAndItsChapterButtonsGoFromChapterToChapter()
        {
            Assert.NotNull(Client);
            OpenMap();
            try
            {
                // It opens at the chapter of the player's last level, with his level and stamina,
                // and the chapter's levels; its one chest needs a star, which is not won: the board
                // shows none of its three stars earned.
                Assert.Equal("chapter_81000002", Label(MapView + "ChapterTitle"));
                PBViewUser user = App.Game.DataSysMgr.DataSysUser.ViewUser;
                Assert.Equal("extra_level" + (user.level + 1), Label(MapView + "AdventureUI/Level"));
                Assert.Equal(user.stamina + "/" + App.Game.ConfigureMgr.GetUserLevelConf(user.level).stamina, Label(MapView + "AdventureUI/Stamina"));
                Assert.Equal("1", Label(MapView + "LevelMap/Chapter1/LevelButton-" + Next + "/Label"));
                Assert.Equal("1", Label(MapView + "AdventureUI/ChestGroup/Board/Chest0/Stars"));
                Assert.Equal(new[] { "0", "/3" }, new[] { "EarnedStars", "TotalStars" }.Select(l => Label(MapView + "AdventureUI/ChestGroup/Board/" + l)));
                Assert.False(Shows(MapView + "AdventureUI/ChestGroup/Board/Chest0/Glow"));

                // The chapter before: its level and the stars its three chests need; the first is
                // earned (3 stars won, which the board shows): it glows.
                PlayerInput.Tap(MapView + "PrevChapter");
                Assert.Equal("chapter_81000001", Label(MapView + "ChapterTitle"));
                Assert.Null(GameObject.Find("/" + MapView + "LevelMap/Chapter1"));
                Assert.Equal("1", Label(MapView + "LevelMap/Chapter0/LevelButton-" + Level + "/Label"));
                Assert.Equal(new[] { "1", "2", "3" }, Enumerable.Range(0, 3).Select(i => Label(MapView + "AdventureUI/ChestGroup/Board/Chest" + i + "/Stars")));
                Assert.Equal(new[] { "3", "/3" }, new[] { "EarnedStars", "TotalStars" }.Select(l => Label(MapView + "AdventureUI/ChestGroup/Board/" + l)));
                Assert.True(Shows(MapView + "AdventureUI/ChestGroup/Board/Chest0/Glow"));

                PlayerInput.Tap(MapView + "NextChapter");
                Assert.Equal("chapter_81000002", Label(MapView + "ChapterTitle"));
                CloseMap();
                Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AdventureMapFrame));
            }
            finally
            {
                CloseMap();
            }
        }

        [Fact]
        public void EarnedChestOfTheMapOpensWithATapAndShowsItsRewards()
        {
            Assert.NotNull(Client);
            OpenMap();
            try
            {
                PlayerInput.Tap(MapView + "PrevChapter");
                // The chapter's first chest is earned (3 stars won, 1 needed) and not yet opened: it opens.
                PlayerInput.Tap(MapView + "AdventureUI/ChestGroup/Board/Chest0");
                Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AdventureAutoPopReward));
                Assert.Equal("text_1468", Label("AdventureAutoPopRewardUI(Clone)/Message"));

                PBBaseMessage open = Exchange(PBBaseMessage.Action.StarChestOpen, () => PlayerInput.Tap("AdventureAutoPopRewardUI(Clone)/Screen"),
                    reply => reply.starChestOpen.response.reward.AddRange(new[] { new PBViewReward { type = 98000001, count = 300 }, new PBViewReward { type = 50000003, count = 2 } }));

                Assert.Equal(new[] { 81000001, 0 }, new[] { open.starChestOpen.request.instanceId, open.starChestOpen.request.level });
                Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AdventureAutoPopReward));
                Assert.Equal("text_570", Label("ReceiveRewardPanel(Clone)/Title"));
                Assert.Equal(new[] { "300", "2" }, Rows("ReceiveRewardPanel(Clone)/Content/Scroll/Items/Grid").Select(r => r.Find("Count").GetComponent<UILabel>().text));
                PlayerInput.Tap("ReceiveRewardPanel(Clone)/Close");
                Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ReceiveRewardFrame));
            }
            finally
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ReceiveRewardFrame, false);
                CloseMap();
            }
        }

        [Fact]
        public void ChestListShowsEachChestsRewardsAndOpensNoneThatLacksItsStars()
        {
            Assert.NotNull(Client);
            const string List = "AdventureReward(Clone)/";
            OpenMap();
            try
            {
                // The chest board lists the chapter's one chest, with its rewards.
                PlayerInput.Tap(MapView + "AdventureUI/ChestGroup/Board");
                Assert.Equal("0", Label(List + "Stars"));
                Assert.Equal("1", Label(List + "Chests/0/Stars"));
                Assert.Equal(new[] { "500", "2" }, Rows(List + "Chests/0/Grid").Select(r => r.Find("Count").GetComponent<UILabel>().text));
                Assert.False(Shows(List + "Chests/1"));

                // None of the chapter's stars is won: the first chest stays shut.
                int mark = Client.ReceivedCount;
                PlayerInput.Tap(List + "Chests/0/Withdraw");
                Client.RunFrames(3);
                Assert.Equal("text_654", Label("ToastUI(Clone)/MessageLabel"));
                Assert.Empty(Client.Requests(PBBaseMessage.Action.StarChestOpen, mark));
                PlayerInput.Tap(List + "Close");
                Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AdventureRewardFrame));
            }
            finally
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AdventureRewardFrame, false);
                CloseMap();
            }
        }

        // Formations and their names

        [Fact]
        public void FormationPlacedOnTheFieldIsSavedUnderItsNameAndLoadedAgain()
        {
            Assert.NotNull(Client);
            const string List = "FormationUI(Clone)/", Name = "FormationSetNameUI(Clone)/";
            var formations = Data<DataSysFormantion>(DataSysID.DS_FORMATION);
            FlyToLevel(Playback());
            Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is Battle3DState && Battle3DState.AllResReady);
            Client.RunUntil(() => GameObject.Find("/" + BattleView + "ConfirmButton") != null);
            PlayerInput.Tap(BattleView + "FormationBoard/Auto");
            int placed = HeroesOnTheField();
            try
            {
                // The battle frame's save button: the saved formations and a new slot after them.
                PlayerInput.Tap(BattleView + "FormationBoard/Save");
                Transform slot = Rows(List + "Grid").Last();
                Assert.Equal(string.Empty, slot.Find("Name").GetComponent<UILabel>().text);
                Assert.True(slot.Find("Add").gameObject.activeSelf);
                int index = Rows(List + "Grid").Count;

                // The new slot asks for the formation's name.
                UICamera.Tap(slot.gameObject);
                PlayerInput.Type(Name + "InputName", "Vanguard");
                PlayerInput.Tap(Name + "Confirm");

                PBViewLayout saved = formations.LoadFormation(index);
                Assert.Equal("Vanguard", saved.name);
                // The formation holds the carried heroes placed on the field.
                Placed(saved.heroLayoutData);
                Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FormationSetNameFrame));
                Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FormationFrame));

                // The field cleared, the load button lists it by name and places it again.
                PlayerInput.Tap(BattleView + "FormationBoard/Clear");
                Assert.Equal(0, HeroesOnTheField());
                PlayerInput.Tap(BattleView + "FormationBoard/Load");
                Transform loaded = Rows(List + "Grid")[index - 1];
                Assert.Equal("Vanguard", loaded.Find("Name").GetComponent<UILabel>().text);
                UICamera.Tap(loaded.gameObject);
                Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FormationFrame));
                Assert.Equal(placed, HeroesOnTheField());
                // The battle frame counts the placed heroes' fight power once the placing is over.
                Client.RunFrames(5);
                UILabel power = GameObject.Find("/" + BattleView.TrimEnd('/')).transform.Find("UserHeadInfo/FightCap").GetComponent<UILabel>();
                Assert.Equal(((Battle3DState)App.Game.GameStateMgr.ActiveState).GetMyCurrentFightCap().ToString(), power.text);
            }
            finally
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FormationSetNameFrame, false);
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FormationFrame, false);
                LeaveBattle();
            }
        }
    }
}
