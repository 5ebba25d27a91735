/*
 * Drives the shared game client through the player's taps and checks what reaches the server, what
 * the views show and what the client data holds afterwards. Each test taps view objects by their
 * scene paths. Run sets a per-test answer hook on the server so only the reply to the expected
 * action is shaped, then waits for that request and fails on error lines logged meanwhile. Given
 * feeds a made-up earlier reply through CommonResponseHandle to set up player state. Because all
 * tests share one client, the constructor snapshots the user fields and task dictionaries that
 * tests change, and Dispose writes them back before failing on any exception the client recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.UI;
using rpc;
using view;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The jobs of tasks, the guide, rewards, activities, shops and the player's own screens, from
    /// their views: a tap on the view's button (the main view's, a building menu's, a row's)
    /// through the sender, the server stand-in and the handler to what the view shows and what the
    /// client holds, on the data GameData.json gives at the login.
    /// </summary>
    public class ShopTests : IDisposable
    {
        /// <summary>
        /// Every helper reads through these properties on each access, so they follow whatever
        /// objects GameClient.Shared and App.Game hold at that moment rather than values cached
        /// when the class loaded.
        /// </summary>
        static GameClient Client { get { return GameClient.Shared; } }
        static GUIFrameMgr Frames { get { return App.Game.GUIFrameMgr; } }
        static DataSysUser User { get { return App.Game.DataSysMgr.DataSysUser; } }
        /// <summary>
        /// The data systems come back under a base type and are cast here; the cast throws
        /// InvalidCastException if the ID maps to another kind of system.
        /// </summary>
        static DataSysTaskList Tasks { get { return (DataSysTaskList)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST); } }
        static DataSysShop Shop { get { return (DataSysShop)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP); } }

        // What a test gives the player (the program is shared): each test leaves it as it found it.
        readonly PBViewUser before;
        /// <summary>
        /// Kept apart from before because Dispose puts the alliance object back by reference;
        /// restoring its allianceSimple as well undoes a change to that field made on the same
        /// shared object.
        /// </summary>
        readonly PBViewAllianceSimple allianceSimple;
        /// <summary>
        /// Copies of the entries of both task dictionaries (the Task or DailyTask and the
        /// TaskType), so Dispose can rebuild the dictionaries after replies delete or mark tasks.
        /// </summary>
        readonly List<TaskInfo> tasks, dailyTasks;

        /// <summary>
        /// xUnit builds a new instance for each test, so this snapshot is taken before every test
        /// and Dispose runs after it.
        /// </summary>
        public ShopTests()
        {
            // Every test needs the shared client running; failing here stops a test before it
            // touches a missing client.
            Assert.NotNull(Client);
            PBViewUser user = User.ViewUser;
            // Only the fields listed here are kept; reference-typed ones such as alliance keep the
            // same object, while sign and icon are copied into a new PBViewUserSimple.
            before = new PBViewUser
            {
                mojo = user.mojo, vip = user.vip, monthCardDays = user.monthCardDays, alliance = user.alliance, allianceMember = user.allianceMember,
                userMysteryBox = user.userMysteryBox, userInfo = new PBViewUserSimple { sign = user.userInfo.sign, icon = user.userInfo.icon },
            };
            allianceSimple = user.alliance != null ? user.alliance.allianceSimple : null;
            // The activity and buy-record lists are copied element by element into before's own
            // lists, so the Clear calls on the live lists in Dispose leave the snapshot intact.
            before.activity.AddRange(user.activity);
            before.buyRecord.AddRange(user.buyRecord);
            // New TaskInfo wrappers are made so later changes to the live dictionaries do not
            // reach the snapshot; the Task objects inside them are still shared.
            tasks = Tasks.TaskDic.Values.Select(t => new TaskInfo { Task = t.Task, TaskType = t.TaskType }).ToList();
            dailyTasks = Tasks.DailyTaskDic.Values.Select(t => new TaskInfo { DailyTask = t.DailyTask, TaskType = t.TaskType }).ToList();
            // Lets the client settle first, then drops exceptions left by earlier tests so Dispose
            // reports only this test's.
            Client.AtRest();
            Client.Exceptions.Clear();
        }

        /// <summary>Puts back what the test gave the player; then, what the program threw while the test ran.</summary>
        public void Dispose()
        {
            // Values are written back onto the live user object rather than replacing it, so views
            // and data systems that hold that object see the restored values.
            PBViewUser user = User.ViewUser;
            user.mojo = before.mojo;
            user.vip = before.vip;
            user.monthCardDays = before.monthCardDays;
            user.alliance = before.alliance;
            // Only patched when the restored alliance is non-null; a player with no alliance
            // before the test has none to patch.
            if (user.alliance != null) user.alliance.allianceSimple = allianceSimple;
            user.allianceMember = before.allianceMember;
            user.userMysteryBox = before.userMysteryBox;
            user.userInfo.sign = before.userInfo.sign;
            user.userInfo.icon = before.userInfo.icon;
            user.activity.Clear();
            user.activity.AddRange(before.activity);
            user.buyRecord.Clear();
            user.buyRecord.AddRange(before.buyRecord);
            // Both dictionaries are cleared and refilled keyed by taskGid; if two snapshot entries
            // share a gid, the later one wins through the indexer.
            Tasks.TaskDic.Clear();
            foreach (TaskInfo task in tasks) Tasks.TaskDic[task.Task.taskGid] = task;
            Tasks.DailyTaskDic.Clear();
            foreach (TaskInfo task in dailyTasks) Tasks.DailyTaskDic[task.DailyTask.taskGid] = task;
            // Drops any answer hook a test left, so the next test's requests get the server's
            // default replies.
            Client.Server.Answering = null;
            // Runs after every restore above, so a test that made the client throw still leaves
            // the shared state as it found it; the message lists each exception on its own line.
            Assert.True(Client.Exceptions.Count == 0, string.Join("\n", Client.Exceptions));
        }

        /// <summary>
        /// GUIFrameMgr keys its frames by the enum's int value.
        /// </summary>
        static bool IsOpen(GameFrameID id)
        {
            return Frames.IsActive((int)id);
        }

        /// <summary>The city's main view, open as the city shows it (another job's test may have closed it).</summary>
        static MainUIFrameWapper MainUI()
        {
            // Activates the frame only when it is not active, so an open main view is not opened
            // twice; the return is the MainUIFrameWapper component on the frame's root.
            if (!IsOpen(GameFrameID.MainUIFrame)) Frames.Active((int)GameFrameID.MainUIFrame);
            return MainUIFrame.Instance.Root.GetComponent<MainUIFrameWapper>();
        }

        /// <summary>What an earlier reply of the server gave the client (CommonResponseHandle applies it).</summary>
        static void Given(Action<PBCommonResponse> fill)
        {
            // success is set before the callback fills the rest, so the made-up response is
            // handled as a successful one.
            PBCommonResponse common = new PBCommonResponse { success = true };
            fill(common);
            CommonResponseHandle.Handle(common, true);
            // One frame lets the views that react to the new data refresh before the test reads
            // them.
            Client.RunFrames(1);
        }

        static List<string> Errors(int log)
        {
            // Looks only at lines logged after the index log; the fragment "xception" matches both
            // Exception and exception, and lines starting with Prefab or PlayerInput also count as
            // errors.
            return Client.Log.Skip(log).Where(line => line.Contains("xception") || line.StartsWith("Prefab") || line.StartsWith("PlayerInput")).ToList();
        }

        /// <summary>
        /// Does what the player does, with the server answering the action as answer says, and
        /// returns the request once the client handled the reply.
        /// </summary>
        static PBBaseMessage Run(PBBaseMessage.Action action, Action press, Action<PBBaseMessage, PBBaseMessage> answer = null)
        {
            // Both marks are taken before the press, so WaitFor looks only at messages received
            // after it and Errors only at lines logged after it.
            int mark = Client.ReceivedCount;
            int log = Client.Log.Count;
            // The hook runs for every request, but only a request of the expected action gets the
            // test's changes to its reply; any other request gets the reply unchanged.
            Client.Server.Answering = (request, reply) => { if (answer != null && request.action == action) answer(request, reply); };
            try
            {
                press();
                // Waits for a request of this action past mark and returns it for the test's
                // asserts.
                PBBaseMessage sent = Client.WaitFor(action, mark);
                List<string> errors = Errors(log);
                Assert.True(errors.Count == 0, string.Join("\n", errors));
                return sent;
            }
            finally
            {
                // Cleared in finally so a failed press or assertion does not leave this test's
                // answer on the server for later requests.
                Client.Server.Answering = null;
            }
        }

        /// <summary>Does what the player does, and fails on what the program logs as an error meanwhile.</summary>
        static void Do(Action act)
        {
            // The log mark is taken before the action and two frames run after it, so errors
            // logged while the views react are caught too.
            int log = Client.Log.Count;
            act();
            Client.RunFrames(2);
            List<string> errors = Errors(log);
            Assert.True(errors.Count == 0, string.Join("\n", errors));
        }

        /// <summary>A tap on the object at the path of the views shown.</summary>
        static void Tap(string path)
        {
            Do(() => PlayerInput.Tap(path));
        }

        /// <summary>
        /// Path prefixes under the main view: Buttons is the bottom-right panel under its camera,
        /// Values the object holding the activity, sign-in, party and head buttons the tests tap.
        /// </summary>
        const string MainView = "MainUI(Clone)/", Buttons = MainView + "Camera/Panel/BottomRight/", Values = MainView + "Values/";

        /// <summary>The row at the index of the grid at the path.</summary>
        static GameObject Row(string grid, int index)
        {
            // GameObject.Find with a leading slash matches a full path from a root object and only
            // finds active objects, so a missing grid throws NullReferenceException here; GetChild
            // follows the grid's child order, so index 0 is its first row.
            return GameObject.Find("/" + grid).transform.GetChild(index).gameObject;
        }

        /// <summary>The text of the label at the path of the views shown.</summary>
        static string Text(string path)
        {
            GameObject go = GameObject.Find("/" + path);
            // Asserts first, so a missing or inactive label fails with its path named instead of a
            // NullReferenceException.
            Assert.True(go != null, "no active object at " + path);
            return go.GetComponent<UILabel>().text;
        }

        static string Text(GameObject row, string path)
        {
            // Transform.Find searches below the row by relative path and finds inactive children
            // as well.
            return row.transform.Find(path).GetComponent<UILabel>().text;
        }

        /// <summary>
        /// Unlike Text it returns false instead of failing, for checks where a view's presence is
        /// the point.
        /// </summary>
        static bool Shows(string path)
        {
            return GameObject.Find("/" + path) != null;
        }

        /// <summary>
        /// Builds a one-entry reward list; tests join two with Concat when a reply needs several.
        /// </summary>
        static List<PBViewReward> Rewards(int type, int count)
        {
            return new List<PBViewReward> { new PBViewReward { type = type, count = count } };
        }

        /// <summary>The toast's text, which a message box shows too.</summary>
        static string Toast()
        {
            // Returns null when no toast is active, so an assertion against an expected text then
            // fails showing null.
            GameObject label = GameObject.Find("/ToastUI(Clone)/MessageLabel");
            return label != null ? label.GetComponent<UILabel>().text : null;
        }

        const string Reward = "ReceiveRewardPanel(Clone)/";

        /// <summary>The counts the reward view shows (its view is another area's), which its close button then closes.</summary>
        static List<string> ShownRewards()
        {
            // Reading needs the reward frame open; rows are read in child order, so the list's
            // order is the order in which the view lays out the rewards.
            Assert.True(IsOpen(GameFrameID.ReceiveRewardFrame));
            Transform grid = GameObject.Find("/" + Reward + "Content/Scroll/Items/Grid").transform;
            List<string> shown = Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).Find("Count").GetComponent<UILabel>().text).ToList();
            // The close tap is part of reading: callers cannot inspect the reward view after this
            // returns, and the check below makes sure the frame really closed before the next
            // step.
            Tap(Reward + "Close");
            Assert.False(IsOpen(GameFrameID.ReceiveRewardFrame));
            return shown;
        }

        /// <summary>
        /// A tap on a building of the city (the operation mode's ray finds it, which the stand-in's
        /// physics does not), then on the button of the menu it opens.
        /// </summary>
        static void Menu(GlobalType type, string button)
        {
            ((BuildingOperationMgr)App.Game.LogicSceneMgr.OperationMgr).SelectBuilding(App.Game.LogicSceneMgr.GetFirstBuildingByType((int)type));
            // One frame lets the building menu appear before its button is tapped.
            Client.RunFrames(1);
            Tap("BuildingMenuSelect(Clone)/Camera/Anchor/Panel/MenuPos/" + button);
        }

        // Tasks

        const string TaskList = "TaskListUI(Clone)/Panel/";
        /// <summary>
        /// The frame the task claims open; both task tests read its reward labels and icons, then
        /// close it through its waikuang object.
        /// </summary>
        const string TaskComplete = "TaskCompleteUI(Clone)/Camera/Anchor/Panel/";

        [Fact]
        public void FinishedTaskClaimedFromItsRowShowsTheTaskCompleteWithItsRewardThenThePlayerUpgradeItBrought()
        {
            // The level is saved so the finally block can put it back, with
            // PlayerUpgradeFrame.heroNewLv, after the reply raises it.
            int level = User.ViewUser.level;
            PBViewUserTask task = Tasks.TaskDic[71000001].Task;
            // The task's configured reward list is changed in place, so the added gold entry shows
            // as the second reward; the finally block removes index 1, which holds that entry
            // while the list had one entry before, the one read as Reward1.
            List<config.PBConfReward> rewards = App.Game.ConfigureMgr.GetTaskConf(71000001).rewards;
            rewards.Add(new config.PBConfReward { type = (int)GlobalType.Gold, count = 10 });
            // The level left gives a glyph, shown with the glyph's icon among the upgrade's rewards.
            List<config.PBConfReward> levelUpRewards = App.Game.ConfigureMgr.GetUserLevelConf(level).levelUpRewards;
            // A reward is added to the upgrade rewards of the current level; the upgrade view is
            // checked for the glyph_2 sprite among them.
            levelUpRewards.Add(new config.PBConfReward { type = 35000002, count = 1 });
            Tap(Buttons + "ButtonTask");
            Assert.Equal(MultilanguageMgr.GetMutiText("task_71000001"), Text(TaskList + "Grid/item0/Name"));
            // The reply deletes the task and sets the city's level one higher, which is what opens
            // the player upgrade once the task complete frame closes.
            PBBaseMessage sent = Run(PBBaseMessage.Action.GetTaskReward, () => PlayerInput.Tap(TaskList + "Grid/item0"),
                (request, reply) =>
                {
                    reply.getTaskReward.commonResponse.delete = new PBViewDelete { tasks = { task } };
                    reply.getTaskReward.commonResponse.city = new PBViewUser { level = level + 1 };
                });
            try
            {
                // The request names the task by taskId, 1, while the client's dictionary keys it
                // by gid.
                Assert.Equal(1, sent.getTaskReward.request.taskId);
                Assert.False(Tasks.TaskDic.ContainsKey(71000001));
                Assert.Equal(MultilanguageMgr.GetMutiText("task_71000001"), Text(TaskComplete + "Desc"));
                // Reward1 shows the configured count, 30, and Reward2 the gold entry added above,
                // 10, with the icon_gold sprite.
                Assert.Equal("30", Text(TaskComplete + "Reward1"));
                Assert.Equal("10", Text(TaskComplete + "Reward2"));
                Assert.Equal("icon_gold", GameObject.Find("/" + TaskComplete + "RewardIcon2").GetComponent<UISprite>().spriteName);
                // The upgrade is held back while the task complete frame shows; it opens only
                // after the tap on waikuang.
                Assert.False(IsOpen(GameFrameID.PlayerUpgradeFrame));
                Tap(TaskComplete + "waikuang");

                Assert.False(IsOpen(GameFrameID.TaskCompleteFrame));
                Assert.True(IsOpen(GameFrameID.PlayerUpgradeFrame));
                // The upgrade's New label is expected to read the saved level plus two: for a
                // saved level of 4 the label reads "6".
                Assert.Equal((level + 2).ToString(), Text("PlayerUpgradeUI(Clone)/Scroll/Raise/Item(Clone)/New"));
                Assert.Equal("glyph_2", GameObject.Find("/PlayerUpgradeUI(Clone)/Scroll/Middle/Item(Clone)/Icon").GetComponent<UISprite>().spriteName);
                Tap("PlayerUpgradeUI(Clone)/Close");
                Assert.False(IsOpen(GameFrameID.PlayerUpgradeFrame));
                Tap(TaskList + "Close");
                Assert.False(IsOpen(GameFrameID.TaskListFrame));
            }
            finally
            {
                // Restores the level, the upgrade frame's static heroNewLv and both reward lists;
                // the deleted task itself comes back through Dispose's rebuild of TaskDic.
                User.ViewUser.level = level;
                PlayerUpgradeFrame.heroNewLv = level;
                rewards.RemoveAt(1);
                // Clear leaves the level-up list empty, whatever it held before the test.
                levelUpRewards.Clear();
            }
        }

        [Fact]
        public void FinishedDailyTaskClaimedFromItsRowIsHeldRewarded()
        {
            // The daily button opens the same TaskListUI, told apart by its title text_511.
            Tap(Buttons + "ButtonTaskday");
            Assert.Equal(MultilanguageMgr.GetMutiText("text_511"), Text("TaskListUI(Clone)/Title"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.GetDailyTaskReward, () => PlayerInput.Tap(TaskList + "Grid/item0"),
                (request, reply) =>
                {
                    // Two rewards: the first one's count is read as Reward1 and the gold one gets
                    // the icon_gold sprite in the second slot.
                    reply.getDailyTaskReward.response.rewards.AddRange(Rewards(98000002, 40).Concat(Rewards((int)GlobalType.Gold, 10)));
                    // The reply marks the daily task rewarded in the city data; Dispose rebuilds
                    // DailyTaskDic from the snapshot afterwards.
                    reply.getDailyTaskReward.commonResponse.city = new PBViewUser { dailytasks = { new PBViewUserDailyTask { taskGid = 72000001, status = (int)TaskInfo.TASK_STATUS.TS_REWARDED } } };
                });

            // The daily claim sends the gid as taskGId, unlike the ordinary claim's taskId.
            Assert.Equal(72000001, sent.getDailyTaskReward.request.taskGId);
            Assert.Equal((int)TaskInfo.TASK_STATUS.TS_REWARDED, Tasks.GetDailyTask(72000001).status);
            Assert.Equal("40", Text(TaskComplete + "Reward1"));
            Assert.Equal("icon_gold", GameObject.Find("/" + TaskComplete + "RewardIcon2").GetComponent<UISprite>().spriteName);
            Tap(TaskComplete + "waikuang");
            Tap(TaskList + "Close");
        }

        [Fact]
        public void TaskLinkToTheMysteryShopOpensItAndClosesTheList()
        {
            Tap(Buttons + "ButtonTask");
            // The second row's Link is expected to open the mystery shop, not the crusade variant
            // the same frame also serves, and to close the list.
            Tap(TaskList + "Grid/item1/Link");

            Assert.True(IsOpen(GameFrameID.MysteryShopFrame));
            Assert.False(MysteryShopFrame.Instance.IsCrusadeShop);
            Assert.False(IsOpen(GameFrameID.TaskListFrame));
            Tap("MysteryShopUI(Clone)/Close");
        }

        // The newbie guide

        [Fact]
        public void ActivityGuideTheServerStartsMovesOnAsThePlayerFollowsEachStep()
        {
            // A made-up reply starts guide 8 below; the finally block ends all guides so no arrow
            // steers the tests that follow.
            LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuideMgr guides = App.Game.NewbieGuideMgr;
            Given(common => common.city = new PBViewUser { userGuide = new PBViewUserGuide { guideGid = 8, status = PBViewUserGuide.PBGuideStatus.Guiding } });
            try
            {
                Assert.Equal(8, guides.CurNbListGid);
                // The first step's arrow is bound to the message named ActivityMsg.
                Assert.Equal("ActivityMsg", guides.ActiveNewbieGuide.mArrow.mGuiMsgName);

                // The arrow's button, then a reward of the activity frame, which opens on the new
                // level's page while a guide runs.
                Tap(Values + "ActivityBtn");
                // ActiveIndex moves one step per action: 1 after the button, 2 after the claim is
                // handled, 3 after the reward view closes.
                Assert.Equal(1, guides.ActiveIndex);
                PBBaseMessage sent = Run(PBBaseMessage.Action.getActivityReward, () => PlayerInput.Tap(Activity + "NewLevel/List/Grid/item0/Get"),
                    (request, reply) => reply.getActivityReward.response.reward.AddRange(Rewards(98000002, 20)));
                // The claim from the first row of the NewLevel page sends activity 301 with
                // valueInt 1.
                Assert.Equal(301, sent.getActivityReward.request.activityId);
                Assert.Equal(1, sent.getActivityReward.request.valueInt);
                Assert.Equal(2, guides.ActiveIndex);
                Assert.Equal(new[] { "20" }, ShownRewards());
                Assert.Equal(3, guides.ActiveIndex);
                Tap(ActivityView + "Close");

                Assert.False(IsOpen(GameFrameID.ActivityFrame));
                // Closing the frame ends the last step: no guide stays active and the current one
                // counts as done.
                Assert.Null(guides.ActiveNewbieGuide);
                Assert.True(guides.CurNewbieGuideDone);
            }
            finally
            {
                // Runs even when an assertion fails, so no guide stays active for the next test.
                guides.FinishWholeGuides();
            }
        }

        [Fact]
        public void WeakGuidePointsAtTheTaskButtonWhileTheGuidedTaskIsNewAndStopsOnceItIsFinished()
        {
            // The guided task's gid; the reply below carries it with status 0 and the finally
            // block sends it again with status 1.
            const int guided = 71003028;
            LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuideMgr guides = App.Game.NewbieGuideMgr;
            // Weak guide 4 is the one checked: its target transform and its animation time.
            LittleEmpire2.GameLogic.NewbieGuideManager.WeakNewbieGuide hint = guides.WeakNgDic[4];
            Transform button = MainUI().transform.Find("Camera/Panel/BottomRight/ButtonTask");
            // Log mark so only lines logged while the hint runs are checked for the UICamera
            // message.
            int log = Client.Log.Count;

            // A reply whose city carries the task, new: the main view refreshes its task button.
            Given(common => common.city = new PBViewUser { tasks = { new PBViewUserTask { taskId = 9005, taskGid = guided, status = 0 } } });
            try
            {
                // The new task is what makes weak guide 4 active.
                Assert.Contains(4, guides.activeWeakGuides);
                // Thirty frames give the hint time to find its target and start animating before
                // the checks.
                Client.RunFrames(30);
                Assert.Equal(button, hint.GetTransform());
                Assert.True(hint.mAnimationTime > 0);
                Assert.DoesNotContain(Client.Log.Skip(log), line => line.Contains("UICamera == null"));
            }
            finally
            {
                // The next reply has it finished.
                Given(common => common.city = new PBViewUser { tasks = { new PBViewUserTask { taskId = 9005, taskGid = guided, status = 1 } } });
            }
            // Checked after the finally block's reply, so the guide must drop once the task's
            // status is 1.
            Assert.DoesNotContain(4, guides.activeWeakGuides);
        }

        // Activity rewards and the activity frame's pages

        const string ActivityView = "ActivityUI(Clone)/", Activity = ActivityView + "Pages/";

        /// <summary>The activity frame, from the main view's button, on the page of the activity whose icon shows the title.</summary>
        static void ActivityPage(string title)
        {
            // Opens the frame, then picks the icon whose Name label equals title; Single throws if
            // no icon or more than one has that title, so titles must be unique among the icons.
            Tap(Values + "ActivityBtn");
            Transform icons = GameObject.Find("/" + Activity + "Icons/Grid").transform;
            GameObject icon = Enumerable.Range(0, icons.childCount).Select(i => icons.GetChild(i).gameObject).Single(i => Text(i, "Name") == title);
            // UICamera.Tap takes the object itself, since the icon is found by its label rather
            // than by a fixed path.
            Do(() => UICamera.Tap(icon));
        }

        [Fact]
        public void SignInRewardClaimedFromTheDaysRowShowsTheRewardAndTheVipExtra()
        {
            // The sign-in button opens ActivityRewardUI on its sign panel; the SignItem row is the
            // day to claim, showing 100.
            Tap(Values + "SignActBtn");
            const string day = "ActivityRewardUI(Clone)/SignPanel/Scroll/Grid/SignItem(Clone)";
            Assert.Equal("100", Text(day + "/Count"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.getActivityReward, () => PlayerInput.Tap(day),
                (request, reply) =>
                {
                    reply.getActivityReward.response.reward.AddRange(Rewards(98000001, 100));
                    reply.getActivityReward.response.vipExtraReward.AddRange(Rewards(98000001, 50));
                });

            // The sign-in claim sends activity 302 with valueInt 0.
            Assert.Equal(302, sent.getActivityReward.request.activityId);
            Assert.Equal(0, sent.getActivityReward.request.valueInt);
            // The reward and the VIP extra both appear in the reward view, in that order: "100"
            // then "50".
            Assert.Equal(new[] { "100", "50" }, ShownRewards());
            Tap("ActivityRewardUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.ActivityRewardFrame));
        }

        [Fact]
        public void SignInRewardOfAPlayerNotYetSignedInIsClaimedFromTheFirstDay()
        {
            // The player's activities hold no record of the sign-in yet.
            Given(common =>
            {
                // The list given copies the server's activities without activity 302, so the
                // client holds no sign-in record; the row still shows 100 and the claim still
                // sends valueInt 0.
                common.city = new PBViewUser { hasActivity = true };
                common.city.activity.AddRange(Client.Server.City.activity.Where(a => a.activityId != 302));
            });
            Tap(Values + "SignActBtn");
            const string day = "ActivityRewardUI(Clone)/SignPanel/Scroll/Grid/SignItem(Clone)";
            Assert.Equal("100", Text(day + "/Count"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.getActivityReward, () => PlayerInput.Tap(day),
                (request, reply) => reply.getActivityReward.response.reward.AddRange(Rewards(98000001, 100)));

            Assert.Equal(302, sent.getActivityReward.request.activityId);
            Assert.Equal(0, sent.getActivityReward.request.valueInt);
            Assert.Equal(new[] { "100" }, ShownRewards());
            Tap("ActivityRewardUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.ActivityRewardFrame));
        }

        [Fact]
        public void OnSaleGoodsBoughtOnTheActivityFrameAreConfirmedFirst()
        {
            // The goods row shows count 2 and 3 left; Buy first opens a common dialog, and only
            // its Sure sends the request.
            ActivityPage("On sale");
            const string goods = Activity + "Shop/Scroll/Grid/ShopItem(Clone)/";
            Assert.Equal("2", Text(goods + "Count"));
            Assert.Equal("3", Text(goods + "Left"));
            Tap(goods + "Buy");
            PBBaseMessage sent = Run(PBBaseMessage.Action.BuyOnSaleItem, () => PlayerInput.Tap("CommonDialogUI(Clone)/Btn1/Sure"));

            // activityId 306 and ruleId 4 name the row's rule; the bought goods then bring the
            // text_820 toast.
            Assert.Equal(306, sent.buyOnSaleItem.request.activityId);
            Assert.Equal(4, sent.buyOnSaleItem.request.ruleId);
            Assert.Equal(MultilanguageMgr.GetMutiText("text_820"), Toast());
            Tap(ActivityView + "Close");
            Assert.False(IsOpen(GameFrameID.ActivityFrame));
        }

        [Fact]
        public void GiftPackageBoughtOnTheActivityFrameShowsItsRewards()
        {
            ActivityPage("Gift package");
            Assert.Equal("30", Text(Activity + "Gift/CurPrice"));
            // The limit labels fill {0} of their texts: 5 as the most buys, 0 as already bought.
            Assert.Equal(MultilanguageMgr.GetMutiText("text_1949").Replace("{0}", "5"), Text(Activity + "Gift/MostBuy"));
            Assert.Equal(MultilanguageMgr.GetMutiText("text_1950").Replace("{0}", "0"), Text(Activity + "Gift/AlreadyBuy"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.buyActivityPackage, () => PlayerInput.Tap(Activity + "Gift/Buy"),
                (request, reply) => reply.buyActivityPackage.response.rewards.AddRange(Rewards(50000003, 4)));

            Assert.Equal(307, sent.buyActivityPackage.request.activityId);
            Assert.Equal(2, sent.buyActivityPackage.request.ruleId);
            Assert.Equal(new[] { "4" }, ShownRewards());
            Tap(ActivityView + "Close");
        }

        /// <summary>
        /// The phone page's rows: row 0 is the charge reward, row 1 the sign-in.
        /// </summary>
        const string PhoneGrid = Activity + "huodong5/Panel/PhoneGrid";

        [Fact]
        public void PhoneChargeRowDoneIsClaimedWithTheChannelToken()
        {
            // The token the channel hands over at sign-in.
            ChannelTokenHelper.token = "{\"utk\":\"tok-1\",\"cid\":\"ch-9\"}";
            // The token is set before the page opens and cleared in finally, so later tests see no
            // channel token.
            try
            {
                ActivityPage("Phone");
                GameObject row = Row(PhoneGrid, 0);
                Assert.Equal("Level ten", Text(row, "Title"));
                // Tapping the row's get button sends the claim; the request carries the token
                // JSON's utk and cid as taiqiToken and taiqiChannelId.
                PBBaseMessage sent = Run(PBBaseMessage.Action.chargeGetReward, () => UICamera.Tap(row.transform.Find("get").gameObject));

                // The request carries the phone charge's activity.
                Assert.Equal(304, sent.chargeGetReward.request.activityId);
                Assert.Equal(1, sent.chargeGetReward.request.subType);
                Assert.Equal("tok-1", sent.chargeGetReward.request.taiqiToken);
                Assert.Equal("ch-9", sent.chargeGetReward.request.taiqiChannelId);
                // After the claim the get button is hidden and a common dialog opens, which Sure
                // closes.
                Assert.False(row.transform.Find("get").gameObject.activeSelf);
                Assert.True(IsOpen(GameFrameID.CommonDialogFrame));
                Tap("CommonDialogUI(Clone)/Btn1/Sure");
                Tap(ActivityView + "Close");
            }
            finally
            {
                ChannelTokenHelper.Clear();
            }
        }

        [Fact]
        public void PhoneSignInRowStillRunningOpensTheSignInRewards()
        {
            ActivityPage("Phone");
            GameObject row = Row(PhoneGrid, 1);
            Assert.Equal("Sign in", Text(row, "Title"));
            // A row still running opens the activity reward frame instead of sending a claim, so
            // Do is used and no request is awaited.
            Do(() => UICamera.Tap(row.transform.Find("get").gameObject));

            Assert.True(IsOpen(GameFrameID.ActivityRewardFrame));
            Assert.True(Shows("ActivityRewardUI(Clone)/SignGroup"));
            // The reward frame must open for activity type 1023 with its SignGroup shown.
            Assert.Equal(1023, ActivityRewardFrame.Instance.ActivityType);
            Tap("ActivityRewardUI(Clone)/Close");
            Tap(ActivityView + "Close");
        }

        [Fact]
        public void ActivationCodeTypedAndConfirmedIsSentForThePhoneChargeActivity()
        {
            ActivityPage("Phone");
            Tap(Activity + "huodong5/ActiCode");
            Assert.True(IsOpen(GameFrameID.ActivationCodeFrame));

            // The code is typed into the input; Confirm then sends it and closes the frame.
            PlayerInput.Type("JiHuoMaUI(Clone)/Input", "CODE42");
            PBBaseMessage sent = Run(PBBaseMessage.Action.chargeSetInviteCode, () => PlayerInput.Tap("JiHuoMaUI(Clone)/Confirm"));

            Assert.Equal(304, sent.chargeSetInviteCode.request.activityId);
            Assert.Equal("CODE42", sent.chargeSetInviteCode.request.inviteCode);
            Assert.False(IsOpen(GameFrameID.ActivationCodeFrame));
            Tap(ActivityView + "Close");
        }

        [Fact]
        public void MonthCardMojoClaimedOnTheActivityFrameSendsItsDailyTaskAndShowsTheDaysLeft()
        {
            // A month card bought earlier: its days and its daily task, done.
            Given(common => common.city = new PBViewUser { monthCardDays = 30, dailytasks = { new PBViewUserDailyTask { taskGid = 72000039, status = 1 } } });
            // After the Given above sets 30 days and the card's daily task 72000039 at status 1,
            // the Get button sends that task's claim.
            ActivityPage("Month card");
            // The reply lowers the days to 29; the Days label then fills text_918 with 29, and no
            // task complete frame opens for this claim.
            PBBaseMessage sent = Run(PBBaseMessage.Action.GetDailyTaskReward, () => PlayerInput.Tap(Activity + "MonthCard/Month/Get"),
                (request, reply) => reply.getDailyTaskReward.commonResponse.city = new PBViewUser { monthCardDays = 29 });

            Assert.Equal(72000039, sent.getDailyTaskReward.request.taskGId);
            Assert.Equal(29, User.ViewUser.monthCardDays);
            Assert.Equal(MultilanguageMgr.GetMutiText("text_918").Replace("{0}", "29"), Text(Activity + "MonthCard/Month/Days"));
            Assert.False(IsOpen(GameFrameID.TaskCompleteFrame));
            Tap(ActivityView + "Close");
        }

        [Fact]
        public void FundIsJoinedFromItsPageFromVipThreeAndEnoughMojo()
        {
            // The fund item costs 500 mojo; the first tap, with the player as the snapshot holds
            // them, is expected to bring the text_1014 toast instead.
            ActivityPage("Fund");
            Assert.Equal("500", Text(Activity + "Fund/Scroll/Grid/FundItem(Clone)/Mojo"));
            Tap(Activity + "Fund/JoinFund");
            Assert.Equal(MultilanguageMgr.GetMutiText("text_1014"), Toast());

            // VIP level 3 and 2000 mojo are given; the second tap then sends itemBuy for gid
            // 50000046, one unit. Dispose restores both values.
            Given(common => common.city = new PBViewUser { vip = new PBViewUserVip { vipLevel = 3 }, mojo = 2000 });
            PBBaseMessage sent = Run(PBBaseMessage.Action.itemBuy, () => PlayerInput.Tap(Activity + "Fund/JoinFund"));

            Assert.Equal(50000046, sent.itemBuy.request.gid);
            Assert.Equal(1, sent.itemBuy.request.buyCount);
            Tap(ActivityView + "Close");
        }

        [Fact]
        public void BindEmailRewardIsClaimedFromItsPageOnceTheAccountHasAnEmail()
        {
            // The e-mail is saved because Dispose does not restore it; the finally block does.
            string email = User.ViewUser.userInfo.email;
            // An earlier reply bound the account's e-mail.
            Given(common => common.city = new PBViewUser { userInfo = new PBViewUserSimple { email = "player@example.com" } });
            try
            {
                ActivityPage("Bind email");
                Assert.Equal("player@example.com", Text(Activity + "EmailBinding/BindDesc"));
                Assert.Equal(MultilanguageMgr.GetMutiText("text_1016"), Text(Activity + "EmailBinding/Bind/Label"));
                // With an e-mail bound, the Bind button reads text_1016 and claims activity 308
                // with valueInt 2.
                PBBaseMessage sent = Run(PBBaseMessage.Action.getActivityReward, () => PlayerInput.Tap(Activity + "EmailBinding/Bind"),
                    (request, reply) => reply.getActivityReward.response.reward.AddRange(Rewards(98000002, 50)));

                Assert.Equal(308, sent.getActivityReward.request.activityId);
                Assert.Equal(2, sent.getActivityReward.request.valueInt);
                Assert.Equal(new[] { "50" }, ShownRewards());
                Tap(ActivityView + "Close");
            }
            finally
            {
                User.ViewUser.userInfo.email = email;
            }
        }

        [Fact]
        public void IntegralShopGoodsExchangedShowTheRewardTheScoreLeftAndTheBuysLeft()
        {
            ActivityPage("Score lottery");
            // The score shown before the exchange is 500; the reply below lowers it to 400.
            Assert.Equal("500", Text(Activity + "ScoreLottery/Total"));
            Tap(Activity + "ScoreLottery/Shop");
            const string goods = "IntegralShopUI(Clone)/List/Grid/item0/";
            Assert.Equal("5", Text(goods + "Left"));

            PBBaseMessage sent = Run(PBBaseMessage.Action.getActivityReward, () => PlayerInput.Tap(goods + "Buy"),
                (request, reply) =>
                {
                    reply.getActivityReward.response.reward.AddRange(Rewards(50000003, 1));
                    // The player's activities, the score lottery's with the score spent and the goods' buys counted.
                    PBViewUserActivity after = new PBViewUserActivity { actitityType = 1050, activityId = 305, value2 = 400, data = new PBViewUserActivity.PBUserExtendData() };
                    after.data.entry.Add(new PBViewUserActivity.PBUserExtendData.PBUserActivityEntry { key = "9", valueInt = 2 });
                    reply.getActivityReward.commonResponse.city = new PBViewUser { hasActivity = true };
                    // The city in the reply holds every server activity but type 1050, plus the
                    // updated one, so no other activity goes missing from the client.
                    reply.getActivityReward.commonResponse.city.activity.AddRange(Client.Server.City.activity.Where(a => a.actitityType != 1050));
                    reply.getActivityReward.commonResponse.city.activity.Add(after);
                });

            Assert.Equal(305, sent.getActivityReward.request.activityId);
            Assert.Equal(9, sent.getActivityReward.request.valueInt);
            Assert.Equal("3", Text(goods + "Left"));
            Assert.Equal("400", Text(Activity + "ScoreLottery/Total"));
            Assert.Equal(new[] { "1" }, ShownRewards());
            Tap("IntegralShopUI(Clone)/Close");
            Tap(ActivityView + "Close");
        }

        [Fact]
        public void ScoreLotteryRulesShowTheRankRewards()
        {
            ActivityPage("Score lottery");
            Tap(Activity + "ScoreLottery/Info");

            Assert.True(IsOpen(GameFrameID.IntegralInfoUIFrame));
            // The first rank reward item shows count 2.
            Assert.Equal("2", Text("IntegralInfoUI(Clone)/Rank/Grid/Item(Clone)/Rewards/VipRewardItem(Clone)/Count"));
            Tap("IntegralInfoUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.IntegralInfoUIFrame));
            Tap(ActivityView + "Close");
        }

        // Server party and cycle activity

        const string PartyTasks = "ServerPartyUI(Clone)/Tasks/Grid";

        [Fact]
        public void ServerPartyTaskRewardClaimedShowsTheTasksConfiguredRewards()
        {
            Tap(Values + "ServerPartyBtn");
            GameObject task = Row(PartyTasks, 0);
            Assert.Equal("3", Text(task, "Rewards/VipRewardItem(Clone)/Count"));
            // Row 0's Button claims its task: the request names gid 73000001 and the reward view
            // shows the count 3 although the reply adds no reward.
            PBBaseMessage sent = Run(PBBaseMessage.Action.getNewerTaskReward, () => UICamera.Tap(task.transform.Find("Button").gameObject));

            Assert.Equal(73000001, sent.getNewerTaskReward.request.taskGid);
            Assert.Equal(new[] { "3" }, ShownRewards());
            Tap("ServerPartyUI(Clone)/Close");
        }

        [Fact]
        public void ServerPartyTaskLinkToTheTrainingInstituteOpensItsSoldierUpgrade()
        {
            // The player's training institute, as BuildingState.InitBuildings created it from the city's data.
            LogicObj institute = App.Game.LogicSceneMgr.GetFirstBuildingByType((int)GlobalType.TrainingInstitute);
            // Row 1's link must open SoldierUpgrade with the institute found above as its selected
            // object, and close the party frame.
            Tap(Values + "ServerPartyBtn");
            Do(() => UICamera.Tap(Row(PartyTasks, 1).transform.Find("Button").gameObject));

            Assert.True(IsOpen(GameFrameID.SoldierUpgradeFrame));
            Assert.Same(institute, SoldierUpgradeFrame.Instance.SelectObj);
            Assert.False(IsOpen(GameFrameID.ServerPartyFrame));
            Tap("SoldierUpgrade(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.SoldierUpgradeFrame));
        }

        [Fact]
        public void CycleActivityOpensWithItsRewardsAndTellsTheServerItsIndicatorWasSeen()
        {
            // The server lit the activity's indicator on the main view (the login's loop reward).
            GameObject indicator = MainUI().IndicatorCycleAct;
            // The indicator must start lit from the login's data.
            Assert.True(indicator.activeSelf);

            // Tapping the cycle button sends ClickRefreshIcon with iconType 1 and turns the
            // indicator off.
            PBBaseMessage sent = Run(PBBaseMessage.Action.ClickRefreshIcon, () => PlayerInput.Tap(Values + "CircleActBtn"));

            Assert.Equal(1, sent.clickRefreshIcon.request.iconType);
            Assert.False(indicator.activeSelf);
            Assert.Equal("20", Text("CycleActivity(Clone)/Reward/Mojo1"));
            Assert.Equal("2", Text("CycleActivity(Clone)/Reward/Item3/Count"));
            Tap("CycleActivity(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.CircleActivityFrame));
        }

        // Evaluate, random events and share

        [Fact]
        public void EvaluatePopupTheServerAsksForSendsTheAnswerAndOpensTheCommentPage()
        {
            // Gives the client a comment page URL; tapping Now must send SetUserSet with index 1
            // and log an OpenURL line with that URL.
            Given(common => common.create = new PBViewCreate { popCommentUrl = "http://127.0.0.1/comment" });

            // As leaving the tavern's lottery does once the server asked for the popup (the
            // tavern is the heroes' view).
            GoToEvaluateGUIFrame.Instance.TryBreakRuneActive();
            PBBaseMessage sent = Run(PBBaseMessage.Action.SetUserSet, () => PlayerInput.Tap("GoToEvaluate(Clone)/Now"));

            Assert.Equal(1, sent.setUserSet.request.index);
            Assert.False(IsOpen(GameFrameID.GoToEvaluateGUIFrame));
            Assert.Contains("OpenURL http://127.0.0.1/comment", Client.Log);
        }

        [Fact]
        public void RandomEventChestOpenedShowsItsRewards()
        {
            // A valid mystery box with 600 left is given, so CheckHightlightEvent opens the random
            // event frame.
            Given(common => common.city = new PBViewUser { userMysteryBox = new PBViewUserMysteryBox { isValid = true, leftTime = 600 } });
            // As the battle result's view does on its way out.
            Do(() => ((DataSysRandomEvent)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RANDOM_EVENT)).CheckHightlightEvent());
            Assert.True(IsOpen(GameFrameID.RandomEventFrame));
            Assert.Equal(MultilanguageMgr.GetMutiText("text_1806"), Text("RandomEventUI(Clone)/Event1/Name"));

            // Run returns once the reply is handled, but the reward view opens only after the
            // chest's opening, so RunUntil waits for it.
            Run(PBBaseMessage.Action.randomEventGetRewards, () => PlayerInput.Tap("RandomEventUI(Clone)/Event1/Open"),
                (request, reply) => reply.randomEventGetRewards.response.rewards.AddRange(Rewards(98000001, 500)));
            // The chest opens, then shows what it held.
            Client.RunUntil(() => IsOpen(GameFrameID.ReceiveRewardFrame));

            Assert.Equal(new[] { "500" }, ShownRewards());
            Tap("RandomEventUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.RandomEventFrame));
        }

        [Fact]
        public void ShareOfferedOnEnteringTheCityWritesTheSharedPictureAndClaimsNothingWhileTheChannelAnswersNoShare()
        {
            // The share activity the server runs (not the data's: entering the city offers it at
            // level 1, which would stop the other tests' returns to the city).
            List<userconfigs.PBActivityConf> confs = User.ActivityConfs.ToList();
            // The conf list is kept first so the finally block can send it back without the share
            // entry.
            Given(common =>
            {
                common.hasActConf = true;
                common.activityConfs.AddRange(confs);
                common.activityConfs.Add(new userconfigs.PBActivityConf { type = 1031, id = 312, l10nTitleMap = { new userconfigs.PBActivityConf.PBEntry { key = "", value = "Share" } } });
            });
            try
            {
                // The share file is deleted first, so its existence after the tap proves the tap
                // wrote it.
                System.IO.File.Delete(LittleEmpire2.Base.ResMgr.ResourceMgr.RussiaShareFile);
                // Received count taken here so the check below sees only getActivityReward
                // requests sent after the share.
                int mark = Client.ReceivedCount;
                // As entering the city does for a player of level 1 whom the share is offered
                // (BuildingState.Enter); entering again would build the other tests' city anew.
                Do(() => Frames.Active((int)GameFrameID.RussiaShareFrame));
                Assert.Equal("Share", Text("ShareUI(Clone)/Title"));

                Tap("ShareUI(Clone)/Share");
                // Five frames let the share finish and the frame close; with the channel answering
                // no share, no reward claim must follow.
                Client.RunFrames(5);

                Assert.False(IsOpen(GameFrameID.RussiaShareFrame));
                Assert.True(System.IO.File.Exists(LittleEmpire2.Base.ResMgr.ResourceMgr.RussiaShareFile));
                Assert.Empty(Client.Requests(PBBaseMessage.Action.getActivityReward, mark));
            }
            finally
            {
                // Sends the kept confs again, without the share activity, for the tests that
                // follow.
                Given(common =>
                {
                    common.hasActConf = true;
                    common.activityConfs.AddRange(confs);
                });
            }
        }

        // Shops

        const string ShopView = "ShopUI(Clone)/";

        /// <summary>The row of the goods in the shop's list (the goods displayed, in order).</summary>
        static string GoodsRow(int gid)
        {
            // The index among goods whose conf has display set, in ShopItemInfos order, is taken
            // as the row's name; a gid not displayed gives -1, and the path item-1 then fails
            // Text's check.
            return ShopView + "Grid/item" + Shop.ShopItemInfos.Where(i => i.Conf.display).ToList().FindIndex(i => i.Conf.itemGid == gid) + "/";
        }

        [Fact]
        public void ShopGoodsBoughtThroughTheCountFrameCostAddPriceMoreForEachOneBoughtTodayAndTheClientHoldsTheRecord()
        {
            // One bought today already.
            Given(common => common.city = new PBViewUser { buyRecord = { new PBViewUserBuyRecord { gid = 50000011, dailyCount = 1 } } });
            // The expand button is tapped before the shop button; the finally block taps it again
            // with PlayerInput.Tap, so no log check runs there.
            Tap(Buttons + "ButtonExpand");
            try
            {
                Tap(Buttons + "ButtonShop");
                Assert.Equal(MultilanguageMgr.GetMutiText("item_50000011"), Text(GoodsRow(50000011) + "Name"));
                // With one bought today, the row's cost reads 12.
                Assert.Equal("12", Text(GoodsRow(50000011) + "Cost"));
                Tap(GoodsRow(50000011) + "Buy");
                // The Limit label is text_573's text followed by a count; Substring cuts that
                // prefix, leaving "4".
                Assert.Equal("4", Text("ShopCountUI(Clone)/Limit").Substring(MultilanguageMgr.GetMutiText("text_573").Length));
                Tap("ShopCountUI(Clone)/Count/Add");
                Assert.Equal("2", Text("ShopCountUI(Clone)/Count/Num"));
                // Two in the count frame cost 26 in all: 12 for the first and 14 for the next, 2
                // more for each one counted bought today.
                Assert.Equal("26", Text("ShopCountUI(Clone)/Cost/Total"));
                PBBaseMessage sent = Run(PBBaseMessage.Action.itemBuy, () => PlayerInput.Tap("ShopCountUI(Clone)/Confirm"),
                    (request, reply) => reply.itemBuy.commonResponse.city = new PBViewUser { buyRecord = { new PBViewUserBuyRecord { gid = 50000011, dailyCount = 3 } } });

                Assert.Equal(50000011, sent.itemBuy.request.gid);
                Assert.Equal(2, sent.itemBuy.request.buyCount);
                Assert.Equal(3, Shop.GetBuyRecord(50000011).dailyCount);
                Assert.False(IsOpen(GameFrameID.ShopCountFrame));
                Tap(ShopView + "Close");
            }
            finally
            {
                // A failure before this still folds the expand button back for the next test.
                PlayerInput.Tap(Buttons + "ButtonExpand");
            }
        }

        const string Mystery = "MysteryShopUI(Clone)/";

        [Fact]
        public void MysteryShopOpenedFromItsBuildingRefreshesForMojoAndExchangesItsGoods()
        {
            // Opening the mystery shop from the building menu sends ClickRefreshIcon, so the Menu
            // call itself is the press Run waits on.
            PBBaseMessage seen = Run(PBBaseMessage.Action.ClickRefreshIcon, () => Menu(GlobalType.MysteryLand, "ButtonFeature"));
            Assert.Equal(1, seen.clickRefreshIcon.request.iconType);
            Assert.Equal("70", Text(Mystery + "Coin/Value"));
            Assert.Equal("5", Text(Mystery + "Scroll/Grid/Item(Clone)/Cost"));

            Tap(Mystery + "Refresh");
            // Refresh first opens a dialog; its Sure sends MysteryRefresh with useMojo set.
            PBBaseMessage refresh = Run(PBBaseMessage.Action.MysteryRefresh, () => PlayerInput.Tap("CommonDialogUI(Clone)/Btn1/Sure"));
            Assert.True(refresh.mysteryRefresh.request.useMojo);

            // Exchanging the row's goods sends its gid and brings the text_669 toast, the same
            // toast the arena and alliance exchanges bring.
            PBBaseMessage exchange = Run(PBBaseMessage.Action.MysteryExchange, () => PlayerInput.Tap(Mystery + "Scroll/Grid/Item(Clone)/Exchange"));
            Assert.Equal(36000001, exchange.mysteryExchange.request.gid);
            Assert.Equal(MultilanguageMgr.GetMutiText("text_669"), Toast());
            Tap(Mystery + "Close");
            Assert.False(IsOpen(GameFrameID.MysteryShopFrame));
        }

        [Fact]
        public void GemShopOpenedFromTheGemFactoryRefreshedForMojoShowsItsGoodsAgain()
        {
            // The gem factory's second feature opens the same MysteryShopUI, titled text_1413; its
            // refresh sends CrusadeShopRefresh with rereshType 0 instead of MysteryRefresh, and
            // the frame stays open.
            Menu(GlobalType.GemFactory, "ButtonFeature2");
            Assert.Equal(MultilanguageMgr.GetMutiText("text_1413"), Text(Mystery + "Title"));
            Assert.Equal("10", Text(Mystery + "Scroll/Grid/Item(Clone)/Cost"));

            Tap(Mystery + "Refresh");
            PBBaseMessage refresh = Run(PBBaseMessage.Action.CrusadeShopRefresh, () => PlayerInput.Tap("CommonDialogUI(Clone)/Btn1/Sure"));

            Assert.Equal(0, refresh.crusadeShopRefresh.request.rereshType);
            Assert.True(IsOpen(GameFrameID.MysteryShopFrame));
            Tap(Mystery + "Close");
        }

        const string ArenaShop = "ArenaShopUI(Clone)/";

        [Fact]
        public void ArenaShopOpenedFromTheWarMillExchangesItsGoods()
        {
            // The first arena shop conf entry is the row expected in the grid, and its gid is what
            // the exchange sends.
            config.PBArenaShopConf goods = Client.Server.Conf.arenaShopConfs[0];
            Menu(GlobalType.Warmill, "ButtonFeature");
            Assert.Equal(User.ViewUser.arena.score.ToString(), Text(ArenaShop + "Score"));

            PBBaseMessage arena = Run(PBBaseMessage.Action.ArenaShopExchange, () => PlayerInput.Tap(ArenaShop + "Scroll/Grid/Item(Clone)/Exchange"));

            Assert.Equal(goods.gid, arena.arenaShopExchange.request.gid);
            Assert.Equal(MultilanguageMgr.GetMutiText("text_669"), Toast());
            Tap(ArenaShop + "Close");
            Assert.False(IsOpen(GameFrameID.ArenaShopFrame));
        }

        [Fact]
        public void AllianceShopOpenedFromTheAllianceTownExchangesItsGoods()
        {
            config.PBAllianceShopConf goods = Client.Server.Conf.allianceShopConf[0];
            // The player is a member of an alliance, with its coins.
            Given(common => common.city = new PBViewUser
            {
                alliance = new PBViewAlliance { userHasAlliance = true, allianceSimple = new PBViewAllianceSimple { key = 5, allianceName = "Lions" } },
                allianceMember = new PBViewAllianceMember { allianceCoin = 40 },
            });
            Menu(GlobalType.AllianceTown, "ButtonFeature3");
            // The alliance shop reuses ArenaShopUI: Score shows the 40 alliance coins given above
            // and Left the goods' dailyQuantity.
            Assert.Equal("40", Text(ArenaShop + "Score"));
            Assert.Equal(goods.dailyQuantity.ToString(), Text(ArenaShop + "Scroll/Grid/Item(Clone)/Count/Left"));

            PBBaseMessage alliance = Run(PBBaseMessage.Action.AllianceShopExchange, () => PlayerInput.Tap(ArenaShop + "Scroll/Grid/Item(Clone)/Exchange"));

            Assert.Equal(goods.gid, alliance.allianceShopExchange.request.gid);
            Assert.Equal(MultilanguageMgr.GetMutiText("text_669"), Toast());
            Tap(ArenaShop + "Close");
        }

        // VIP and diamonds: the billing stand-in answers unpaid unless a test says otherwise.

        const string Diamonds = "BuyDiamondUI(Clone)/";

        [Fact]
        public void VipRewardBoughtOnTheVipFrameShowsItsRewardAndTheClientHoldsTheLevel()
        {
            // VIP level 1 is given; Dispose restores vip from the snapshot.
            Given(common => common.city = new PBViewUser { vip = new PBViewUserVip { vipLevel = 1 } });

            Tap(Buttons + "buydiamond");
            Tap(Diamonds + "VipInfo");
            // Opening the VIP info closes the diamond frame.
            Assert.False(IsOpen(GameFrameID.BuyDiamondFrame));
            Assert.Equal("2", Text("VIPInfoUI(Clone)/CurVip"));
            Assert.Equal("5", Text("VIPInfoUI(Clone)/Level/Rewards/Grid/VipRewardItem(Clone)/Count"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.BuyVipReward, () => PlayerInput.Tap("VIPInfoUI(Clone)/Level/Buy"),
                (request, reply) =>
                {
                    reply.buyVipReward.response.reward.AddRange(Rewards(50000003, 5));
                    // The reply lists level 1 in buyRewardLevel, which the client is then checked
                    // to hold.
                    reply.buyVipReward.commonResponse.city = new PBViewUser { vip = new PBViewUserVip { vipLevel = 1, buyRewardLevel = { 1 } } };
                });

            Assert.Equal(1, sent.buyVipReward.request.vipLevel);
            Assert.Equal(new[] { "5" }, ShownRewards());
            Assert.Contains(1, User.ViewUser.vip.buyRewardLevel);
            Tap("VIPInfoUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.VipInfoFrame));
        }

        [Fact]
        public void DiamondPurchaseOrdersItsItemAndEndsUnpaid()
        {
            // mojo is kept to check that an unpaid order adds none.
            int mojo = User.ViewUser.mojo;
            Tap(Buttons + "buydiamond");
            // Marks taken here so the receipt check and the log check see only what follows the
            // tap.
            int mark = Client.ReceivedCount, log = Client.Log.Count;
            PBBaseMessage sent = Run(PBBaseMessage.Action.CreatePaymentOrder, () => PlayerInput.Tap(Diamonds + "Scroll/Grid/Item(Clone)"),
                (request, reply) => reply.createPaymentOrder.response.orderId = "order-1");
            // The frames let the purchase run to its unpaid end, which logs that order-1 is not
            // completed.
            Client.RunFrames(5);

            Assert.Equal(61000001, sent.createPaymentOrder.request.gid);
            Assert.Equal("order-1", ChannelDockingManager.Instance.GetPurchaseManager().CurrentOrderId);
            Assert.Empty(Client.Requests(PBBaseMessage.Action.Pay3PartyReceipt, mark));
            Assert.Contains(Client.Log.Skip(log), line => line.Contains("order-1 not completed"));
            Assert.Equal(mojo, User.ViewUser.mojo);
            Tap(Diamonds + "Close");
            Assert.False(IsOpen(GameFrameID.BuyDiamondFrame));
        }

        [Fact]
        public void DiamondPurchaseThatTheStorePaysSendsItsReceiptToTheServer()
        {
            Tap(Buttons + "buydiamond");
            int mark = Client.ReceivedCount;
            // The store is set to pay the next purchase with this receipt; the finally block
            // passes null to reset it.
            PlatformServices.Store.CompleteNextPurchase("receipt-1");
            try
            {
                PlayerInput.Tap(Diamonds + "Scroll/Grid/Item(Clone)");
                // WaitFor is called directly because the request awaited is the receipt sent after
                // the store pays, not the order request the tap sends first.
                PBBaseMessage sent = Client.WaitFor(PBBaseMessage.Action.Pay3PartyReceipt, mark);

                // The receipt goes out with source "google" and the store's receipt text.
                Assert.Equal("google", sent.pay3PartyReceipt.request.source);
                Assert.Equal("receipt-1", sent.pay3PartyReceipt.request.receipt);
                Tap(Diamonds + "Close");
            }
            finally
            {
                PlatformServices.Store.CompleteNextPurchase(null);
            }
        }

        [Fact]
        public void MonthCardOfTheDiamondShopShowsWhatItGivesDaily()
        {
            Tap(Buttons + "buydiamond");
            // Row 1's Info button opens the month card view, which shows 100 daily and 3000 in
            // all.
            Do(() => UICamera.Tap(Row(Diamonds + "Scroll/Grid", 1).transform.Find("Info").gameObject));

            Assert.True(IsOpen(GameFrameID.MonthCardFrame));
            Assert.Equal("100", Text("MonthCardInfoUI(Clone)/Group/EveryDay"));
            Assert.Equal("3000", Text("MonthCardInfoUI(Clone)/Group/Total"));
            Tap("MonthCardInfoUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.MonthCardFrame));
            Tap(Diamonds + "Close");
        }

        [Fact]
        public void FirstDiamondRewardClaimedSendsTheFirstBuyActivity()
        {
            // The player has bought diamonds.
            Given(common => common.city = new PBViewUser { vip = new PBViewUserVip { chargeCount = 6 } });

            // chargeCount 6 marks the player as having bought diamonds, so the first-buy view's
            // GetReward claims activity 303 with valueInt 0.
            Tap(Values + "FirstBuyActBtn");
            Assert.Equal("60", Text("FirstDiamondUI(Clone)/Rewards/VipRewardItem(Clone)/Count"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.getActivityReward, () => PlayerInput.Tap("FirstDiamondUI(Clone)/GetReward"),
                (request, reply) => reply.getActivityReward.response.reward.AddRange(Rewards(98000002, 60)));

            // The first-buy frame closes before the reward view is read.
            Assert.False(IsOpen(GameFrameID.FirstBuyDiamondFrame));
            Assert.Equal(303, sent.getActivityReward.request.activityId);
            Assert.Equal(0, sent.getActivityReward.request.valueInt);
            Assert.Equal(new[] { "60" }, ShownRewards());
        }

        // The player's own screens

        const string PlayerInfo = "PlayerInfoUI(Clone)/";

        [Fact]
        public void PlayerInformationShowsThePlayerAndSendsTheSignChangedOnClosing()
        {
            Tap(Values + "HeadIcon");
            Assert.Equal(User.ViewUser.userInfo.name, Text(PlayerInfo + "NickName"));
            PlayerInput.Type(PlayerInfo + "Sign", "new sign");
            // The typed sign is sent only when the info view closes, so the close tap is Run's
            // press.
            PBBaseMessage sent = Run(PBBaseMessage.Action.ChangeSign, () => PlayerInput.Tap(PlayerInfo + "Close"));

            Assert.Equal("new sign", sent.changeSign.request.sign);
            // The client holds the new sign; Dispose puts back the snapshot's sign.
            Assert.Equal("new sign", User.ViewUser.userInfo.sign);
            Assert.False(IsOpen(GameFrameID.PlayerInfoFrame));
        }

        [Fact]
        public void ChangePasswordFromPlayerInformationOpensTheChangePasswordFrame()
        {
            Tap(Values + "HeadIcon");
            Tap(PlayerInfo + "ChangePassword");

            Assert.True(IsOpen(GameFrameID.AccountChangePasswordFrame));
            Tap("AccountChangePasswordUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.AccountChangePasswordFrame));
            Tap(PlayerInfo + "Close");
        }

        [Fact]
        public void NameChangedForMojoAfterTheDialogIsSentAndTheNameDialogCloses()
        {
            string name = User.ViewUser.userInfo.name;
            Tap(Values + "HeadIcon");
            Tap(PlayerInfo + "ChangeName");
            // Changing the name asks first through a common dialog; its Sure opens the name
            // dialog.
            Tap("CommonDialogUI(Clone)/Btn1/Sure");
            Assert.True(IsOpen(GameFrameID.CreateNameFrame));

            PlayerInput.Type("CreateNameDialogUI(Clone)/InputName", "Renamed");
            PBBaseMessage sent = Run(PBBaseMessage.Action.SetNameUseMojo, () => PlayerInput.Tap("CreateNameDialogUI(Clone)/Confirm"));
            try
            {
                Assert.Equal("Renamed", sent.setNameUseMojo.request.name);
                Assert.False(IsOpen(GameFrameID.CreateNameFrame));
                Tap(PlayerInfo + "Close");
            }
            finally
            {
                // The old name is written back to both the server's city and the client's user,
                // since Dispose does not restore the name.
                Client.Server.City.userInfo.name = User.ViewUser.userInfo.name = name;
            }
        }

        [Fact]
        public void HeadChosenFromThePickerIsSentAndHeld()
        {
            Tap(Values + "HeadIcon");
            Tap(PlayerInfo + "ChangeHead");
            Assert.True(IsOpen(GameFrameID.ChangeHeadFrame));

            // Row 1 of the picker is the head with gid 2, which the client then holds as its icon;
            // Dispose restores the icon.
            PBBaseMessage sent = Run(PBBaseMessage.Action.ChangeIcon, () => UICamera.Tap(Row("ChangeHeadUI(Clone)/Grid", 1)));

            Assert.Equal(2, sent.changeIcon.request.gid);
            Assert.Equal(2, User.ViewUser.userInfo.icon);
            Assert.False(IsOpen(GameFrameID.ChangeHeadFrame));
            Tap(PlayerInfo + "Close");
        }

        [Fact]
        public void SettingsChangedAreShownAndSavedOnClosing()
        {
            // The music setting is kept so the end of the test can flip it back.
            bool music = User.Music;
            Tap(Values + "HeadIcon");
            Tap(PlayerInfo + "Setting");

            Tap("SettingUI(Clone)/Music/On");
            // The Tick sprite reads icon_ok once music is on and an empty name once it is off.
            Assert.Equal(music ? string.Empty : "icon_ok", GameObject.Find("/SettingUI(Clone)/Music/On/Tick").GetComponent<UISprite>().spriteName);
            Tap("SettingUI(Clone)/Close");

            Assert.False(IsOpen(GameFrameID.SettingFrame));
            Assert.Equal(!music, User.Music);
            // The settings file's first value, read as a bool, must hold the new music setting.
            using (System.IO.BinaryReader saved = new System.IO.BinaryReader(System.IO.File.OpenRead(LittleEmpire2.Base.ResMgr.ResourceMgr.UserSettingFile)))
                Assert.Equal(!music, saved.ReadBoolean());
            // The toggle is tapped again and the frame closed, so both the setting and the saved
            // file return to their start value.
            Tap(PlayerInfo + "Setting");
            Tap("SettingUI(Clone)/Music/On");
            Tap("SettingUI(Clone)/Close");
            Tap(PlayerInfo + "Close");
        }

        [Fact]
        public void NotificationTickedInTheSettingsIsSentAsThePushSetting()
        {
            // Tapping Note0 sends mode CHANGE with the setting's lowest bit flipped: a setting of
            // 5 is sent as 4, one of 4 as 5.
            long setting = User.ViewUser.pushSetting;
            Tap(Values + "HeadIcon");
            Tap(PlayerInfo + "Setting");

            PBBaseMessage sent = Run(PBBaseMessage.Action.PushFunction, () => PlayerInput.Tap("SettingUI(Clone)/Notifications/Note0"));

            Assert.Equal(PBPushFunction.PBMode.CHANGE, sent.pushFunction.request.mode);
            Assert.Equal(setting ^ 1, sent.pushFunction.request.setting);
            Tap("SettingUI(Clone)/Close");
            Tap(PlayerInfo + "Close");
        }

        /// <summary>
        /// The language view from the player information's settings: the language's row tapped,
        /// then OK, which asks the server for the language's pack; returns the request once the
        /// reply is handled.
        /// </summary>
        static PBBaseMessage ChooseLanguage(int row, MultilanguageMgr.LanguageID id)
        {
            // Starts from a settled client, since a language switch brings the city back with its
            // views anew.
            Client.AtRest();
            Tap(Values + "HeadIcon");
            Tap(PlayerInfo + "Setting");
            Tap("SettingUI(Clone)/Language");
            Assert.True(IsOpen(GameFrameID.LanguageSelectionFrame));
            GameObject language = Row("LanguageSelectionUI(Clone)/Grid", row);
            Assert.Equal(MultilanguageMgr.GetLanguageName(id), Text(language, "Name"));
            Do(() => UICamera.Tap(language));
            // The row's Check shows once the row is tapped, before OK is pressed.
            Assert.True(language.transform.Find("Check").gameObject.activeSelf);
            // OK asks the server for the language's pack; Run returns once that reply is handled.
            return Run(PBBaseMessage.Action.getLanguageBaseConf, () => PlayerInput.Tap("LanguageSelectionUI(Clone)/OK"));
        }

        [Fact]
        public void LanguageChosenWhosePackIsNotStoredHereIsAskedFromTheServerWrittenAndShown()
        {
            // The stored language is kept and written back in finally, where both pack files are
            // deleted too, so the test leaves no language change on disk.
            MultilanguageMgr.LanguageID setting = MultilanguageMgr.LoadLanguageIDSetting();
            MultilanguageMgr.LanguageID german = MultilanguageMgr.LanguageID.ger, english = MultilanguageMgr.LanguageID.en_US;
            try
            {
                PBBaseMessage sent = ChooseLanguage(1, german);

                // The pack is written, the texts switch and the city comes back with its views in German.
                Assert.Equal((int)german, sent.getLanguageBaseConf.request.l10key);
                Assert.True(System.IO.File.Exists(MultilanguageMgr.GetLanguageBaseFilePath(german)));
                Assert.Equal(german, MultilanguageMgr.CurrentLanguageID);
                Assert.Equal(german, MultilanguageMgr.LoadLanguageIDSetting());
                Assert.False(IsOpen(GameFrameID.LanguageSelectionFrame));
                // Waits for the city to come back after the switch before the daily list is
                // opened.
                Client.AtRest();
                Tap(Buttons + "ButtonTaskday");
                // The expected title is text_511's German text from the server's string conf;
                // Single throws if the key or its German entry is missing or repeated.
                string title = Client.Server.Conf.strExtraConf.Single(t => t.key == "text_511").msg.Single(m => m.l10nKey == (int)german).value;
                Assert.Equal(title, Text("TaskListUI(Clone)/Title"));
                Tap(TaskList + "Close");

                // Back to English the same way, for the tests that follow.
                ChooseLanguage(0, english);
                // Switching back the same way leaves the views in English for the tests that
                // follow.
                Assert.Equal(english, MultilanguageMgr.CurrentLanguageID);
            }
            finally
            {
                MultilanguageMgr.StoreLanguageIDSetting(setting);
                System.IO.File.Delete(MultilanguageMgr.GetLanguageBaseFilePath(german));
                System.IO.File.Delete(MultilanguageMgr.GetLanguageBaseFilePath(english));
                // The client is left at rest for the next test.
                Client.AtRest();
            }
        }
    }
}
