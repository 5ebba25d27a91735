using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using rpc;
using view;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The jobs of tasks, shops, activities and the player's own screens, from the message a button
    /// sends to its frame (or the call its view makes) through the sender, the server stand-in and
    /// the handler to what the client holds and which frame is open.
    /// </summary>
    public class ShopTests
    {
        static GameClient Client { get { return GameClient.Shared; } }
        static GUIFrameMgr Frames { get { return App.Game.GUIFrameMgr; } }
        static DataSysUser User { get { return App.Game.DataSysMgr.DataSysUser; } }
        static DataSysTaskList Tasks { get { return (DataSysTaskList)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST); } }
        static DataSysShop Shop { get { return (DataSysShop)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP); } }

        public ShopTests()
        {
            Assert.NotNull(Client);
            // The city's scene is not in the project: its first lookup's error would close the game.
            UnityEngine.Object.FindObjectOfType<Main>().CancelInvoke("ForceQuitOnError");
            // The game's global settings and the level below the player's (levels count from 0),
            // which the shared game data leaves out.
            int below = User.ViewUser.level - 1;
            if (App.Game.ConfigureMgr.Cfg.globalConf == null || App.Game.ConfigureMgr.GetUserLevelConf(below) == null)
                Configure(conf => { if (!conf.levelConf.Any(c => c.userLevel == below)) conf.levelConf.Add(new PBUserLevelConf { userLevel = below, stamina = 30, energy = 30 }); });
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

        static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        // A call of one of the program's senders, as a view makes it.
        static void Sender(string type, string method, params object[] args)
        {
            typeof(GUIFrame).Assembly.GetType("LittleEmpire2.GameLogic.HttpMsgSender." + type, true).GetMethod(method).Invoke(null, args);
        }

        /// <summary>Edits the client's configuration and loads it again, as the login's handler does.</summary>
        static void Configure(Action<PBConf> edit)
        {
            if (App.Game.ConfigureMgr.Cfg.globalConf == null) App.Game.ConfigureMgr.Cfg.globalConf = new PBGlobalConf();
            edit(App.Game.ConfigureMgr.Cfg);
            App.Game.ConfigureMgr.InitGameConfig(App.Game.ConfigureMgr.Cfg);
        }

        /// <summary>
        /// Does what a button does, with the server answering the action as answer says, and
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
                List<string> errors = Client.Log.Skip(log).Where(line => line.Contains("xception")).ToList();
                Assert.True(errors.Count == 0, string.Join("\n", errors));
                return sent;
            }
            finally
            {
                Client.Server.Answering = null;
            }
        }

        static void Press(string name)
        {
            Client.Send(new GUIMsg(name));
        }

        /// <summary>The client's periodic sync, answered with what the server has for the player.</summary>
        static void Sync(Action<PBCommonResponse> answer)
        {
            Run(PBBaseMessage.Action.Sync, () => Sender("HttpGeneralSender", "SendSyncRequest"), (request, reply) => answer(reply.sync.commonResponse));
        }

        /// <summary>An activity of the type the server runs for the player, as a sync reports it.</summary>
        static PBViewUserActivity GiveActivity(int type, int id)
        {
            PBViewUserActivity activity = new PBViewUserActivity { actitityType = type, activityId = id, data = new PBViewUserActivity.PBUserExtendData() };
            PBViewUser city = new PBViewUser { hasActivity = true };
            city.activity.AddRange(User.ViewUser.activity.Where(a => a.actitityType != type));
            city.activity.Add(activity);
            Sync(common => common.city = city);
            return User.GetActivity(type);
        }

        static List<PBViewReward> Rewards(int type, int count)
        {
            return new List<PBViewReward> { new PBViewReward { type = type, count = count } };
        }

        /// <summary>The toast's text, which a message box shows too.</summary>
        static string Toast()
        {
            ToastView toast = (ToastView)typeof(UICommon).GetField("toastWrapper", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            return toast != null && toast.gameObject.activeSelf ? toast.MessageLabel.text : null;
        }

        static List<PBViewReward> ShownRewards()
        {
            Assert.True(IsOpen(GameFrameID.ReceiveRewardFrame));
            List<PBViewReward> shown = ((LittleEmpire2.GameLogic.UI.LogicFrame.ReceiveRewardFrame)Frame(GameFrameID.ReceiveRewardFrame)).Rewards;
            Close(GameFrameID.ReceiveRewardFrame);
            return shown;
        }

        // Tasks

        // The task list as its Refresh leaves it when it shows (its view is not in the project):
        // a row's click counts again.
        static void ShowTaskList()
        {
            SetField(Frame(GameFrameID.TaskListFrame), "Clked", false);
        }

        [Fact]
        public void FinishedTaskClaimedFromTheListShowsItAsCompleted()
        {
            PBViewUserTask task = new PBViewUserTask { taskId = 9001, taskGid = 71000901, status = (int)TaskInfo.TASK_STATUS.TS_FINISHED };
            TaskInfo info = new TaskInfo { Task = task, TaskType = (int)TaskInfo.TASK_TYPE.MAIN_TASK };
            Tasks.TaskDic[task.taskGid] = info;
            ShowTaskList();

            // As the task's row does when clicked.
            PBBaseMessage sent = Run(PBBaseMessage.Action.GetTaskReward, () => Client.Send(new TaskDetailMsg("TaskDetailMsg") { Info = info }),
                (request, reply) => reply.getTaskReward.commonResponse.delete = new PBViewDelete { tasks = { task } });

            Assert.Equal(task.taskId, sent.getTaskReward.request.taskId);
            Assert.False(Tasks.TaskDic.ContainsKey(task.taskGid));
            Assert.True(IsOpen(GameFrameID.TaskCompleteFrame));
            Assert.Equal(task.taskGid, Field(Frame(GameFrameID.TaskCompleteFrame), "TaskId"));
            Press("TaskCompleteOkMsg");
            Assert.False(IsOpen(GameFrameID.TaskCompleteFrame));
        }

        [Fact]
        public void FinishedDailyTaskClaimedSendsItsGidAndTheClientHoldsItRewarded()
        {
            PBViewUserDailyTask daily = new PBViewUserDailyTask { taskGid = 72000901, status = (int)TaskInfo.TASK_STATUS.TS_FINISHED };
            TaskInfo info = new TaskInfo { DailyTask = daily, TaskType = (int)TaskInfo.TASK_TYPE.DAILY_TASK };
            Tasks.DailyTaskDic[daily.taskGid] = info;
            ShowTaskList();

            PBBaseMessage sent = Run(PBBaseMessage.Action.GetDailyTaskReward, () => Client.Send(new TaskDetailMsg("TaskDetailMsg") { Info = info }),
                (request, reply) => reply.getDailyTaskReward.commonResponse.city = new PBViewUser
                {
                    dailytasks = { new PBViewUserDailyTask { taskGid = daily.taskGid, status = (int)TaskInfo.TASK_STATUS.TS_REWARDED } },
                });

            Assert.Equal(daily.taskGid, sent.getDailyTaskReward.request.taskGId);
            Assert.Equal(daily.taskGid, Field(Frame(GameFrameID.TaskCompleteFrame), "TaskId"));
            Assert.Equal((int)TaskInfo.TASK_STATUS.TS_REWARDED, Tasks.GetDailyTask(daily.taskGid).status);
        }

        [Fact]
        public void TaskLinkToTheMysteryShopOpensItAndClosesTheList()
        {
            Configure(conf =>
            {
                conf.tasks.RemoveAll(c => c.gid == 71000903);
                conf.tasks.Add(new PBTaskConf { gid = 71000903, taskLink = (int)TaskLinkType.LINK_MYSTERYSHOP });
            });
            TaskInfo info = new TaskInfo { Task = new PBViewUserTask { taskId = 9003, taskGid = 71000903 }, TaskType = (int)TaskInfo.TASK_TYPE.MAIN_TASK };
            GUIFrame shop = Frame(GameFrameID.MysteryShopFrame);
            SetField(shop, "IsCrusadeShop", true);

            // As the row's link button does.
            Client.Send(new TaskLinkClkMsg("TaskLinkClkMsg") { Info = info });

            Assert.True(IsOpen(GameFrameID.MysteryShopFrame));
            Assert.Equal(false, Field(shop, "IsCrusadeShop"));
            Assert.False(IsOpen(GameFrameID.TaskListFrame));
            Press("MysterShopClose");
        }

        // Shops

        [Fact]
        public void ShopGoodsBoughtThroughTheCountFrameSendTheCountAndTheClientHoldsTheRecord()
        {
            Configure(conf =>
            {
                conf.storeItems.RemoveAll(s => s.itemGid == 50000011);
                conf.storeItems.Add(new PBStoreConf { itemGid = 50000011, display = true, dailyQuantity = 5, addPrice = 2, buyCosts = { new PBConfReward { type = 98000002, count = 10 } } });
            });
            Shop.InitDataSysShopInfo();

            // As the goods' buy button does.
            Client.Send(new BuyShopItemMsg("BuyShopItemMsg") { Id = 50000011, Index = 1 });
            Assert.True(IsOpen(GameFrameID.ShopCountFrame));
            ShopCountFrame count = ShopCountFrame.Instance;
            Assert.Equal(50000011, count.ShopItemGid);
            Assert.Equal(5, count.MaxValue);

            PBBaseMessage sent = Run(PBBaseMessage.Action.itemBuy, () => count.CallbackClickConfirm(2, Shop.CalMultiShopItemMojo(50000011, 2)),
                (request, reply) =>
                {
                    reply.itemBuy.commonResponse.create = new PBViewCreate { items = { new PBViewItem { id = 9011, gid = 50000011, count = 2 } } };
                    reply.itemBuy.commonResponse.city = new PBViewUser { buyRecord = { new PBViewUserBuyRecord { gid = 50000011, dailyCount = 2 } } };
                });

            Assert.Equal(50000011, sent.itemBuy.request.gid);
            Assert.Equal(2, sent.itemBuy.request.buyCount);
            Assert.Equal(2, Shop.GetBuyRecord(50000011).dailyCount);
            Close(GameFrameID.ShopCountFrame);
        }

        [Fact]
        public void ShopPriceRisesByAddPriceForEachOneBoughtToday()
        {
            Configure(conf =>
            {
                conf.storeItems.RemoveAll(s => s.itemGid == 50000012);
                conf.storeItems.Add(new PBStoreConf { itemGid = 50000012, addPrice = 5, buyCosts = { new PBConfReward { type = 98000001, count = 0 }, new PBConfReward { type = 98000002, count = 20 } } });
            });
            Shop.InitDataSysShopInfo();
            User.ViewUser.buyRecord.RemoveAll(r => r.gid == 50000012);
            User.ViewUser.buyRecord.Add(new PBViewUserBuyRecord { gid = 50000012, dailyCount = 3 });

            // The cost is the first non-zero count; three bought today put 15 on it.
            Assert.Equal(35, Shop.CalSingleShopItemMojo(50000012));
            Assert.Equal(35 + 40 + 45, Shop.CalMultiShopItemMojo(50000012, 3));
        }
    
        // The newbie guide

        [Fact]
        public void ActivityGuideTheServerStartsMovesOnAsThePlayerFollowsEachStep()
        {
            PBViewUserActivity phone = GiveActivity(1104, 301);
            LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuideMgr guides = App.Game.NewbieGuideMgr;

            Sync(common => common.city = new PBViewUser { userGuide = new PBViewUserGuide { guideGid = 8, status = PBViewUserGuide.PBGuideStatus.Guiding } });
            Assert.Equal(8, guides.CurNbListGid);
            Assert.Equal("ActivityMsg", guides.ActiveNewbieGuide.mArrow.mGuiMsgName);

            // The arrow's button, then the phone activity's reward on the activity frame.
            Press("ActivityMsg");
            Assert.True(IsOpen(GameFrameID.ActivityFrame));
            Assert.Equal(1, guides.ActiveIndex);
            PBBaseMessage sent = Run(PBBaseMessage.Action.getActivityReward, () => Sender("HttpShopSender", "GetActivityRewardRequest", phone.activityId, 0),
                (request, reply) => reply.getActivityReward.response.reward.AddRange(Rewards(98000002, 20)));
            Assert.Equal(phone.activityId, sent.getActivityReward.request.activityId);
            Assert.Equal(2, guides.ActiveIndex);
            Assert.Equal(20, ShownRewards()[0].count);
            Press("OnReceiveRewardCloseBtn");
            Assert.Equal(3, guides.ActiveIndex);
            Press("CloseActivityFrmMsg");

            Assert.False(IsOpen(GameFrameID.ActivityFrame));
            Assert.Null(guides.ActiveNewbieGuide);
            Assert.True(guides.CurNewbieGuideDone);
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
            Sync(common => common.city = new PBViewUser { tasks = { new PBViewUserTask { taskId = 9005, taskGid = guided, status = 0 } } });
            Assert.Contains(4, guides.activeWeakGuides);
            Client.RunFrames(30);
            Assert.Equal(button, hint.GetTransform());
            Assert.NotNull(Field(hint, "camera"));
            Assert.True(hint.mAnimationTime > 0);
            Assert.DoesNotContain(Client.Log.Skip(log), line => line.Contains("UICamera == null"));

            Sync(common => common.city = new PBViewUser { tasks = { new PBViewUserTask { taskId = 9005, taskGid = guided, status = 1 } } });
            Assert.DoesNotContain(4, guides.activeWeakGuides);
        }

        // Activity rewards and sign-in

        [Fact]
        public void SignInRewardClaimedShowsTheRewardAndTheVipExtra()
        {
            PBViewUserActivity sign = GiveActivity(1023, 302);

            Press("SignActivityMsg");
            Assert.True(IsOpen(GameFrameID.ActivityRewardFrame));
            Assert.Equal(1023, Field(Frame(GameFrameID.ActivityRewardFrame), "ActivityType"));
            // As the day's sign-in row does.
            PBBaseMessage sent = Run(PBBaseMessage.Action.getActivityReward, () => Sender("HttpShopSender", "GetActivityRewardRequest", sign.activityId, 3),
                (request, reply) =>
                {
                    reply.getActivityReward.response.reward.AddRange(Rewards(98000001, 100));
                    reply.getActivityReward.response.vipExtraReward.AddRange(Rewards(98000001, 50));
                });

            Assert.Equal(sign.activityId, sent.getActivityReward.request.activityId);
            Assert.Equal(3, sent.getActivityReward.request.valueInt);
            Assert.Equal(new[] { 100, 50 }, ShownRewards().Select(r => r.count));
            Press("CloseActiviyRewardMsg");
            Assert.False(IsOpen(GameFrameID.ActivityRewardFrame));
        }

        // VIP

        [Fact]
        public void VipRewardBoughtOnTheVipFrameShowsItsRewardAndTheClientHoldsTheLevel()
        {
            Press("VipInfoMsg");
            Assert.True(IsOpen(GameFrameID.VipInfoFrame));

            // As the VIP view's buy button does for the level shown.
            PBBaseMessage sent = Run(PBBaseMessage.Action.BuyVipReward, () => Sender("HttpShopSender", "BuyVipRequest", 2),
                (request, reply) =>
                {
                    reply.buyVipReward.response.reward.AddRange(Rewards(50000003, 5));
                    reply.buyVipReward.commonResponse.city = new PBViewUser { vip = new PBViewUserVip { vipLevel = 2, buyRewardLevel = { 2 } } };
                });

            Assert.Equal(2, sent.buyVipReward.request.vipLevel);
            Assert.Equal(5, ShownRewards()[0].count);
            Assert.Contains(2, User.ViewUser.vip.buyRewardLevel);
            Press("CloseVipInfoFrameMsg");
            Assert.False(IsOpen(GameFrameID.VipInfoFrame));
        }
    
        // Diamonds: the billing stand-in answers unpaid unless a test says otherwise.

        static userconfigs.PBMojoPriceConf OfferDiamonds()
        {
            userconfigs.PBMojoPriceConf price = new userconfigs.PBMojoPriceConf { gid = 61000001, itemId = "diamond_60", mojo = 60, rmbPrice = 6, type = 0 };
            Sync(common =>
            {
                common.hasMojoConf = true;
                common.mojoConfs.Add(new userconfigs.PBMojoConf { prices = { price } });
            });
            return price;
        }

        [Fact]
        public void DiamondPurchaseOrdersItsItemAndEndsUnpaid()
        {
            userconfigs.PBMojoPriceConf price = OfferDiamonds();
            int mojo = User.ViewUser.mojo;

            Press("AddMojoMsg");
            Assert.True(IsOpen(GameFrameID.BuyDiamondFrame));
            // As the diamond item's button does.
            int mark = Client.ReceivedCount;
            PBBaseMessage sent = Run(PBBaseMessage.Action.CreatePaymentOrder, () => Sender("HttpShopSender", "BuyDiamondItem", price),
                (request, reply) => reply.createPaymentOrder.response.orderId = "order-1");
            Client.RunFrames(5);

            Assert.Equal(price.gid, sent.createPaymentOrder.request.gid);
            Assert.Equal("order-1", ChannelDockingManager.Instance.GetPurchaseManager().CurrentOrderId);
            Assert.Empty(Client.Requests(PBBaseMessage.Action.Pay3PartyReceipt, mark));
            Assert.Contains(Client.Log, line => line.Contains("order-1 not completed"));
            Assert.Equal(mojo, User.ViewUser.mojo);
            Press("CloseBuyDiamondMsg");
            Assert.False(IsOpen(GameFrameID.BuyDiamondFrame));
        }

        [Fact]
        public void DiamondPurchaseThatTheStorePaysSendsItsReceiptToTheServer()
        {
            userconfigs.PBMojoPriceConf price = OfferDiamonds();

            PlatformServices.Store.CompleteNextPurchase("receipt-1");
            int mark = Client.ReceivedCount;
            Sender("HttpShopSender", "BuyDiamondItem", price);
            PBBaseMessage sent = Client.WaitFor(PBBaseMessage.Action.Pay3PartyReceipt, mark);

            Assert.Equal("google", sent.pay3PartyReceipt.request.source);
            Assert.Equal("receipt-1", sent.pay3PartyReceipt.request.receipt);
        }

        [Fact]
        public void FirstDiamondRewardClaimedSendsTheFirstBuyActivity()
        {
            OfferDiamonds();
            PBViewUserActivity first = GiveActivity(1009, 303);

            Press("FirstBuyMsg");
            Assert.True(IsOpen(GameFrameID.FirstBuyDiamondFrame));
            PBBaseMessage sent = Run(PBBaseMessage.Action.getActivityReward, () => Press("GetRewardMsg"),
                (request, reply) => reply.getActivityReward.response.reward.AddRange(Rewards(98000002, 60)));

            Assert.False(IsOpen(GameFrameID.FirstBuyDiamondFrame));
            Assert.Equal(first.activityId, sent.getActivityReward.request.activityId);
            Assert.Equal(0, sent.getActivityReward.request.valueInt);
            Assert.Equal(60, ShownRewards()[0].count);
        }

        // Month card and fund, on the activity frame

        [Fact]
        public void MonthCardMojoClaimedOnTheActivityFrameSendsItsDailyTaskAndTheClientHoldsTheDaysLeft()
        {
            Press("ActivityMsg");
            // As the month card page's button does while days are left.
            PBBaseMessage sent = Run(PBBaseMessage.Action.GetDailyTaskReward, () => Sender("Http_Building_Sender", "CompleteDailyTaskRequest", 72000039),
                (request, reply) => reply.getDailyTaskReward.commonResponse.city = new PBViewUser { monthCardDays = 29 });

            Assert.Equal(72000039, sent.getDailyTaskReward.request.taskGId);
            Assert.Equal(29, User.ViewUser.monthCardDays);
            Assert.True(IsOpen(GameFrameID.ActivityFrame));
            Assert.False(IsOpen(GameFrameID.TaskCompleteFrame));
            Press("CloseActivityFrmMsg");
        }

        [Fact]
        public void FundIsJoinedWithTheFundItemFromVipThreeAndEnoughMojo()
        {
            Sync(common => common.city = new PBViewUser { vip = new PBViewUserVip { vipLevel = 0 }, mojo = 2000 });
            int mark = Client.ReceivedCount;
            Press("JoinInFund");
            Client.RunFrames(5);
            Assert.Empty(Client.Requests(PBBaseMessage.Action.itemBuy, mark));

            Sync(common => common.city = new PBViewUser { vip = new PBViewUserVip { vipLevel = 3 } });
            PBBaseMessage sent = Run(PBBaseMessage.Action.itemBuy, () => Press("JoinInFund"));

            Assert.Equal(50000046, sent.itemBuy.request.gid);
            Assert.Equal(1, sent.itemBuy.request.buyCount);
        }

        // Activation code

        [Fact]
        public void ActivationCodeTypedAndConfirmedIsSentForThePhoneChargeActivity()
        {
            PBViewUserActivity charge = GiveActivity(0x402, 304);
            Frames.Active((int)GameFrameID.ActivationCodeFrame);
            // The code as the player typed it into the frame's input.
            GameObject input = new GameObject("Input");
            input.transform.parent = Frame(GameFrameID.ActivationCodeFrame).Root.transform;
            GameObject label = new GameObject("Label");
            label.transform.parent = input.transform;
            label.AddComponent<UILabel>().text = "CODE42";

            PBBaseMessage sent = Run(PBBaseMessage.Action.chargeSetInviteCode, () => Press("JHMConfirmMsg"));

            Assert.Equal(charge.activityId, sent.chargeSetInviteCode.request.activityId);
            Assert.Equal("CODE42", sent.chargeSetInviteCode.request.inviteCode);
            Assert.False(IsOpen(GameFrameID.ActivationCodeFrame));
        }

        // Server party and cycle activity

        [Fact]
        public void ServerPartyTaskRewardClaimedShowsTheTasksConfiguredRewards()
        {
            Configure(conf =>
            {
                conf.newerTaskConf.RemoveAll(c => c.gid == 73000901);
                conf.newerTaskConf.Add(new PBNewerTaskConf { gid = 73000901, rewards = { new PBConfReward { type = 50000003, count = 3 } } });
            });

            Press("ServerPartyMsg");
            Assert.True(IsOpen(GameFrameID.ServerPartyFrame));
            // As the task's row does.
            PBBaseMessage sent = Run(PBBaseMessage.Action.getNewerTaskReward, () => Sender("HttpActivitySender", "GetServerPartyTaskReward", 73000901));

            Assert.Equal(73000901, sent.getNewerTaskReward.request.taskGid);
            List<PBViewReward> shown = ShownRewards();
            Assert.Equal(50000003, shown[0].type);
            Assert.Equal(3, shown[0].count);
            Close(GameFrameID.ServerPartyFrame);
        }

        [Fact]
        public void ServerPartyTaskLinkToTheTrainingInstituteOpensItsSoldierUpgrade()
        {
            // The player's training institute, as BuildingState.InitBuildings created it from the city's data.
            LogicObj institute = App.Game.LogicSceneMgr.GetFirstBuildingByType((int)GlobalType.TrainingInstitute);
            Press("ServerPartyMsg");
            // A task of the list with no server entry yet, whose button goes to the training institute.
            ServerPartyTaskItem row = new GameObject("ServerPartyTaskItem").AddComponent<ServerPartyTaskItem>();
            SetField(row, "taskConf", new PBNewerTaskConf { gid = 73000902, taskLink = 7, conditionList = new PBTaskConditionConf() });

            row.ClickOnButton();
            UnityEngine.Object.Destroy(row.gameObject);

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
        }

        [Fact]
        public void CycleActivityOpensAndTellsTheServerItsIndicatorWasSeen()
        {
            Configure(conf => conf.globalConf.loopActivity = true);
            try
            {
                // The server lights the activity's indicator on the main UI.
                GameObject indicator = MainUI().IndicatorCycleAct;
                Sync(common => common.city = new PBViewUser { loopReward = new PBViewUserLoopReward { isHighLight = true } });
                Assert.True(indicator.activeSelf);

                PBBaseMessage sent = Run(PBBaseMessage.Action.ClickRefreshIcon, () => Press("CircleActivityMsg"));

                Assert.True(IsOpen(GameFrameID.CircleActivityFrame));
                Assert.Equal(1, sent.clickRefreshIcon.request.iconType);
                Assert.False(indicator.activeSelf);
                Close(GameFrameID.CircleActivityFrame);
            }
            finally
            {
                Configure(conf => conf.globalConf.loopActivity = false);
            }
        }

        // Player upgrade, new feature, evaluate

        [Fact]
        public void PlayerUpgradeShowsAfterTheTaskThatRaisedTheLevelAndThenTheNewFeature()
        {
            Configure(conf =>
            {
                conf.guideConfs.RemoveAll(c => c.gid == 16);
                conf.guideConfs.Add(new PBGuideConf { gid = 16, icon = "icon_terrain", iconName = "guide_16_name", popText = "guide_16_text" });
                // The buildings' counts at the next level, which the level rise reads.
                foreach (PBBuildingConf building in conf.buildingConf)
                    if (!building.countConf.Any(c => c.userLevel == User.ViewUser.level + 1))
                        building.countConf.Add(new PBBuildingCountConf { userLevel = User.ViewUser.level + 1, count = 1 });
            });
            PBViewUserTask task = new PBViewUserTask { taskId = 9002, taskGid = 71000902, status = (int)TaskInfo.TASK_STATUS.TS_FINISHED };
            TaskInfo info = new TaskInfo { Task = task, TaskType = (int)TaskInfo.TASK_TYPE.MAIN_TASK };
            Tasks.TaskDic[task.taskGid] = info;
            ShowTaskList();
            int level = User.ViewUser.level;
            Run(PBBaseMessage.Action.GetTaskReward, () => Client.Send(new TaskDetailMsg("TaskDetailMsg") { Info = info }),
                (request, reply) =>
                {
                    reply.getTaskReward.commonResponse.delete = new PBViewDelete { tasks = { task } };
                    reply.getTaskReward.commonResponse.city = new PBViewUser { level = level + 1 };
                });

            Press("TaskCompleteOkMsg");
            Assert.True(IsOpen(GameFrameID.PlayerUpgradeFrame));
            // A guide the server started where it could not show yet waits for the city.
            LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuideMgr guides = App.Game.NewbieGuideMgr;
            guides.CurNbListGid = 16;
            guides.CurNbList = guides.NgDic[16];
            guides.ActiveIndex = -1;
            try
            {
                Press("PlayerUpgradeCloseMsg");
            }
            finally
            {
                guides.FinishWholeGuides();
            }

            Assert.False(IsOpen(GameFrameID.PlayerUpgradeFrame));
            Assert.True(IsOpen(GameFrameID.NewFeatureFrame));
            Assert.Equal("icon_terrain", Frame(GameFrameID.NewFeatureFrame).Root.GetComponent<NewFeatureFrameWrapper>().Icon.spriteName);
            Close(GameFrameID.NewFeatureFrame);
        }

        [Fact]
        public void EvaluatePopupTheServerAsksForSendsTheAnswerAndOpensTheCommentPage()
        {
            Sync(common => common.create = new PBViewCreate { popCommentUrl = "http://127.0.0.1/comment" });

            // As leaving the rune frame does once the server asked for the popup.
            GoToEvaluateGUIFrame.Instance.TryBreakRuneActive();
            Assert.True(IsOpen(GameFrameID.GoToEvaluateGUIFrame));
            // The popup's "now" button.
            GoToEvaluateGUIFrameWrapper popup = new GameObject("GoToEvaluate").AddComponent<GoToEvaluateGUIFrameWrapper>();
            PBBaseMessage sent = Run(PBBaseMessage.Action.SetUserSet, () => popup.OnNow());
            UnityEngine.Object.Destroy(popup.gameObject);

            Assert.Equal(1, sent.setUserSet.request.index);
            Assert.False(IsOpen(GameFrameID.GoToEvaluateGUIFrame));
            Assert.Contains("OpenURL http://127.0.0.1/comment", Client.Log);
        }

        // Random events and share

        /// <summary>Stands in for the random event view's wrapper, which is not in the project: what the frame hands it.</summary>
        public class ChestView : MonoBehaviour
        {
            public List<PBViewReward> Shown;

            void PrepareChestShow(List<PBViewReward> rewards)
            {
                Shown = rewards;
            }
        }

        [Fact]
        public void RandomEventChestOpenedHandsItsRewardsToTheChest()
        {
            Sync(common => common.city = new PBViewUser { userMysteryBox = new PBViewUserMysteryBox { isValid = true, leftTime = 600 } });
            // As the battle result's view does on its way out.
            ((DataSysRandomEvent)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RANDOM_EVENT)).CheckHightlightEvent();
            Assert.True(IsOpen(GameFrameID.RandomEventFrame));
            ChestView chest = Frame(GameFrameID.RandomEventFrame).Root.AddComponent<ChestView>();

            // As the chest's button does.
            Run(PBBaseMessage.Action.randomEventGetRewards, () => Sender("HttpActivitySender", "RandomEventGetRewardsMessage"),
                (request, reply) => reply.randomEventGetRewards.response.rewards.AddRange(Rewards(98000001, 500)));

            Assert.Equal(500, chest.Shown.Single().count);
            Close(GameFrameID.RandomEventFrame);
        }
    
        [Fact]
        public void ShareToTheChannelWritesTheSharedPictureAndClaimsNothingWhileTheChannelAnswersNoShare()
        {
            Frames.Active((int)GameFrameID.RussiaShareFrame);
            int mark = Client.ReceivedCount;
            System.IO.File.Delete(LittleEmpire2.Base.ResMgr.ResourceMgr.RussiaShareFile);

            // As the share frame's button does: the picture for the channel, then the frame closes.
            LittleEmpire2.GameLogic.GameLogicUtil.RussiaShare((int)LittleEmpire2.GameLogic.Share.Channel.Vkontakte, "text_1795");
            Frames.DeActive((int)GameFrameID.RussiaShareFrame, false);
            Client.RunFrames(5);

            Assert.True(System.IO.File.Exists(LittleEmpire2.Base.ResMgr.ResourceMgr.RussiaShareFile));
            Assert.Empty(Client.Requests(PBBaseMessage.Action.getActivityReward, mark));
        }

        // More shops

        [Fact]
        public void MysteryShopOpensRefreshesForMojoAndExchangesItsGoods()
        {
            GUIFrame shop = Frame(GameFrameID.MysteryShopFrame);
            // As the mystery shop's building does.
            shop.GetType().GetMethod("ClearDataMask").Invoke(shop, null);
            SetField(shop, "IsMysteryShop", true);
            PBBaseMessage seen = Run(PBBaseMessage.Action.ClickRefreshIcon, () => Frames.Active((int)GameFrameID.MysteryShopFrame));
            Assert.Equal(1, seen.clickRefreshIcon.request.iconType);

            Press("MysterShopRefresh");
            Assert.True(IsOpen(GameFrameID.CommonDialogFrame));
            PBBaseMessage refresh = Run(PBBaseMessage.Action.MysteryRefresh, () => Press("CommonDialogSure"));
            Assert.True(refresh.mysteryRefresh.request.useMojo);
            Assert.True(IsOpen(GameFrameID.MysteryShopFrame));

            // As a goods' exchange button does.
            PBBaseMessage exchange = Run(PBBaseMessage.Action.MysteryExchange, () => Sender("HttpShopSender", "MysteryShopExchangeRequest", 36000001));
            Assert.Equal(36000001, exchange.mysteryExchange.request.gid);
            Assert.Equal(MultilanguageMgr.GetMutiText("text_669"), Toast());
            Press("MysterShopClose");
            Assert.False(IsOpen(GameFrameID.MysteryShopFrame));
        }

        [Fact]
        public void CrusadeShopRefreshedForMojoShowsItsGoodsAgain()
        {
            GUIFrame shop = Frame(GameFrameID.MysteryShopFrame);
            // As the crusade frame's shop button does.
            shop.GetType().GetMethod("ClearDataMask").Invoke(shop, null);
            SetField(shop, "IsCrusadeShop", true);
            Frames.Active((int)GameFrameID.MysteryShopFrame);

            Press("MysterShopRefresh");
            PBBaseMessage refresh = Run(PBBaseMessage.Action.CrusadeShopRefresh, () => Press("CommonDialogSure"));

            Assert.Equal(0, refresh.crusadeShopRefresh.request.rereshType);
            Assert.True(IsOpen(GameFrameID.MysteryShopFrame));
            Press("MysterShopClose");
        }

        [Fact]
        public void ArenaAndAllianceShopsExchangeTheirGoods()
        {
            GUIFrame shop = Frame(GameFrameID.ArenaShopFrame);
            // As the arena's building does.
            SetField(shop, "ShopType", 1);
            Frames.Active((int)GameFrameID.ArenaShopFrame);
            PBBaseMessage arena = Run(PBBaseMessage.Action.ArenaShopExchange, () => Sender("HttpShopSender", "BattleShopExchangeRequest", 37000001));
            Assert.Equal(37000001, arena.arenaShopExchange.request.gid);
            Assert.Equal(MultilanguageMgr.GetMutiText("text_669"), Toast());
            Press("CloseArenaShopMsg");

            SetField(shop, "ShopType", 2);
            Frames.Active((int)GameFrameID.ArenaShopFrame);
            PBBaseMessage alliance = Run(PBBaseMessage.Action.AllianceShopExchange, () => Sender("HttpShopSender", "AllianceShopExchangeRequest", 38000001));
            Assert.Equal(38000001, alliance.allianceShopExchange.request.gid);
            Assert.Equal(MultilanguageMgr.GetMutiText("text_669"), Toast());
            Press("CloseArenaShopMsg");
            Assert.False(IsOpen(GameFrameID.ArenaShopFrame));
        }

        [Fact]
        public void IntegralShopExchangeShowsTheRewardTheScoreLeftAndTheBuysLeft()
        {
            PBViewUserActivity score = GiveActivity(1050, 305);
            userconfigs.PBActivityRuleConf rule = new userconfigs.PBActivityRuleConf { activityId = score.activityId, id = 9, value1 = "2", value2 = "100", value3 = "50000003,1,1", value4 = "5" };
            Frames.Active((int)GameFrameID.IntegralShopUIFrame);
            // The row of the rule, as the shop's list makes it.
            IntegralShopItem row = new GameObject("IntegralShopItem").AddComponent<IntegralShopItem>();
            row.LeftBuyTimes = row.gameObject.AddComponent<UILabel>();
            SetField(row, "conf", rule);

            PBBaseMessage sent = Run(PBBaseMessage.Action.getActivityReward, () => row.OnBuyItem(),
                (request, reply) =>
                {
                    reply.getActivityReward.response.reward.AddRange(Rewards(50000003, 1));
                    PBViewUserActivity after = new PBViewUserActivity { actitityType = 1050, activityId = score.activityId, value2 = 400, data = new PBViewUserActivity.PBUserExtendData() };
                    after.data.entry.Add(new PBViewUserActivity.PBUserExtendData.PBUserActivityEntry { key = "9", valueInt = 2 });
                    PBViewUser city = new PBViewUser { hasActivity = true };
                    city.activity.AddRange(User.ViewUser.activity.Where(a => a.actitityType != 1050));
                    city.activity.Add(after);
                    reply.getActivityReward.commonResponse.city = city;
                });

            Assert.Equal(score.activityId, sent.getActivityReward.request.activityId);
            Assert.Equal(9, sent.getActivityReward.request.valueInt);
            Assert.Equal(400, IntegralShopUIFrame.Instance.CurrentUserLeftScore);
            Assert.Equal("3", row.LeftBuyTimes.text);
            Assert.Equal(1, ShownRewards()[0].count);
            Close(GameFrameID.IntegralShopUIFrame);
            UnityEngine.Object.Destroy(row.gameObject);
        }

        [Fact]
        public void ScoreLotteryRulesOpenTheRulesFrame()
        {
            // The score lottery view's info button.
            ScoreLotteryFrameWrapper lottery = new GameObject("ScoreLottery").AddComponent<ScoreLotteryFrameWrapper>();
            lottery.OnInfoClick();
            UnityEngine.Object.DestroyImmediate(lottery.gameObject);

            Assert.True(IsOpen(GameFrameID.IntegralInfoUIFrame));
            Assert.False(IsOpen(GameFrameID.DescriptionDialogFrame));
            Close(GameFrameID.IntegralInfoUIFrame);
        }

        // Activity pages

        [Fact]
        public void OnSaleGoodsBoughtOnTheActivityFrameAreConfirmed()
        {
            Press("ActivityMsg");
            // As a sale row's buy button does.
            PBBaseMessage sent = Run(PBBaseMessage.Action.BuyOnSaleItem, () => Sender("HttpShopSender", "OnSaleBuyRequest", 306, 4L));

            Assert.Equal(306, sent.buyOnSaleItem.request.activityId);
            Assert.Equal(4, sent.buyOnSaleItem.request.ruleId);
            Assert.Equal(MultilanguageMgr.GetMutiText("text_820"), Toast());
            Press("CloseActivityFrmMsg");
        }

        [Fact]
        public void GiftPackageBoughtHandsTheReplyToThePage()
        {
            PBBaseMessage answered = null;
            // As the gift package page's buy button does.
            PBBaseMessage sent = Run(PBBaseMessage.Action.buyActivityPackage,
                () => Sender("HttpActivitySender", "SendBuyActivityPackage", 307, 2, (Action<PBBaseMessage, PBBaseMessage>)((request, reply) => answered = reply)));

            Assert.Equal(307, sent.buyActivityPackage.request.activityId);
            Assert.Equal(2, sent.buyActivityPackage.request.ruleId);
            Assert.True(answered.buyActivityPackage.commonResponse.success);
        }

        [Fact]
        public void PhoneChargeRowsClaimWithTheChannelTokenAndOpenTheSignInRewards()
        {
            PBViewUserActivity charge = GiveActivity(0x402, 308);
            // A row of the phone activity's page whose task is done.
            PhoneChargeActicityItem row = new GameObject("PhoneChargeItem").AddComponent<PhoneChargeActicityItem>();
            row.FunButton = new GameObject("FunButton");
            SetField(row, "activityIndex", 2);
            SetField(row, "state", (int)PhoneChargeActicityItem.PhoneChargeActivityState.CompleteaWithNoCharge);
            // The token the channel hands over at sign-in.
            ChannelTokenHelper.token = "{\"utk\":\"tok-1\",\"cid\":\"ch-9\"}";
            try
            {
                PBBaseMessage sent = Run(PBBaseMessage.Action.chargeGetReward, () => row.SendMessage("OnClickFuncButton"));

                Assert.Equal(charge.activityId, sent.chargeGetReward.request.activityId);
                Assert.Equal(2, sent.chargeGetReward.request.subType);
                Assert.Equal("tok-1", sent.chargeGetReward.request.taiqiToken);
                Assert.Equal("ch-9", sent.chargeGetReward.request.taiqiChannelId);
                Assert.False(row.FunButton.activeSelf);
                Assert.True(IsOpen(GameFrameID.CommonDialogFrame));
                Close(GameFrameID.CommonDialogFrame);

                // The sign-in row, still running, opens the sign-in rewards.
                SetField(row, "activityIndex", 3);
                SetField(row, "state", (int)PhoneChargeActicityItem.PhoneChargeActivityState.IsActive);
                row.SendMessage("OnClickFuncButton");
                Assert.True(IsOpen(GameFrameID.ActivityRewardFrame));
                Assert.Equal(1023, Field(Frame(GameFrameID.ActivityRewardFrame), "ActivityType"));
                Press("CloseActiviyRewardMsg");
            }
            finally
            {
                ChannelTokenHelper.Clear();
                UnityEngine.Object.Destroy(row.FunButton);
                UnityEngine.Object.Destroy(row.gameObject);
            }
        }

        // The player's own screens

        [Fact]
        public void PlayerInformationShowsThePlayerAndSendsTheSignChangedOnClosing()
        {
            User.ViewUser.userInfo.sign = "old sign";

            Press("OpenCastleFrameMsg");
            Assert.True(IsOpen(GameFrameID.PlayerInfoFrame));
            PlayerInfoFrameWrapper view = Frame(GameFrameID.PlayerInfoFrame).Root.GetComponent<PlayerInfoFrameWrapper>();
            Assert.Equal(User.ViewUser.userInfo.name, view.NickName.text);
            Assert.Equal("old sign", view.Sign.text);
            view.Sign.text = "new sign";
            PBBaseMessage sent = Run(PBBaseMessage.Action.ChangeSign, () => Press("ClosePlayerInfoMsg"));

            Assert.Equal("new sign", sent.changeSign.request.sign);
            Assert.Equal("new sign", User.ViewUser.userInfo.sign);
            Assert.False(IsOpen(GameFrameID.PlayerInfoFrame));
        }

        [Fact]
        public void ChangePasswordFromPlayerInformationOpensTheChangePasswordFrame()
        {
            Press("ChangePasswordMsg");

            Assert.True(IsOpen(GameFrameID.AccountChangePasswordFrame));
            Press("CloseChangePassword");
            Assert.False(IsOpen(GameFrameID.AccountChangePasswordFrame));
        }

        [Fact]
        public void HeadChosenFromThePickerIsSentAndHeld()
        {
            Press("ChangeHeadMsg");
            Assert.True(IsOpen(GameFrameID.ChangeHeadFrame));
            // A head of the picker, clicked.
            HeadItem head = new GameObject("HeadItem").AddComponent<HeadItem>();
            SetField(head, "IconId", 7);
            PBBaseMessage sent = Run(PBBaseMessage.Action.ChangeIcon, () => head.SendMessage("OnClick"));
            UnityEngine.Object.Destroy(head.gameObject);

            Assert.Equal(7, sent.changeIcon.request.gid);
            Assert.Equal(7, User.ViewUser.userInfo.icon);
            Assert.False(IsOpen(GameFrameID.ChangeHeadFrame));
        }

        [Fact]
        public void NameChangedForMojoAfterTheDialogIsSentAndTheNameFrameCloses()
        {
            Press("ChangeNameMsg");
            Assert.True(IsOpen(GameFrameID.CommonDialogFrame));
            Press("CommonDialogSure");
            Assert.True(IsOpen(GameFrameID.CreateNameFrame));
            Assert.Equal(true, Field(Frame(GameFrameID.CreateNameFrame), "UserMojo"));

            // As the name frame's confirm does with the name typed.
            // (The local accounts' store logs its own error where BinaryFormatter is off in the test host.)
            int mark = Client.ReceivedCount;
            Sender("Http_Login_Sender", "SendMojoSetNameRequest", "Renamed");
            PBBaseMessage sent = Client.WaitFor(PBBaseMessage.Action.SetNameUseMojo, mark);

            Assert.Equal("Renamed", sent.setNameUseMojo.request.name);
            Assert.False(IsOpen(GameFrameID.CreateNameFrame));
            Assert.Equal(false, Field(Frame(GameFrameID.CreateNameFrame), "UserMojo"));
        }

        [Fact]
        public void SettingsChangedAreSavedOnClosing()
        {
            bool music = User.Music;
            Press("SettingMsg");
            Assert.True(IsOpen(GameFrameID.SettingFrame));

            Press("MusicOpenMsg");
            Press("CloseSettingMsg");

            Assert.False(IsOpen(GameFrameID.SettingFrame));
            Assert.Equal(!music, User.Music);
            using (System.IO.BinaryReader saved = new System.IO.BinaryReader(System.IO.File.OpenRead(LittleEmpire2.Base.ResMgr.ResourceMgr.UserSettingFile)))
                Assert.Equal(!music, saved.ReadBoolean());
            Press("SettingMsg");
            Press("MusicOpenMsg");
            Press("CloseSettingMsg");
        }

        [Fact]
        public void LanguageMissingHereIsAskedFromTheServer()
        {
            Frames.Active((int)GameFrameID.LanguageSelectionFrame);
            byte[] pack = null;
            // As the language frame's OK does for a language whose pack is not stored.
            PBBaseMessage sent = Run(PBBaseMessage.Action.getLanguageBaseConf,
                () => Sender("HttpLanguageSender", "SendGetLanguageBaseConfMessage", 3, (Action<PBBaseMessage, PBBaseMessage>)((request, reply) => pack = reply.getLanguageBaseConf.response.conf), null),
                (request, reply) => reply.getLanguageBaseConf.response.conf = new byte[] { 1, 2, 3 });

            Assert.Equal(3, sent.getLanguageBaseConf.request.l10key);
            Assert.Equal(new byte[] { 1, 2, 3 }, pack);
            Press("OnLanguageSelectCloseBtn");
            Assert.False(IsOpen(GameFrameID.LanguageSelectionFrame));
        }
    }
}
