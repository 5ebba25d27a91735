using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using rpc;
using view;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The jobs of tasks, the guide, rewards, activities, shops and the player's own screens, from
    /// their views: a tap on the view's button (or, where the view that starts the job has no
    /// button, the message its button sends) through the sender, the server stand-in and the
    /// handler to what the view shows and what the client holds.
    /// </summary>
    public class ShopTests : IDisposable
    {
        static GameClient Client { get { return GameClient.Shared; } }
        static GUIFrameMgr Frames { get { return App.Game.GUIFrameMgr; } }
        static DataSysUser User { get { return App.Game.DataSysMgr.DataSysUser; } }
        static DataSysTaskList Tasks { get { return (DataSysTaskList)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST); } }
        static DataSysShop Shop { get { return (DataSysShop)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP); } }

        // What a test gives the player (the program is shared): each test leaves it as it found it.
        readonly PBViewUser before;
        readonly List<userconfigs.PBActivityConf> activityConfs;
        readonly List<userconfigs.PBMojoConf> mojoConfs;
        readonly List<KeyValuePair<long, TaskInfo>> tasks, dailyTasks;

        public ShopTests()
        {
            Assert.NotNull(Client);
            PBViewUser user = User.ViewUser;
            before = new PBViewUser
            {
                mojo = user.mojo, vip = user.vip, monthCardDays = user.monthCardDays, arena = user.arena, allianceMember = user.allianceMember,
                altar = user.altar, mysteryItem = user.mysteryItem, crusadeShop = user.crusadeShop, userMysteryBox = user.userMysteryBox,
                loopReward = user.loopReward, userServerAttr = user.userServerAttr, userInfo = new PBViewUserSimple { sign = user.userInfo.sign, icon = user.userInfo.icon },
            };
            before.activity.AddRange(user.activity);
            before.buyRecord.AddRange(user.buyRecord);
            activityConfs = User.ActivityConfs.ToList();
            mojoConfs = User.MojoConfs.ToList();
            tasks = Tasks.TaskDic.ToList();
            dailyTasks = Tasks.DailyTaskDic.ToList();
        }

        public void Dispose()
        {
            PBViewUser user = User.ViewUser;
            user.mojo = before.mojo;
            user.vip = before.vip;
            user.monthCardDays = before.monthCardDays;
            user.arena = before.arena;
            user.allianceMember = before.allianceMember;
            user.altar = before.altar;
            user.mysteryItem = before.mysteryItem;
            user.crusadeShop = before.crusadeShop;
            user.userMysteryBox = before.userMysteryBox;
            user.loopReward = before.loopReward;
            user.userServerAttr = before.userServerAttr;
            user.userInfo.sign = before.userInfo.sign;
            user.userInfo.icon = before.userInfo.icon;
            user.activity.Clear();
            user.activity.AddRange(before.activity);
            user.buyRecord.Clear();
            user.buyRecord.AddRange(before.buyRecord);
            User.ActivityConfs.Clear();
            User.ActivityConfs.AddRange(activityConfs);
            User.MojoConfs.Clear();
            User.MojoConfs.AddRange(mojoConfs);
            Tasks.TaskDic.Clear();
            foreach (KeyValuePair<long, TaskInfo> task in tasks) Tasks.TaskDic[task.Key] = task.Value;
            Tasks.DailyTaskDic.Clear();
            foreach (KeyValuePair<long, TaskInfo> task in dailyTasks) Tasks.DailyTaskDic[task.Key] = task.Value;
            Client.Server.Answering = null;
        }

        static GUIFrame Frame(GameFrameID id)
        {
            return Frames.GetFrame((int)id);
        }

        static bool IsOpen(GameFrameID id)
        {
            return Frames.IsActive((int)id);
        }

        static void Close(GameFrameID id)
        {
            Frames.DeActive((int)id, false);
        }

        /// <summary>The main UI's view, open as the city shows it (another job's test may have closed it).</summary>
        static MainUIFrameWapper MainUI()
        {
            if (!IsOpen(GameFrameID.MainUIFrame)) Frames.Active((int)GameFrameID.MainUIFrame);
            return MainUIFrame.Instance.Root.GetComponent<MainUIFrameWapper>();
        }

        // A field of one of the program's frames, most of which are internal.
        static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>Edits the client's configuration and loads it again, as the login's handler does.</summary>
        static void Configure(Action<PBConf> edit)
        {
            edit(App.Game.ConfigureMgr.Cfg);
            App.Game.ConfigureMgr.InitGameConfig(App.Game.ConfigureMgr.Cfg);
        }

        /// <summary>What an earlier reply of the server gave the client (CommonResponseHandle applies it).</summary>
        static void Given(Action<PBCommonResponse> fill)
        {
            PBCommonResponse common = new PBCommonResponse { success = true };
            fill(common);
            CommonResponseHandle.Handle(common, true);
            Client.RunFrames(1);
        }

        static List<string> Errors(int log)
        {
            return Client.Log.Skip(log).Where(line => line.Contains("xception") || line.StartsWith("Prefab") || line.StartsWith("PlayerInput")).ToList();
        }

        /// <summary>
        /// Does what the player does, with the server answering the action as answer says, and
        /// returns the request once the client handled the reply.
        /// </summary>
        static PBBaseMessage Run(PBBaseMessage.Action action, Action press, Action<PBBaseMessage, PBBaseMessage> answer = null)
        {
            int mark = Client.ReceivedCount;
            int log = Client.Log.Count;
            Client.Server.Answering = (request, reply) => { if (answer != null && request.action == action) answer(request, reply); };
            try
            {
                press();
                PBBaseMessage sent = Client.WaitFor(action, mark);
                List<string> errors = Errors(log);
                Assert.True(errors.Count == 0, string.Join("\n", errors));
                return sent;
            }
            finally
            {
                Client.Server.Answering = null;
            }
        }

        /// <summary>Does what the player does, and fails on what the program logs as an error meanwhile.</summary>
        static void Do(Action act)
        {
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

        /// <summary>The message a button of a view sends, where the view has no such button (the main UI's).</summary>
        static void Press(string name)
        {
            Do(() => Client.Send(new GUIMsg(name)));
        }

        /// <summary>The text of the label at the path of the views shown.</summary>
        static string Text(string path)
        {
            GameObject go = GameObject.Find("/" + path);
            Assert.True(go != null, "no active object at " + path);
            return go.GetComponent<UILabel>().text;
        }

        static bool Shows(string path)
        {
            return GameObject.Find("/" + path) != null;
        }

        static List<PBViewReward> Rewards(int type, int count)
        {
            return new List<PBViewReward> { new PBViewReward { type = type, count = count } };
        }

        static userconfigs.PBActivityRuleConf Rule(long id, string value1, int rewardType, int count)
        {
            return new userconfigs.PBActivityRuleConf
            {
                id = id, value1 = value1,
                packageMessage = new userconfigs.PBActivityRuleConf.PBPackageMessage { rewards = { new PBViewReward { type = rewardType, count = count } } },
            };
        }

        /// <summary>
        /// The activity of the type that the server runs for the player, with its rules, as a reply
        /// gives it: it is the one activity configured, so the activity frame opens on it.
        /// </summary>
        static PBViewUserActivity GiveActivity(int type, int id, Action<PBViewUserActivity> state = null, params userconfigs.PBActivityRuleConf[] rules)
        {
            PBViewUserActivity activity = new PBViewUserActivity { actitityType = type, activityId = id, data = new PBViewUserActivity.PBUserExtendData() };
            if (state != null) state(activity);
            userconfigs.PBActivityConf conf = new userconfigs.PBActivityConf { type = type, id = id };
            foreach (userconfigs.PBActivityRuleConf rule in rules)
            {
                rule.activityId = id;
                conf.rules.Add(rule);
            }
            Given(common =>
            {
                common.city = new PBViewUser { hasActivity = true };
                common.city.activity.AddRange(User.ViewUser.activity.Where(a => a.actitityType != type));
                common.city.activity.Add(activity);
                common.hasActConf = true;
                common.activityConfs.Add(conf);
            });
            return User.GetActivity(type);
        }

        /// <summary>The toast's text, which a message box shows too.</summary>
        static string Toast()
        {
            ToastView toast = (ToastView)typeof(UICommon).GetField("toastWrapper", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            return toast != null && toast.gameObject.activeSelf ? toast.MessageLabel.text : null;
        }

        /// <summary>The rewards the reward frame shows (its view is another area's), which is closed then.</summary>
        static List<PBViewReward> ShownRewards()
        {
            Assert.True(IsOpen(GameFrameID.ReceiveRewardFrame));
            List<PBViewReward> shown = ((LittleEmpire2.GameLogic.UI.LogicFrame.ReceiveRewardFrame)Frame(GameFrameID.ReceiveRewardFrame)).Rewards;
            Close(GameFrameID.ReceiveRewardFrame);
            return shown;
        }

        /// <summary>The tap on a building of the city, once the operation mode's ray found it.</summary>
        static void Select(GlobalType type)
        {
            ((LittleEmpire2.GameLogic.Operation.BuildingOperationMgr)App.Game.LogicSceneMgr.OperationMgr).SelectBuilding(App.Game.LogicSceneMgr.GetFirstBuildingByType((int)type));
            Client.RunFrames(1);
        }

        // Tasks

        const string TaskList = "TaskListUI(Clone)/Panel/";
        const string TaskComplete = "TaskCompleteUI(Clone)/Camera/Anchor/Panel/";

        /// <summary>A main-line task of the player's task list, with its configuration.</summary>
        static PBViewUserTask GiveTask(int gid, int status, int link = 0)
        {
            Configure(conf =>
            {
                conf.tasks.RemoveAll(c => c.gid == gid);
                conf.tasks.Add(new PBTaskConf { gid = gid, nameId = "task_" + gid, targetDescId = "task_desc", icon = "98000002,0", taskLink = link, rewards = { new PBConfReward { type = 98000002, count = 30 } } });
            });
            PBViewUserTask task = new PBViewUserTask { taskId = gid % 10000, taskGid = gid, status = status };
            Tasks.TaskDic.Clear();
            Tasks.TaskDic[gid] = new TaskInfo { Task = task, TaskType = (int)TaskInfo.TASK_TYPE.MAIN_TASK };
            return task;
        }

        [Fact]
        public void FinishedTaskClaimedFromItsRowShowsTheTaskCompleteWithItsReward()
        {
            PBViewUserTask task = GiveTask(71000901, (int)TaskInfo.TASK_STATUS.TS_FINISHED);

            Press("OpenTaskListMsg");
            Assert.Equal(MultilanguageMgr.GetMutiText("task_71000901"), Text(TaskList + "Grid/item0/Name"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.GetTaskReward, () => PlayerInput.Tap(TaskList + "Grid/item0"),
                (request, reply) => reply.getTaskReward.commonResponse.delete = new PBViewDelete { tasks = { task } });

            Assert.Equal(task.taskId, sent.getTaskReward.request.taskId);
            Assert.False(Tasks.TaskDic.ContainsKey(task.taskGid));
            Assert.Equal(MultilanguageMgr.GetMutiText("task_71000901"), Text(TaskComplete + "Desc"));
            Assert.Equal("30", Text(TaskComplete + "Reward1"));
            Tap(TaskComplete + "waikuang");
            Assert.False(IsOpen(GameFrameID.TaskCompleteFrame));
            Tap(TaskList + "Close");
            Assert.False(IsOpen(GameFrameID.TaskListFrame));
        }

        [Fact]
        public void FinishedDailyTaskClaimedFromItsRowIsHeldRewarded()
        {
            Configure(conf =>
            {
                conf.globalConf.dailyTaskOpenLevel = 0;
                conf.dailyTasks.RemoveAll(c => c.gid == 72000901);
                conf.dailyTasks.Add(new PBDailyTaskConf { gid = 72000901, nameId = "daily_72000901", targetDesc = "daily_desc", taskIcon = "98000002,0" });
            });
            PBViewUserDailyTask daily = new PBViewUserDailyTask { taskGid = 72000901, status = (int)TaskInfo.TASK_STATUS.TS_FINISHED };
            Tasks.DailyTaskDic.Clear();
            Tasks.DailyTaskDic[daily.taskGid] = new TaskInfo { DailyTask = daily, TaskType = (int)TaskInfo.TASK_TYPE.DAILY_TASK };

            Press("OpenDailyTaskListMsg");
            Assert.Equal(MultilanguageMgr.GetMutiText("text_511"), Text("TaskListUI(Clone)/Title"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.GetDailyTaskReward, () => PlayerInput.Tap(TaskList + "Grid/item0"),
                (request, reply) =>
                {
                    reply.getDailyTaskReward.response.rewards.AddRange(Rewards(98000002, 40));
                    reply.getDailyTaskReward.commonResponse.city = new PBViewUser { dailytasks = { new PBViewUserDailyTask { taskGid = daily.taskGid, status = (int)TaskInfo.TASK_STATUS.TS_REWARDED } } };
                });

            Assert.Equal(daily.taskGid, sent.getDailyTaskReward.request.taskGId);
            Assert.Equal((int)TaskInfo.TASK_STATUS.TS_REWARDED, Tasks.GetDailyTask(daily.taskGid).status);
            Assert.Equal("40", Text(TaskComplete + "Reward1"));
            Tap(TaskComplete + "waikuang");
            Tap(TaskList + "Close");
        }

        [Fact]
        public void TaskLinkToTheMysteryShopOpensItAndClosesTheList()
        {
            GiveTask(71000903, 0, (int)TaskLinkType.LINK_MYSTERYSHOP);
            MysteryShopFrame.Instance.IsCrusadeShop = true;

            Press("OpenTaskListMsg");
            Tap(TaskList + "Grid/item0/Link");

            Assert.True(IsOpen(GameFrameID.MysteryShopFrame));
            Assert.False(MysteryShopFrame.Instance.IsCrusadeShop);
            Assert.False(IsOpen(GameFrameID.TaskListFrame));
            Tap("MysteryShopUI(Clone)/Close");
        }

        [Fact]
        public void PlayerUpgradeShowsAfterTheTaskThatRaisedTheLevelAndThenTheNewFeature()
        {
            int level = User.ViewUser.level;
            Configure(conf =>
            {
                conf.guideConfs.RemoveAll(c => c.gid == 16);
                conf.guideConfs.Add(new PBGuideConf { gid = 16, icon = "icon_terrain", iconName = "guide_16_name", popText = "guide_16_text" });
                // The buildings' counts at the next level, which the level rise reads.
                foreach (PBBuildingConf building in conf.buildingConf)
                    if (!building.countConf.Any(c => c.userLevel == level + 1))
                        building.countConf.Add(new PBBuildingCountConf { userLevel = level + 1, count = 1 });
            });
            PBViewUserTask task = GiveTask(71000902, (int)TaskInfo.TASK_STATUS.TS_FINISHED);
            Press("OpenTaskListMsg");
            Run(PBBaseMessage.Action.GetTaskReward, () => PlayerInput.Tap(TaskList + "Grid/item0"),
                (request, reply) =>
                {
                    reply.getTaskReward.commonResponse.delete = new PBViewDelete { tasks = { task } };
                    reply.getTaskReward.commonResponse.city = new PBViewUser { level = level + 1 };
                });

            Tap(TaskComplete + "waikuang");
            Assert.True(IsOpen(GameFrameID.PlayerUpgradeFrame));
            Assert.Equal((level + 2).ToString(), Text("PlayerUpgradeUI(Clone)/Scroll/Raise/Item(Clone)/New"));
            // A guide the server started where it could not show yet waits for the city.
            LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuideMgr guides = App.Game.NewbieGuideMgr;
            guides.CurNbListGid = 16;
            guides.CurNbList = guides.NgDic[16];
            guides.ActiveIndex = -1;
            try
            {
                Tap("PlayerUpgradeUI(Clone)/Close");
            }
            finally
            {
                guides.FinishWholeGuides();
            }

            Assert.False(IsOpen(GameFrameID.PlayerUpgradeFrame));
            Assert.True(IsOpen(GameFrameID.NewFeatureFrame));
            Assert.Equal("icon_terrain", Frame(GameFrameID.NewFeatureFrame).Root.GetComponent<NewFeatureFrameWrapper>().Icon.spriteName);
            Close(GameFrameID.NewFeatureFrame);
            Tap(TaskList + "Close");
        }

        // The newbie guide

        [Fact]
        public void ActivityGuideTheServerStartsMovesOnAsThePlayerFollowsEachStep()
        {
            userconfigs.PBActivityRuleConf rule = Rule(1, "1", 98000002, 20);
            PBViewUserActivity newLevel = GiveActivity(1003, 301, null, rule);
            LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuideMgr guides = App.Game.NewbieGuideMgr;
            Given(common => common.city = new PBViewUser { userGuide = new PBViewUserGuide { guideGid = 8, status = PBViewUserGuide.PBGuideStatus.Guiding } });
            Assert.Equal(8, guides.CurNbListGid);
            Assert.Equal("ActivityMsg", guides.ActiveNewbieGuide.mArrow.mGuiMsgName);

            // The arrow's button, then a reward of the activity frame.
            Press("ActivityMsg");
            Assert.Equal(1, guides.ActiveIndex);
            PBBaseMessage sent = Run(PBBaseMessage.Action.getActivityReward, () => PlayerInput.Tap("ActivityUI(Clone)/Pages/NewLevel/List/Grid/item0/Get"),
                (request, reply) => reply.getActivityReward.response.reward.AddRange(Rewards(98000002, 20)));
            Assert.Equal(newLevel.activityId, sent.getActivityReward.request.activityId);
            Assert.Equal(1, sent.getActivityReward.request.valueInt);
            Assert.Equal(2, guides.ActiveIndex);
            Assert.Equal(20, ShownRewards()[0].count);
            Press("OnReceiveRewardCloseBtn");
            Assert.Equal(3, guides.ActiveIndex);
            Tap("ActivityUI(Clone)/Close");

            Assert.False(IsOpen(GameFrameID.ActivityFrame));
            Assert.Null(guides.ActiveNewbieGuide);
            Assert.True(guides.CurNewbieGuideDone);
        }

        [Fact]
        public void GuideStepsWaitingOnUpwardMessagesPassAsTheHeroesAndTheConfirmSendThem()
        {
            LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuideMgr guides = App.Game.NewbieGuideMgr;
            // The arena guide the server starts; the adventure map's and the level's views pass its
            // first steps (NextStep), up to the fight's preparation.
            Given(common => common.city = new PBViewUser { userGuide = new PBViewUserGuide { guideGid = 2, status = PBViewUserGuide.PBGuideStatus.Guiding } });
            try
            {
                for (int step = 0; step < 3; step++) guides.NextStep();
                Assert.Equal("ClickOnFightHero", guides.ActiveNewbieGuide.mArrow.mGuiMsgName);

                // What the preparation's hero items send upwards when tapped (FightHeroItem), then its
                // confirm button (an XDataQuickButton to its wrapper).
                GameObject view = MainUI().gameObject;
                for (int hero = 0; hero < 3; hero++)
                    Client.Send(new GUISendUpwardsMsg(view, "ClickOnFightHero", User.ViewUser.heroes[0], SendMessageOptions.DontRequireReceiver));
                Assert.Equal("ConfirmFight", guides.ActiveNewbieGuide.mArrow.mGuiMsgName);
                Client.Send(new GUISendUpwardsMsg(view, "ConfirmFight", null, SendMessageOptions.DontRequireReceiver));

                Assert.Equal("AutoFormation", guides.ActiveNewbieGuide.mArrow.mGuiMsgName);
            }
            finally
            {
                guides.FinishWholeGuides();
            }
        }

        [Fact]
        public void WeakGuidePointsAtTheTaskButtonWhileTheGuidedTaskIsNewAndStopsOnceItIsFinished()
        {
            const int guided = 71003028;
            LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuideMgr guides = App.Game.NewbieGuideMgr;
            LittleEmpire2.GameLogic.NewbieGuideManager.WeakNewbieGuide hint = guides.WeakNgDic[4];
            Transform button = MainUI().transform.Find("Camera/Panel/BottomRight/ButtonTask");
            int log = Client.Log.Count;

            // A reply whose city carries the task, new: the main UI refreshes its task button.
            Given(common => common.city = new PBViewUser { tasks = { new PBViewUserTask { taskId = 9005, taskGid = guided, status = 0 } } });
            Assert.Contains(4, guides.activeWeakGuides);
            Client.RunFrames(30);
            Assert.Equal(button, hint.GetTransform());
            Assert.NotNull(Field(hint, "camera"));
            Assert.True(hint.mAnimationTime > 0);
            Assert.DoesNotContain(Client.Log.Skip(log), line => line.Contains("UICamera == null"));

            Given(common => common.city = new PBViewUser { tasks = { new PBViewUserTask { taskId = 9005, taskGid = guided, status = 1 } } });
            Assert.DoesNotContain(4, guides.activeWeakGuides);
        }

        // Activity rewards and the activity frame's pages

        const string Activity = "ActivityUI(Clone)/Pages/";

        [Fact]
        public void SignInRewardClaimedFromTheDaysRowShowsTheRewardAndTheVipExtra()
        {
            PBViewUserActivity sign = GiveActivity(1023, 302, a => { a.value1 = 0; a.value2 = 2; }, Rule(1, "0", 98000001, 100), Rule(2, "1", 98000001, 200));

            Press("SignActivityMsg");
            const string day = "ActivityRewardUI(Clone)/SignPanel/Scroll/Grid/SignItem(Clone)";
            Assert.Equal("100", Text(day + "/Count"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.getActivityReward, () => PlayerInput.Tap(day),
                (request, reply) =>
                {
                    reply.getActivityReward.response.reward.AddRange(Rewards(98000001, 100));
                    reply.getActivityReward.response.vipExtraReward.AddRange(Rewards(98000001, 50));
                });

            Assert.Equal(sign.activityId, sent.getActivityReward.request.activityId);
            Assert.Equal(0, sent.getActivityReward.request.valueInt);
            Assert.Equal(new[] { 100, 50 }, ShownRewards().Select(r => r.count));
            Tap("ActivityRewardUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.ActivityRewardFrame));
        }

        [Fact]
        public void OnSaleGoodsBoughtOnTheActivityFrameAreConfirmedFirst()
        {
            userconfigs.PBActivityRuleConf rule = Rule(4, "3", 50000003, 2);
            rule.value4 = "10";
            GiveActivity(1019, 306, null, rule);

            Press("ActivityMsg");
            const string goods = Activity + "Shop/Scroll/Grid/ShopItem(Clone)/";
            Assert.Equal("2", Text(goods + "Count"));
            Assert.Equal("3", Text(goods + "Left"));
            Tap(goods + "Buy");
            PBBaseMessage sent = Run(PBBaseMessage.Action.BuyOnSaleItem, () => PlayerInput.Tap("CommonDialogUI(Clone)/Btn1/Sure"));

            Assert.Equal(306, sent.buyOnSaleItem.request.activityId);
            Assert.Equal(4, sent.buyOnSaleItem.request.ruleId);
            Assert.Equal(MultilanguageMgr.GetMutiText("text_820"), Toast());
            Tap("ActivityUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.ActivityFrame));
        }

        [Fact]
        public void GiftPackageBoughtOnTheActivityFrameShowsItsRewards()
        {
            userconfigs.PBActivityRuleConf rule = Rule(2, "5", 50000003, 4);
            rule.value2 = "60";
            rule.value3 = "30";
            rule.value4 = "1";
            rule.value5 = "1";
            GiveActivity(1118, 307, null, rule);

            Press("ActivityMsg");
            Assert.Equal("30", Text(Activity + "Gift/CurPrice"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.buyActivityPackage, () => PlayerInput.Tap(Activity + "Gift/Buy"),
                (request, reply) => reply.buyActivityPackage.response.rewards.AddRange(Rewards(50000003, 4)));

            Assert.Equal(307, sent.buyActivityPackage.request.activityId);
            Assert.Equal(2, sent.buyActivityPackage.request.ruleId);
            Assert.Equal(4, ShownRewards()[0].count);
            Tap("ActivityUI(Clone)/Close");
        }

        /// <summary>The phone activity's page, with its level row done and not yet charged.</summary>
        static void GivePhoneActivity()
        {
            userconfigs.PBActivityRuleConf rule = Rule(1, "1", 98000002, 10);
            rule.value2 = "10";
            rule.value4 = "{\"en\":\"Level ten\"}";
            rule.value5 = "{\"en\":\"Reach level ten\"}";
            // The phone charge's activity, whose id the page's requests carry.
            GiveActivity(0x402, 304);
            GiveActivity(1104, 311, a => { a.value1 = 1; a.value2 = 2; a.value3 = 2; a.value4 = 2; }, rule);
        }

        [Fact]
        public void PhoneChargeRowDoneIsClaimedWithTheChannelToken()
        {
            GivePhoneActivity();
            // The token the channel hands over at sign-in.
            ChannelTokenHelper.token = "{\"utk\":\"tok-1\",\"cid\":\"ch-9\"}";
            try
            {
                Press("ActivityMsg");
                const string row = Activity + "huodong5/Panel/PhoneGrid/PhoneItem(Clone)/";
                Assert.Equal("Level ten", Text(row + "Title"));
                PBBaseMessage sent = Run(PBBaseMessage.Action.chargeGetReward, () => PlayerInput.Tap(row + "get"));

                Assert.Equal(304, sent.chargeGetReward.request.activityId);
                Assert.Equal(1, sent.chargeGetReward.request.subType);
                Assert.Equal("tok-1", sent.chargeGetReward.request.taiqiToken);
                Assert.Equal("ch-9", sent.chargeGetReward.request.taiqiChannelId);
                Assert.False(Shows(row + "get"));
                Assert.True(IsOpen(GameFrameID.CommonDialogFrame));
                Close(GameFrameID.CommonDialogFrame);
                Tap("ActivityUI(Clone)/Close");
            }
            finally
            {
                ChannelTokenHelper.Clear();
            }
        }

        [Fact]
        public void PhoneSignInRowStillRunningOpensTheSignInRewards()
        {
            userconfigs.PBActivityRuleConf rule = Rule(3, "3", 98000002, 10);
            rule.value2 = "7";
            rule.value4 = "{\"en\":\"Sign in\"}";
            rule.value5 = "{\"en\":\"Sign in seven days\"}";
            GiveActivity(1104, 313, a => { a.value1 = 2; a.value2 = 2; a.value3 = 0; a.value4 = 2; }, rule);

            Press("ActivityMsg");
            Tap(Activity + "huodong5/Panel/PhoneGrid/PhoneItem(Clone)/get");

            Assert.True(IsOpen(GameFrameID.ActivityRewardFrame));
            Assert.True(Shows("ActivityRewardUI(Clone)/SignGroup"));
            Assert.Equal(1023, ActivityRewardFrame.Instance.ActivityType);
            Tap("ActivityRewardUI(Clone)/Close");
            Tap("ActivityUI(Clone)/Close");
        }

        [Fact]
        public void ActivationCodeTypedAndConfirmedIsSentForThePhoneChargeActivity()
        {
            GivePhoneActivity();
            Press("ActivityMsg");
            Tap(Activity + "huodong5/ActiCode");
            Assert.True(IsOpen(GameFrameID.ActivationCodeFrame));

            PlayerInput.Type("JiHuoMaUI(Clone)/Input", "CODE42");
            PBBaseMessage sent = Run(PBBaseMessage.Action.chargeSetInviteCode, () => PlayerInput.Tap("JiHuoMaUI(Clone)/Confirm"));

            Assert.Equal(304, sent.chargeSetInviteCode.request.activityId);
            Assert.Equal("CODE42", sent.chargeSetInviteCode.request.inviteCode);
            Assert.False(IsOpen(GameFrameID.ActivationCodeFrame));
            Tap("ActivityUI(Clone)/Close");
        }

        [Fact]
        public void MonthCardMojoClaimedOnTheActivityFrameSendsItsDailyTaskAndShowsTheDaysLeft()
        {
            Given(common =>
            {
                common.hasMojoConf = true;
                common.mojoConfs.Add(new userconfigs.PBMojoConf { prices = { Month } });
                common.city = new PBViewUser { monthCardDays = 30, dailytasks = { new PBViewUserDailyTask { taskGid = 72000039, status = 1 } } };
            });
            GiveActivity(1007, 309);

            Press("ActivityMsg");
            PBBaseMessage sent = Run(PBBaseMessage.Action.GetDailyTaskReward, () => PlayerInput.Tap(Activity + "MonthCard/Month/Get"),
                (request, reply) => reply.getDailyTaskReward.commonResponse.city = new PBViewUser { monthCardDays = 29 });

            Assert.Equal(72000039, sent.getDailyTaskReward.request.taskGId);
            Assert.Equal(29, User.ViewUser.monthCardDays);
            Assert.Equal(MultilanguageMgr.GetMutiText("text_918").Replace("{0}", "29"), Text(Activity + "MonthCard/Month/Days"));
            Assert.False(IsOpen(GameFrameID.TaskCompleteFrame));
            Tap("ActivityUI(Clone)/Close");
        }

        [Fact]
        public void FundIsJoinedFromItsPageFromVipThreeAndEnoughMojo()
        {
            userconfigs.PBActivityRuleConf rule = Rule(1, "1", 98000002, 500);
            rule.value2 = "5";
            GiveActivity(1010, 310, null, rule);
            Given(common => common.city = new PBViewUser { vip = new PBViewUserVip { vipLevel = 0 }, mojo = 2000 });
            Press("ActivityMsg");
            Assert.Equal("500", Text(Activity + "Fund/Scroll/Grid/FundItem(Clone)/Mojo"));
            Tap(Activity + "Fund/JoinFund");
            Assert.Equal(MultilanguageMgr.GetMutiText("text_1014"), Toast());

            Given(common => common.city = new PBViewUser { vip = new PBViewUserVip { vipLevel = 3 } });
            PBBaseMessage sent = Run(PBBaseMessage.Action.itemBuy, () => PlayerInput.Tap(Activity + "Fund/JoinFund"));

            Assert.Equal(50000046, sent.itemBuy.request.gid);
            Assert.Equal(1, sent.itemBuy.request.buyCount);
            Tap("ActivityUI(Clone)/Close");
        }

        /// <summary>The score lottery's activity: a rule of draw costs, an exchange rule and a rank rule.</summary>
        static PBViewUserActivity GiveScoreLottery()
        {
            userconfigs.PBActivityRuleConf costs = new userconfigs.PBActivityRuleConf { id = 1, value1 = "1", value3 = "5", value4 = "90", value5 = "10" };
            userconfigs.PBActivityRuleConf goods = new userconfigs.PBActivityRuleConf { id = 9, value1 = "2", value2 = "100", value3 = "50000003,1,1", value4 = "5" };
            userconfigs.PBActivityRuleConf rank = new userconfigs.PBActivityRuleConf { id = 10, value1 = "3", value2 = "1", value3 = "3", value4 = "50000003,1,2" };
            return GiveActivity(1050, 305, a => a.value2 = 500, costs, goods, rank);
        }

        [Fact]
        public void IntegralShopGoodsExchangedShowTheRewardTheScoreLeftAndTheBuysLeft()
        {
            PBViewUserActivity score = GiveScoreLottery();
            Press("ActivityMsg");
            Assert.Equal("500", Text(Activity + "ScoreLottery/Total"));
            Tap(Activity + "ScoreLottery/Shop");
            const string goods = "IntegralShopUI(Clone)/List/Grid/item0/";
            Assert.Equal("5", Text(goods + "Left"));

            PBBaseMessage sent = Run(PBBaseMessage.Action.getActivityReward, () => PlayerInput.Tap(goods + "Buy"),
                (request, reply) =>
                {
                    reply.getActivityReward.response.reward.AddRange(Rewards(50000003, 1));
                    PBViewUserActivity after = new PBViewUserActivity { actitityType = 1050, activityId = score.activityId, value2 = 400, data = new PBViewUserActivity.PBUserExtendData() };
                    after.data.entry.Add(new PBViewUserActivity.PBUserExtendData.PBUserActivityEntry { key = "9", valueInt = 2 });
                    reply.getActivityReward.commonResponse.city = new PBViewUser { hasActivity = true, activity = { after } };
                });

            Assert.Equal(score.activityId, sent.getActivityReward.request.activityId);
            Assert.Equal(9, sent.getActivityReward.request.valueInt);
            Assert.Equal(400, IntegralShopUIFrame.Instance.CurrentUserLeftScore);
            Assert.Equal("3", Text(goods + "Left"));
            Assert.Equal("400", Text(Activity + "ScoreLottery/Total"));
            Assert.Equal(1, ShownRewards()[0].count);
            Tap("IntegralShopUI(Clone)/Close");
            Tap("ActivityUI(Clone)/Close");
        }

        [Fact]
        public void ScoreLotteryRulesShowTheRankRewards()
        {
            GiveScoreLottery();
            Press("ActivityMsg");
            Tap(Activity + "ScoreLottery/Info");

            Assert.True(IsOpen(GameFrameID.IntegralInfoUIFrame));
            Assert.Equal("2", Text("IntegralInfoUI(Clone)/Rank/Grid/Item(Clone)/Rewards/VipRewardItem(Clone)/Count"));
            Tap("IntegralInfoUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.IntegralInfoUIFrame));
            Tap("ActivityUI(Clone)/Close");
        }

        // Server party and cycle activity

        /// <summary>The server party's first day, with one task of the tab the view opens on.</summary>
        static void GiveServerParty(PBNewerTaskConf task, PBViewUserNewerTask state = null)
        {
            Configure(conf =>
            {
                conf.newerTaskConf.RemoveAll(c => c.gid == task.gid);
                conf.newerTaskConf.Add(task);
            });
            Given(common =>
            {
                common.city = new PBViewUser
                {
                    userServerAttr = new PBViewUserOpenServerAttr { openDay = 0, newerTaskActiveLeftTime = 3600, newerTaskGotRewardLeftTime = 7200 },
                    hasNewerTask = true,
                    newerTaskPattern = { new PBNewerTaskPatternConf { day = 1, tab = 1, nameId = "party_tab", gidList = { task.gid } } },
                };
                if (state != null) common.city.newerTasks.Add(state);
            });
        }

        [Fact]
        public void ServerPartyTaskRewardClaimedShowsTheTasksConfiguredRewards()
        {
            GiveServerParty(new PBNewerTaskConf { gid = 73000901, target = "party_task", conditionList = new PBTaskConditionConf { targetCount = 1 }, rewards = { new PBConfReward { type = 50000003, count = 3 } } },
                new PBViewUserNewerTask { gid = 73000901, count = 1, status = (int)TaskStatus.StateFinish });

            Press("ServerPartyMsg");
            const string task = "ServerPartyUI(Clone)/Tasks/Grid/TaskItem(Clone)/";
            Assert.Equal("3", Text(task + "Rewards/VipRewardItem(Clone)/Count"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.getNewerTaskReward, () => PlayerInput.Tap(task + "Button"));

            Assert.Equal(73000901, sent.getNewerTaskReward.request.taskGid);
            List<PBViewReward> shown = ShownRewards();
            Assert.Equal(50000003, shown[0].type);
            Assert.Equal(3, shown[0].count);
            Tap("ServerPartyUI(Clone)/Close");
        }

        [Fact]
        public void ServerPartyTaskLinkToTheTrainingInstituteOpensItsSoldierUpgrade()
        {
            // The player's training institute, as BuildingState.InitBuildings created it from the city's data.
            LogicObj institute = App.Game.LogicSceneMgr.GetFirstBuildingByType((int)GlobalType.TrainingInstitute);
            GiveServerParty(new PBNewerTaskConf { gid = 73000902, target = "party_link", taskLink = 7, conditionList = new PBTaskConditionConf { targetCount = 1 } });

            Press("ServerPartyMsg");
            Tap("ServerPartyUI(Clone)/Tasks/Grid/TaskItem(Clone)/Button");

            Assert.True(IsOpen(GameFrameID.SoldierUpgradeFrame));
            Assert.Same(institute, SoldierUpgradeFrame.Instance.SelectObj);
            Assert.False(IsOpen(GameFrameID.ServerPartyFrame));
            Press("SoldierUpgradeCloseMsg");
        }

        [Fact]
        public void CycleActivityStaysClosedWhileTheGameHasItOff()
        {
            Configure(conf => conf.globalConf.loopActivity = false);

            Press("CircleActivityMsg");

            Assert.False(IsOpen(GameFrameID.CircleActivityFrame));
            Assert.Equal(MultilanguageMgr.GetMutiText("text_1523"), Toast());
        }

        [Fact]
        public void CycleActivityOpensWithItsRewardsAndTellsTheServerItsIndicatorWasSeen()
        {
            Configure(conf =>
            {
                conf.globalConf.loopActivity = true;
                conf.loopRewards.Clear();
                conf.loopRewards.Add(new PBLoopRewardConf { nameId = "loop_name", descriptionText = "loop_desc" });
            });
            try
            {
                // The server lights the activity's indicator on the main UI.
                GameObject indicator = MainUI().IndicatorCycleAct;
                PBViewUserLoopReward loop = new PBViewUserLoopReward { isHighLight = true, dailyMojo = 7, mojo = { 10, 20, 30 } };
                for (int i = 0; i < 3; i++) loop.rewardArr.Add(new PBViewUserLoopReward.RewardArray { reward = { new PBViewReward { type = 50000003, count = i + 1 } } });
                Given(common => common.city = new PBViewUser { loopReward = loop });
                Assert.True(indicator.activeSelf);

                PBBaseMessage sent = Run(PBBaseMessage.Action.ClickRefreshIcon, () => Client.Send(new GUIMsg("CircleActivityMsg")));

                Assert.Equal(1, sent.clickRefreshIcon.request.iconType);
                Assert.False(indicator.activeSelf);
                Assert.Equal("20", Text("CycleActivity(Clone)/Reward/Mojo1"));
                Assert.Equal("2", Text("CycleActivity(Clone)/Reward/Item3/Count"));
                Tap("CycleActivity(Clone)/Close");
                Assert.False(IsOpen(GameFrameID.CircleActivityFrame));
            }
            finally
            {
                Configure(conf => conf.globalConf.loopActivity = false);
            }
        }

        // Evaluate, random events and share

        [Fact]
        public void EvaluatePopupTheServerAsksForSendsTheAnswerAndOpensTheCommentPage()
        {
            Given(common => common.create = new PBViewCreate { popCommentUrl = "http://127.0.0.1/comment" });

            // As leaving the rune frame does once the server asked for the popup.
            GoToEvaluateGUIFrame.Instance.TryBreakRuneActive();
            PBBaseMessage sent = Run(PBBaseMessage.Action.SetUserSet, () => PlayerInput.Tap("GoToEvaluate(Clone)/Now"));

            Assert.Equal(1, sent.setUserSet.request.index);
            Assert.False(IsOpen(GameFrameID.GoToEvaluateGUIFrame));
            Assert.Contains("OpenURL http://127.0.0.1/comment", Client.Log);
        }

        [Fact]
        public void RandomEventChestOpenedShowsItsRewards()
        {
            Given(common => common.city = new PBViewUser { userMysteryBox = new PBViewUserMysteryBox { isValid = true, leftTime = 600 } });
            // As the battle result's view does on its way out.
            Do(() => ((DataSysRandomEvent)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RANDOM_EVENT)).CheckHightlightEvent());
            Assert.True(IsOpen(GameFrameID.RandomEventFrame));
            Assert.Equal(MultilanguageMgr.GetMutiText("text_1806"), Text("RandomEventUI(Clone)/Event1/Name"));

            Run(PBBaseMessage.Action.randomEventGetRewards, () => PlayerInput.Tap("RandomEventUI(Clone)/Event1/Open"),
                (request, reply) => reply.randomEventGetRewards.response.rewards.AddRange(Rewards(98000001, 500)));
            // The chest opens, then shows what it held.
            Client.RunUntil(() => IsOpen(GameFrameID.ReceiveRewardFrame));

            Assert.Equal(500, ShownRewards().Single().count);
            Tap("RandomEventUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.RandomEventFrame));
        }

        [Fact]
        public void ShareOfferedOnEnteringTheCityWritesTheSharedPictureAndClaimsNothingWhileTheChannelAnswersNoShare()
        {
            GiveActivity(1031, 312);
            System.IO.File.Delete(LittleEmpire2.Base.ResMgr.ResourceMgr.RussiaShareFile);
            int mark = Client.ReceivedCount;
            // As entering the city does for a player of level 1 whom the share is offered
            // (BuildingState.Enter); entering again would build the other tests' city anew.
            Do(() => Frames.Active((int)GameFrameID.RussiaShareFrame));

            Tap("ShareUI(Clone)/Share");
            Client.RunFrames(5);

            Assert.False(IsOpen(GameFrameID.RussiaShareFrame));
            Assert.True(System.IO.File.Exists(LittleEmpire2.Base.ResMgr.ResourceMgr.RussiaShareFile));
            Assert.Empty(Client.Requests(PBBaseMessage.Action.getActivityReward, mark));
        }

        // Shops

        const string ShopView = "ShopUI(Clone)/";

        /// <summary>Goods of the shop, displayed, with their item's configuration.</summary>
        static void GiveGoods(PBStoreConf goods)
        {
            Configure(conf =>
            {
                conf.storeItems.RemoveAll(s => s.itemGid == goods.itemGid);
                conf.storeItems.Add(goods);
                conf.items.RemoveAll(i => i.gid == goods.itemGid);
                conf.items.Add(new PBItemConf { gid = goods.itemGid, nameId = "item_" + goods.itemGid, icon = "box", quality = 1 });
            });
            Shop.InitDataSysShopInfo();
        }

        /// <summary>The row of the goods in the shop's list (the goods displayed, in order).</summary>
        static string GoodsRow(int gid)
        {
            return ShopView + "Grid/item" + Shop.ShopItemInfos.Where(i => i.Conf.display).ToList().FindIndex(i => i.Conf.itemGid == gid) + "/";
        }

        [Fact]
        public void ShopGoodsBoughtThroughTheCountFrameSendTheCountAndTheClientHoldsTheRecord()
        {
            GiveGoods(new PBStoreConf { itemGid = 50000011, display = true, dailyQuantity = 5, addPrice = 2, buyCosts = { new PBConfReward { type = 98000002, count = 10 } } });
            User.ViewUser.buyRecord.RemoveAll(r => r.gid == 50000011);

            Press("OpenShopMsg");
            Assert.Equal(MultilanguageMgr.GetMutiText("item_50000011"), Text(GoodsRow(50000011) + "Name"));
            Tap(GoodsRow(50000011) + "Buy");
            Assert.Equal("5", Text("ShopCountUI(Clone)/Limit").Substring(MultilanguageMgr.GetMutiText("text_573").Length));
            Tap("ShopCountUI(Clone)/Count/Add");
            Assert.Equal("2", Text("ShopCountUI(Clone)/Count/Num"));
            Assert.Equal("22", Text("ShopCountUI(Clone)/Cost/Total"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.itemBuy, () => PlayerInput.Tap("ShopCountUI(Clone)/Confirm"),
                (request, reply) => reply.itemBuy.commonResponse.city = new PBViewUser { buyRecord = { new PBViewUserBuyRecord { gid = 50000011, dailyCount = 2 } } });

            Assert.Equal(50000011, sent.itemBuy.request.gid);
            Assert.Equal(2, sent.itemBuy.request.buyCount);
            Assert.Equal(2, Shop.GetBuyRecord(50000011).dailyCount);
            Assert.False(IsOpen(GameFrameID.ShopCountFrame));
            Tap(ShopView + "Close");
        }

        [Fact]
        public void ShopPriceRisesByAddPriceForEachOneBoughtToday()
        {
            GiveGoods(new PBStoreConf { itemGid = 50000012, display = true, addPrice = 5, buyCosts = { new PBConfReward { type = 98000001, count = 0 }, new PBConfReward { type = 98000002, count = 20 } } });
            User.ViewUser.buyRecord.RemoveAll(r => r.gid == 50000012);
            User.ViewUser.buyRecord.Add(new PBViewUserBuyRecord { gid = 50000012, dailyCount = 3 });

            Press("OpenShopMsg");

            // The cost is the first non-zero count; three bought today put 15 on it.
            Assert.Equal("35", Text(GoodsRow(50000012) + "Cost"));
            Assert.Equal(35 + 40 + 45, Shop.CalMultiShopItemMojo(50000012, 3));
            Tap(ShopView + "Close");
        }

        const string Mystery = "MysteryShopUI(Clone)/";

        [Fact]
        public void MysteryShopOpenedFromItsBuildingRefreshesForMojoAndExchangesItsGoods()
        {
            Configure(conf =>
            {
                conf.mysteryShopConfs.RemoveAll(c => c.gid == 36000001);
                conf.mysteryShopConfs.Add(new PBMysteryShopConf { gid = 36000001, itemGid = 50000003, itemCount = 2, mojoCount = 5 });
            });
            Given(common => common.city = new PBViewUser { altar = new PBViewUserAltar { sacrificePoint = "70" }, mysteryItem = new PBViewUserMysteryItem { mysteryShopItem = { 36000001 } } });
            Select(GlobalType.MysteryLand);
            PBBaseMessage seen = Run(PBBaseMessage.Action.ClickRefreshIcon, () => Client.Send(new GUIMsg("BuildingFeatureMsg")));
            Assert.Equal(1, seen.clickRefreshIcon.request.iconType);
            Assert.Equal("70", Text(Mystery + "Coin/Value"));
            Assert.Equal("5", Text(Mystery + "Scroll/Grid/Item(Clone)/Cost"));

            Tap(Mystery + "Refresh");
            PBBaseMessage refresh = Run(PBBaseMessage.Action.MysteryRefresh, () => PlayerInput.Tap("CommonDialogUI(Clone)/Btn1/Sure"));
            Assert.True(refresh.mysteryRefresh.request.useMojo);

            PBBaseMessage exchange = Run(PBBaseMessage.Action.MysteryExchange, () => PlayerInput.Tap(Mystery + "Scroll/Grid/Item(Clone)/Exchange"));
            Assert.Equal(36000001, exchange.mysteryExchange.request.gid);
            Assert.Equal(MultilanguageMgr.GetMutiText("text_669"), Toast());
            Tap(Mystery + "Close");
            Assert.False(IsOpen(GameFrameID.MysteryShopFrame));
        }

        [Fact]
        public void CrusadeShopRefreshedForMojoShowsItsGoodsAgain()
        {
            Configure(conf =>
            {
                conf.crusadeShopConf.RemoveAll(c => c.gid == 39000001);
                conf.crusadeShopConf.Add(new PBCrusadeShopConf { gid = 39000001, itemGid = 50000003, itemCount = 1, scoreCount = 10 });
            });
            Given(common => common.city = new PBViewUser { crusadeShop = new PBViewUserCrusadeShop { shopItem = { 39000001 } } });
            // As the crusade frame's shop button does.
            MysteryShopFrame.Instance.ClearDataMask();
            MysteryShopFrame.Instance.IsCrusadeShop = true;
            Do(() => Frames.Active((int)GameFrameID.MysteryShopFrame));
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
            Configure(conf =>
            {
                conf.arenaShopConfs.RemoveAll(c => c.gid == 37000001);
                conf.arenaShopConfs.Add(new PBArenaShopConf { gid = 37000001, itemGid = 50000003, itemCount = 1, scoreCount = 10 });
            });
            Given(common => common.city = new PBViewUser { arena = new PBViewArenaPVP { score = 50 } });
            Select(GlobalType.Warmill);
            Press("BuildingFeatureMsg");
            Assert.Equal("50", Text(ArenaShop + "Score"));

            PBBaseMessage arena = Run(PBBaseMessage.Action.ArenaShopExchange, () => PlayerInput.Tap(ArenaShop + "Scroll/Grid/Item(Clone)/Exchange"));

            Assert.Equal(37000001, arena.arenaShopExchange.request.gid);
            Assert.Equal(MultilanguageMgr.GetMutiText("text_669"), Toast());
            Tap(ArenaShop + "Close");
            Assert.False(IsOpen(GameFrameID.ArenaShopFrame));
        }

        [Fact]
        public void AllianceShopOpenedFromTheAllianceTownExchangesItsGoods()
        {
            Configure(conf =>
            {
                conf.allianceShopConf.RemoveAll(c => c.gid == 38000001);
                conf.allianceShopConf.Add(new PBAllianceShopConf { gid = 38000001, itemGid = 50000003, itemCount = 1, scoreCount = 10 });
            });
            Given(common => common.city = new PBViewUser { allianceMember = new PBViewAllianceMember { allianceCoin = 40 } });
            Select(GlobalType.AllianceTown);
            Press("BuildingFeature3Msg");
            Assert.Equal("40", Text(ArenaShop + "Score"));

            PBBaseMessage alliance = Run(PBBaseMessage.Action.AllianceShopExchange, () => PlayerInput.Tap(ArenaShop + "Scroll/Grid/Item(Clone)/Exchange"));

            Assert.Equal(38000001, alliance.allianceShopExchange.request.gid);
            Assert.Equal(MultilanguageMgr.GetMutiText("text_669"), Toast());
            Tap(ArenaShop + "Close");
        }

        // VIP and diamonds: the billing stand-in answers unpaid unless a test says otherwise.

        [Fact]
        public void VipRewardBoughtOnTheVipFrameShowsItsRewardAndTheClientHoldsTheLevel()
        {
            Configure(conf =>
            {
                foreach (int level in new[] { 1, 2, 3 })
                    if (!conf.vipConf.Any(v => v.vipLevel == level))
                        conf.vipConf.Add(new PBVipConf { vipLevel = level, diamondCount = 100 * level, giftBagPrice = 10, giftRewards = { new PBConfReward { type = 50000003, count = 5 } } });
            });
            Given(common => common.city = new PBViewUser { vip = new PBViewUserVip { vipLevel = 2 } });

            Press("VipInfoMsg");
            Assert.Equal("3", Text("VIPInfoUI(Clone)/CurVip"));
            Assert.Equal("5", Text("VIPInfoUI(Clone)/Level/Rewards/Grid/VipRewardItem(Clone)/Count"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.BuyVipReward, () => PlayerInput.Tap("VIPInfoUI(Clone)/Level/Buy"),
                (request, reply) =>
                {
                    reply.buyVipReward.response.reward.AddRange(Rewards(50000003, 5));
                    reply.buyVipReward.commonResponse.city = new PBViewUser { vip = new PBViewUserVip { vipLevel = 2, buyRewardLevel = { 2 } } };
                });

            Assert.Equal(2, sent.buyVipReward.request.vipLevel);
            Assert.Equal(5, ShownRewards()[0].count);
            Assert.Contains(2, User.ViewUser.vip.buyRewardLevel);
            Tap("VIPInfoUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.VipInfoFrame));
        }

        static readonly userconfigs.PBMojoPriceConf Month = new userconfigs.PBMojoPriceConf { gid = 61000002, itemId = "month", mojo = 300, type = 1, mojoPerDay = 100 };

        /// <summary>The diamonds the store sells (only the given ones), and the next VIP level's configuration.</summary>
        static userconfigs.PBMojoPriceConf OfferDiamonds(userconfigs.PBMojoPriceConf price = null)
        {
            price = price ?? new userconfigs.PBMojoPriceConf { gid = 61000001, itemId = "diamond_60", nameId = "diamond_60", mojo = 60, rmbPrice = 6, firstTimeMojo = 60 };
            int next = User.ViewUser.vip.vipLevel + 1;
            Configure(conf => { if (!conf.vipConf.Any(v => v.vipLevel == next)) conf.vipConf.Add(new PBVipConf { vipLevel = next, diamondCount = 100 }); });
            Given(common =>
            {
                common.hasMojoConf = true;
                common.mojoConfs.Add(new userconfigs.PBMojoConf { prices = { price } });
            });
            DataSysUser.CanBuyDiamond = true;
            return price;
        }

        const string Diamonds = "BuyDiamondUI(Clone)/";

        [Fact]
        public void DiamondPurchaseOrdersItsItemAndEndsUnpaid()
        {
            userconfigs.PBMojoPriceConf price = OfferDiamonds();
            int mojo = User.ViewUser.mojo;

            Press("AddMojoMsg");
            int mark = Client.ReceivedCount;
            PBBaseMessage sent = Run(PBBaseMessage.Action.CreatePaymentOrder, () => PlayerInput.Tap(Diamonds + "Scroll/Grid/Item(Clone)"),
                (request, reply) => reply.createPaymentOrder.response.orderId = "order-1");
            Client.RunFrames(5);

            Assert.Equal(price.gid, sent.createPaymentOrder.request.gid);
            Assert.Equal("order-1", ChannelDockingManager.Instance.GetPurchaseManager().CurrentOrderId);
            Assert.Empty(Client.Requests(PBBaseMessage.Action.Pay3PartyReceipt, mark));
            Assert.Contains(Client.Log, line => line.Contains("order-1 not completed"));
            Assert.Equal(mojo, User.ViewUser.mojo);
            Tap(Diamonds + "Close");
            Assert.False(IsOpen(GameFrameID.BuyDiamondFrame));
        }

        [Fact]
        public void DiamondPurchaseThatTheStorePaysSendsItsReceiptToTheServer()
        {
            OfferDiamonds();
            PlatformServices.Store.CompleteNextPurchase("receipt-1");
            Press("AddMojoMsg");
            int mark = Client.ReceivedCount;

            PlayerInput.Tap(Diamonds + "Scroll/Grid/Item(Clone)");
            PBBaseMessage sent = Client.WaitFor(PBBaseMessage.Action.Pay3PartyReceipt, mark);

            Assert.Equal("google", sent.pay3PartyReceipt.request.source);
            Assert.Equal("receipt-1", sent.pay3PartyReceipt.request.receipt);
            Tap(Diamonds + "Close");
        }

        [Fact]
        public void MonthCardOfTheDiamondShopShowsWhatItGivesDaily()
        {
            OfferDiamonds(Month);
            Press("AddMojoMsg");

            Tap(Diamonds + "Scroll/Grid/Item(Clone)/Info");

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
            OfferDiamonds();
            PBViewUserActivity first = GiveActivity(1009, 303, null, Rule(1, "0", 98000002, 60));
            Given(common => common.city = new PBViewUser { vip = new PBViewUserVip { chargeCount = 6 } });

            Press("FirstBuyMsg");
            Assert.Equal("60", Text("FirstDiamondUI(Clone)/Rewards/VipRewardItem(Clone)/Count"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.getActivityReward, () => PlayerInput.Tap("FirstDiamondUI(Clone)/GetReward"),
                (request, reply) => reply.getActivityReward.response.reward.AddRange(Rewards(98000002, 60)));

            Assert.False(IsOpen(GameFrameID.FirstBuyDiamondFrame));
            Assert.Equal(first.activityId, sent.getActivityReward.request.activityId);
            Assert.Equal(0, sent.getActivityReward.request.valueInt);
            Assert.Equal(60, ShownRewards()[0].count);
        }

        // The player's own screens

        const string PlayerInfo = "PlayerInfoUI(Clone)/";

        [Fact]
        public void PlayerInformationShowsThePlayerAndSendsTheSignChangedOnClosing()
        {
            User.ViewUser.userInfo.sign = "old sign";

            Press("OpenCastleFrameMsg");
            Assert.Equal(User.ViewUser.userInfo.name, Text(PlayerInfo + "NickName"));
            Assert.Equal("old sign", Text(PlayerInfo + "Sign"));
            PlayerInput.Type(PlayerInfo + "Sign", "new sign");
            PBBaseMessage sent = Run(PBBaseMessage.Action.ChangeSign, () => PlayerInput.Tap(PlayerInfo + "Close"));

            Assert.Equal("new sign", sent.changeSign.request.sign);
            Assert.Equal("new sign", User.ViewUser.userInfo.sign);
            Assert.False(IsOpen(GameFrameID.PlayerInfoFrame));
        }

        [Fact]
        public void ChangePasswordFromPlayerInformationOpensTheChangePasswordFrame()
        {
            Press("OpenCastleFrameMsg");
            Tap(PlayerInfo + "ChangePassword");

            Assert.True(IsOpen(GameFrameID.AccountChangePasswordFrame));
            Press("CloseChangePassword");
            Assert.False(IsOpen(GameFrameID.AccountChangePasswordFrame));
            Tap(PlayerInfo + "Close");
        }

        [Fact]
        public void NameChangedForMojoAfterTheDialogIsSentAndTheNameDialogCloses()
        {
            Press("OpenCastleFrameMsg");
            Tap(PlayerInfo + "ChangeName");
            Tap("CommonDialogUI(Clone)/Btn1/Sure");
            Assert.True(IsOpen(GameFrameID.CreateNameFrame));
            Assert.Equal(true, Field(Frame(GameFrameID.CreateNameFrame), "UserMojo"));

            PlayerInput.Type("CreateNameDialogUI(Clone)/InputName", "Renamed");
            PBBaseMessage sent = Run(PBBaseMessage.Action.SetNameUseMojo, () => PlayerInput.Tap("CreateNameDialogUI(Clone)/Confirm"));

            Assert.Equal("Renamed", sent.setNameUseMojo.request.name);
            Assert.False(IsOpen(GameFrameID.CreateNameFrame));
            Assert.Equal(false, Field(Frame(GameFrameID.CreateNameFrame), "UserMojo"));
            Tap(PlayerInfo + "Close");
        }

        [Fact]
        public void HeadChosenFromThePickerIsSentAndHeld()
        {
            Configure(conf =>
            {
                conf.iconConf.RemoveAll(c => c.gid == 7);
                conf.iconConf.Add(new PBIconConf { gid = 7, iconId = "head_7" });
            });
            Press("OpenCastleFrameMsg");
            Tap(PlayerInfo + "ChangeHead");
            Assert.True(IsOpen(GameFrameID.ChangeHeadFrame));

            PBBaseMessage sent = Run(PBBaseMessage.Action.ChangeIcon, () => PlayerInput.Tap("ChangeHeadUI(Clone)/Grid/Head(Clone)"));

            Assert.Equal(7, sent.changeIcon.request.gid);
            Assert.Equal(7, User.ViewUser.userInfo.icon);
            Assert.False(IsOpen(GameFrameID.ChangeHeadFrame));
            Tap(PlayerInfo + "Close");
        }

        [Fact]
        public void SettingsChangedAreShownAndSavedOnClosing()
        {
            bool music = User.Music;
            Press("OpenCastleFrameMsg");
            Tap(PlayerInfo + "Setting");

            Tap("SettingUI(Clone)/Music/On");
            Assert.Equal(music ? string.Empty : "icon_ok", GameObject.Find("/SettingUI(Clone)/Music/On/Tick").GetComponent<UISprite>().spriteName);
            Tap("SettingUI(Clone)/Close");

            Assert.False(IsOpen(GameFrameID.SettingFrame));
            Assert.Equal(!music, User.Music);
            using (System.IO.BinaryReader saved = new System.IO.BinaryReader(System.IO.File.OpenRead(LittleEmpire2.Base.ResMgr.ResourceMgr.UserSettingFile)))
                Assert.Equal(!music, saved.ReadBoolean());
            Tap(PlayerInfo + "Setting");
            Tap("SettingUI(Clone)/Music/On");
            Tap("SettingUI(Clone)/Close");
            Tap(PlayerInfo + "Close");
        }

        [Fact]
        public void NotificationTickedInTheSettingsIsSentAsThePushSetting()
        {
            long setting = User.ViewUser.pushSetting;
            Press("OpenCastleFrameMsg");
            Tap(PlayerInfo + "Setting");

            PBBaseMessage sent = Run(PBBaseMessage.Action.PushFunction, () => PlayerInput.Tap("SettingUI(Clone)/Notifications/Note0"));

            Assert.Equal(PBPushFunction.PBMode.CHANGE, sent.pushFunction.request.mode);
            Assert.Equal(setting ^ (1 << 7) ^ 1, sent.pushFunction.request.setting);
            Tap("SettingUI(Clone)/Close");
            Tap(PlayerInfo + "Close");
        }

        [Fact]
        public void LanguageChosenWhosePackIsNotStoredHereIsAskedFromTheServer()
        {
            Configure(conf =>
            {
                conf.globalConf.newActiveL10nSet.Clear();
                conf.globalConf.newActiveL10nSet.Add((int)MultilanguageMgr.LanguageID.ger);
            });
            Press("OpenCastleFrameMsg");
            Tap(PlayerInfo + "Setting");
            Tap("SettingUI(Clone)/Language");
            Assert.True(IsOpen(GameFrameID.LanguageSelectionFrame));
            Assert.Equal(MultilanguageMgr.GetLanguageName(MultilanguageMgr.LanguageID.ger), Text("LanguageSelectionUI(Clone)/Grid/Item(Clone)/Name"));

            Tap("LanguageSelectionUI(Clone)/Grid/Item(Clone)");
            Assert.True(Shows("LanguageSelectionUI(Clone)/Grid/Item(Clone)/Check"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.getLanguageBaseConf, () => PlayerInput.Tap("LanguageSelectionUI(Clone)/OK"));

            Assert.Equal((int)MultilanguageMgr.LanguageID.ger, sent.getLanguageBaseConf.request.l10key);
            Tap("LanguageSelectionUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.LanguageSelectionFrame));
            Tap("SettingUI(Clone)/Close");
            Tap(PlayerInfo + "Close");
        }
    }
}
