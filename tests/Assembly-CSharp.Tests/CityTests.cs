using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.GameLogic.LogicObjs.Component;
using LittleEmpire2;
using LittleEmpire2.Base.Network.Http;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Avatar;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.LogicObjs.RemoteBuilding;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.UI;
using rpc;
using UnityEngine;
using view;
using LittleEmpire2.Base.InputManager;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The city's jobs, from the taps on their views on, through the server stand-in and the reply
    /// path to what the client holds and shows. The city scene's clock (TimeCtl) runs the
    /// countdowns.
    /// </summary>
    public class CityTests
    {
        const int Goldmine = 10000002, Warehouse = 10000004, Barracks = 10000008, Cage = 10000024, Totem = 10100013, Soldier = 21000001;
        const string MainView = "MainUI(Clone)/Camera/Panel/BottomRight/";
        static long nextKey = 500;

        static GameClient Client
        {
            get { return GameClient.Shared; }
        }

        static T Data<T>(int id) where T : DataSys
        {
            return (T)App.Game.DataSysMgr.GetDataSys(id);
        }

        /// <summary>The city at rest at a test's start: no exception logged since.</summary>
        static BuildingState Start()
        {
            GameClient client = Client;
            BuildingState city = City();
            client.Exceptions.Clear();
            return city;
        }

        /// <summary>
        /// The city state as BuildingState.Enter built it, back in its normal operation mode once
        /// its camera has settled (a test may have left another).
        /// </summary>
        static BuildingState City()
        {
            BuildingState city = (BuildingState)App.Game.GameStateMgr.ActiveState;
            if (!(App.Game.LogicSceneMgr.OperationMgr is BuildingOperationMgr)) city.ToNormalOperation();
            NormalCamAI view = (NormalCamAI)App.Game.LogicSceneMgr.Camera.CameraAI;
            Client.RunUntil(() => !view.ChangeViewBegin && (view.CameraSurroundState == NormalCamAI.SurroundState.NotSurrounding || view.CameraSurroundState == NormalCamAI.SurroundState.Pause));
            return city;
        }

        /// <summary>A building of the player's city by its key in GameData.json, as BuildingState.InitBuildings created it.</summary>
        static LogicObj Building(long key)
        {
            City();
            return App.Game.LogicSceneMgr.GetObjByServerId(key);
        }

        static GUIFrame Frame(GameFrameID id)
        {
            return App.Game.GUIFrameMgr.GetFrame((int)id);
        }

        static bool IsActive(GameFrameID id)
        {
            return App.Game.GUIFrameMgr.IsActive((int)id);
        }

        /// <summary>The tap on a building, once the operation mode's ray found it (the stand-in's physics makes no hit).</summary>
        static void Tap(LogicObj building)
        {
            ((BuildingOperationMgr)App.Game.LogicSceneMgr.OperationMgr).SelectBuilding(building);
        }

        /// <summary>A tap on the button of the building menu that a building's tap opened.</summary>
        static void Menu(string button)
        {
            PlayerInput.Tap("BuildingMenuSelect(Clone)/Camera/Anchor/Panel/MenuPos/" + button);
        }

        /// <summary>A tap on a button of the main view, after its expand button where that hides it.</summary>
        static void OnMain(string button)
        {
            if (GameObject.Find("/" + MainView + button) == null) PlayerInput.Tap(MainView + "ButtonExpand");
            PlayerInput.Tap(MainView + button);
        }

        /// <summary>A tap on a button of the edit mode's view.</summary>
        static void EditMode(string button)
        {
            PlayerInput.Tap("CityMainUI(Clone)/Camera/Anchor/Panel/" + button);
        }

        /// <summary>A finger held on the object for a frame, then lifted, as NGUI sends it.</summary>
        static void Hold(string path)
        {
            GameObject row = GameObject.Find("/" + path);
            UICamera.Notify(row, "OnPress", true);
            Client.RunFrames(1);
            UICamera.Notify(row, "OnPress", false);
            Client.RunFrames(1);
        }

        /// <summary>A finger's press on the building where the city's camera shows it, as InputMgr makes it.</summary>
        static void Press(LogicObj building)
        {
            Vector3 at = App.Game.LogicSceneMgr.Camera.UnityCamera.WorldToScreenPoint(building.Go.transform.position);
            App.InputMgr.ActionMgr.Dispatch(new IA_OnePointPress { pos = new Vector2(at.x, at.y) });
        }

        /// <summary>A finger's drag, as InputMgr makes it from the touches.</summary>
        static void Drag(Vector2 pos)
        {
            App.InputMgr.ActionMgr.Dispatch(new IA_OnePointDrag { pos = pos });
        }

        /// <summary>
        /// Edit mode on the building, by the message of its menu's move button, which the menu
        /// never shows (ShowTransform is not called), with the camera settled.
        /// </summary>
        static void ToEditMode(LogicObj building)
        {
            Tap(building);
            Client.Send(new GUIMsg("TransformBuildingMsg"));
            NormalCamAI view = (NormalCamAI)App.Game.LogicSceneMgr.Camera.CameraAI;
            Client.RunUntil(() => !view.ChangeViewBegin);
            Assert.True(IsActive(GameFrameID.CityMainUIFrame));
        }

        static string Label(Transform at)
        {
            return at.GetComponent<UILabel>().text;
        }

        /// <summary>The text of a label of a frame's view.</summary>
        static string Shown(GameFrameID id, string path)
        {
            return Label(Frame(id).Root.transform.Find(path));
        }

        /// <summary>The rows of a frame's view under the path (a grid), those shown.</summary>
        static List<Transform> Rows(GameFrameID id, string path)
        {
            Transform grid = Frame(id).Root.transform.Find(path);
            return Enumerable.Range(0, grid.childCount).Select(grid.GetChild).Where(row => row.gameObject.activeSelf).ToList();
        }

        static SampleBuildingDataComp DataOf(LogicObj building)
        {
            return (SampleBuildingDataComp)building.GetComp(LogicObjCompID.COMPID_BUILDINGDATA);
        }

        static PBViewBuilding Held(LogicObj building)
        {
            return Data<DataSysBuildings>(DataSysID.DS_BUILDINGS).GetBuildingDataById(building.ServerId);
        }

        /// <summary>The server's answer to the action: the test fills the reply's common response and the reply.</summary>
        static void Answer(PBBaseMessage.Action action, Action<PBCommonResponse, PBBaseMessage> fill)
        {
            string name = action.ToString().Substring(0, 1).ToLower() + action.ToString().Substring(1);
            Client.Server.Answering = (request, reply) =>
            {
                if (request.action != action) return;
                object message = typeof(PBBaseMessage).GetProperty(name).GetValue(reply);
                fill((PBCommonResponse)message.GetType().GetProperty("commonResponse").GetValue(message), reply);
            };
        }

        /// <summary>The server's answer to the action: the buildings it changed.</summary>
        static void Answer(PBBaseMessage.Action action, params PBViewBuilding[] updated)
        {
            Answer(action, (common, reply) =>
            {
                common.update = new PBViewUpdate();
                common.update.buildings.AddRange(updated);
            });
        }

        static PBBaseMessage Wait(PBBaseMessage.Action action, int mark)
        {
            try
            {
                return Client.WaitFor(action, mark);
            }
            finally
            {
                Client.Server.Answering = null;
            }
        }

        [Fact]
        public void MainUIShowsThePlayersValues()
        {
            Start();
            DataSysUser user = Data<DataSysUser>(DataSysID.DS_USER);

            Assert.True(IsActive(GameFrameID.MainUIFrame));
            Assert.Equal(user.ViewUser.gold.ToString(), Shown(GameFrameID.MainUIFrame, "Values/Gold"));
            Assert.Equal(user.ViewUser.mojo.ToString(), Shown(GameFrameID.MainUIFrame, "Values/Mojo"));
            Assert.Equal("Player", Shown(GameFrameID.MainUIFrame, "Values/Name"));
            Assert.Equal((user.ViewUser.level + 1).ToString(), Shown(GameFrameID.MainUIFrame, "Values/UserLevel"));
            Assert.Equal(user.ViewUser.usedPopulation + "/" + user.GetMaxPopulation(), Shown(GameFrameID.MainUIFrame, "Values/Population"));
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void EnteringTheCityBuildsThePlayersBuildingsFromItsData()
        {
            BuildingState city = Start();

            // Each building of the city's data stands on the city's panel, with its model.
            foreach (PBViewBuilding data in Data<DataSysBuildings>(DataSysID.DS_BUILDINGS).BuildList)
            {
                LogicObj building = App.Game.LogicSceneMgr.GetObjByServerId(data.key);
                Assert.Equal(data.type, DataOf(building).BuildingData.type);
                Assert.Same(city.global, building.Go.transform.parent);
            }
            Assert.Equal(App.Game.LogicSceneMgr.GetMaxPopulation(), Data<DataSysUser>(DataSysID.DS_USER).GetMaxPopulation());
            Assert.NotEmpty(AstarPath.active.astarData.graphs);
            Assert.IsType<NormalCamAI>(App.Game.LogicSceneMgr.Camera.CameraAI);
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void UpgradeCountsDownThenItsHarvestRaisesTheLevel()
        {
            Start();
            LogicObj mine = Building(11);
            long key = mine.ServerId;
            Tap(mine);
            Menu("ButtonUpgrade");
            // The next level's name, cost and time, and the mine's gold per hour.
            Assert.Equal("building_goldmine", Shown(GameFrameID.BuildingUpgradeInfoFrame, "Name"));
            Assert.Equal("100", Shown(GameFrameID.BuildingUpgradeInfoFrame, "CostGold"));
            Assert.Equal("00:00:30", Shown(GameFrameID.BuildingUpgradeInfoFrame, "CostTime"));
            Assert.True(Frame(GameFrameID.BuildingUpgradeInfoFrame).Root.transform.Find("GoldmineGroup").gameObject.activeSelf);
            Answer(PBBaseMessage.Action.BuildingUpgrade, new PBViewBuilding { key = key, type = Goldmine, level = 0, status = 4, timeLeft = 2 });
            int mark = Client.ReceivedCount;

            PlayerInput.Tap("BuildingUpgradeInfoUI(Clone)/UpgradeBtn");
            PBBaseMessage upgrade = Wait(PBBaseMessage.Action.BuildingUpgrade, mark);

            Assert.Equal(key, upgrade.buildingUpgrade.request.key);
            Assert.False(IsActive(GameFrameID.BuildingUpgradeInfoFrame));
            Assert.Equal(4, Held(mine).status);
            Assert.IsType<SampleBuildingCountdownState>(mine.LogicObjStateMgr.currentState);

            // The city's clock counts the two seconds down; at the end the harvest is sent.
            Answer(PBBaseMessage.Action.BuildingHarvestUpgrade, new PBViewBuilding { key = key, type = Goldmine, level = 1, status = 0 });
            mark = Client.ReceivedCount;
            Client.RunUntil(() => Held(mine).timeLeft == 1);
            PBBaseMessage harvest = Wait(PBBaseMessage.Action.BuildingHarvestUpgrade, mark);

            Assert.Equal(key, harvest.buildingHarvestUpgrade.request.key);
            Assert.Equal(1, Held(mine).level);
            LogicObj upgraded = App.Game.LogicSceneMgr.GetObjByServerId(key);
            Assert.NotSame(mine, upgraded);
            Assert.Equal(1, DataOf(upgraded).BuildingData.level);
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void CountdownGoesOnPastABuildingWhoseTimeIsUp()
        {
            Start();
            // Mine 12 is upgrading with its time up (its harvest not yet answered); mine 13, after
            // it in the city's list, starts an upgrade of 2 s.
            Assert.Equal(4, Held(Building(12)).status);
            LogicObj counting = Building(13);
            Tap(counting);
            Menu("ButtonUpgrade");
            Answer(PBBaseMessage.Action.BuildingUpgrade, new PBViewBuilding { key = counting.ServerId, type = Goldmine, status = 4, timeLeft = 2 });
            int mark = Client.ReceivedCount;
            PlayerInput.Tap("BuildingUpgradeInfoUI(Clone)/UpgradeBtn");
            Wait(PBBaseMessage.Action.BuildingUpgrade, mark);
            mark = Client.ReceivedCount;

            PBBaseMessage harvest = Client.WaitFor(PBBaseMessage.Action.BuildingHarvestUpgrade, mark);

            Assert.Equal(0, Held(counting).timeLeft);
            Assert.Equal(counting.ServerId, harvest.buildingHarvestUpgrade.request.key);
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void HarvestOfAFullMineGivesTheGoldAndHidesTheNetWait()
        {
            Start();
            LogicObj mine = Building(14);
            Assert.IsType<SampleBuildingProduceCompleteState>(mine.LogicObjStateMgr.currentState);
            DataSysUser user = Data<DataSysUser>(DataSysID.DS_USER);
            int gold = user.ViewUser.gold;
            Answer(PBBaseMessage.Action.BuildingHarvest, (common, reply) =>
            {
                common.update = new PBViewUpdate();
                common.update.buildings.Add(new PBViewBuilding { key = mine.ServerId, type = Goldmine, status = 0, timeLeft = 0 });
                common.city = new PBViewUser { gold = gold + 60 };
            });
            int mark = Client.ReceivedCount;

            // The harvest button over the mine.
            UICamera.Tap(mine.Go.GetComponentInChildren<HarvestBtnClk>().gameObject);
            Assert.True(IsActive(GameFrameID.NetWaitFrame));
            PBBaseMessage harvest = Wait(PBBaseMessage.Action.BuildingHarvest, mark);

            Assert.Equal(mine.ServerId, harvest.buildingHarvest.request.key);
            Assert.False(IsActive(GameFrameID.NetWaitFrame));
            Assert.Equal(gold + 60, user.ViewUser.gold);
            Assert.Equal(60, user.HarvestGold);
            Assert.Equal("60", mine.Go.GetComponentInChildren<HarvestGoldNum>().GoldNum.text);
            Assert.IsType<SampleBuildingNormalState>(mine.LogicObjStateMgr.currentState);
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void SellAfterTheDialogRemovesTheBuildingAndPaysItsGold()
        {
            Start();
            // A totem of its own: the menu shows its sell button.
            LogicObj totem = Building(19);
            long key = totem.ServerId;
            DataSysUser user = Data<DataSysUser>(DataSysID.DS_USER);
            int gold = user.ViewUser.gold;
            Answer(PBBaseMessage.Action.BuildingSell, (common, reply) =>
            {
                common.delete = new PBViewDelete();
                common.delete.buildings.Add(new PBViewBuilding { key = key, type = Totem });
                common.city = new PBViewUser { gold = gold + 50 };
            });
            Tap(totem);
            int mark = Client.ReceivedCount;

            Menu("ButtonSellBuilding");
            Assert.True(IsActive(GameFrameID.CommonDialogFrame));
            PlayerInput.Tap("CommonDialogUI(Clone)/Btn1/Sure");
            PBBaseMessage sell = Wait(PBBaseMessage.Action.BuildingSell, mark);

            Assert.Equal(key, sell.buildingSell.request.key);
            Assert.Null(App.Game.LogicSceneMgr.GetObjByServerId(key));
            Assert.Null(Held(totem));
            Assert.Equal(gold + 50, user.ViewUser.gold);
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void SpeedUpForMojoEndsTheUpgradeAndHarvestsIt()
        {
            Start();
            LogicObj mine = Building(16);
            long key = mine.ServerId;
            DataSysUser user = Data<DataSysUser>(DataSysID.DS_USER);
            int mojo = user.ViewUser.mojo;
            Answer(PBBaseMessage.Action.SpeedUpBuilding, (common, reply) =>
            {
                common.update = new PBViewUpdate();
                common.update.buildings.Add(new PBViewBuilding { key = key, type = Goldmine, status = 4, timeLeft = 0 });
                common.city = new PBViewUser { mojo = mojo - 1 };
            });
            Tap(mine);
            int mark = Client.ReceivedCount;

            Menu("ButtonSpeedup");
            Assert.True(IsActive(GameFrameID.CommonDialogFrame));
            PlayerInput.Tap("CommonDialogUI(Clone)/Btn1/Sure");
            PBBaseMessage speedUp = Wait(PBBaseMessage.Action.SpeedUpBuilding, mark);
            PBBaseMessage harvest = Client.WaitFor(PBBaseMessage.Action.BuildingHarvestUpgrade, mark);

            Assert.Equal(key, speedUp.speedUpBuilding.request.key);
            Assert.Equal(mojo - 1, user.ViewUser.mojo);
            Assert.Equal(key, harvest.buildingHarvestUpgrade.request.key);
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void ProduceSendsTheQueuedTroopsAndStartsRecruiting()
        {
            Start();
            LogicObj barracks = Building(21);
            long key = barracks.ServerId;
            SoldierRecruitmentUnit unit = Data<DataSysSoldierRecruitment>(DataSysID.DS_SOLDIERRECRUITMENT).GetUnit(key);
            PBViewBuilding producing = new PBViewBuilding { key = key, type = Barracks, status = 2, timeLeft = 20 };
            producing.productions.Add(new PBViewBuilding.PBViewBuildingProduction { production = Soldier, productionCount = 2 });
            Answer(PBBaseMessage.Action.BuildingProduce, producing);
            DataSysUser user = Data<DataSysUser>(DataSysID.DS_USER);
            int gold = user.ViewUser.gold, population = user.ViewUser.usedPopulation;
            // The recruitment of the other barracks with a soldier queued, then its next button to
            // this one: the other's queue is dropped and gives its gold and population back.
            Tap(Building(20));
            Menu("ButtonFeature2");
            Hold("SoldierRecruitment(Clone)/Soldiers/Grid/SoldierItem(Clone)");
            PlayerInput.Tap("SoldierRecruitment(Clone)/Next");
            Assert.True(IsActive(GameFrameID.SoldierRecruitmentFrame));
            Assert.Empty(Data<DataSysSoldierRecruitment>(DataSysID.DS_SOLDIERRECRUITMENT).GetUnit(20).SoldierProduceInfos);
            Assert.Equal(gold, user.ViewUser.gold);
            Assert.Equal(population, user.ViewUser.usedPopulation);
            int mark = Client.ReceivedCount;

            // Two presses on the soldier's row, then OK.
            Hold("SoldierRecruitment(Clone)/Soldiers/Grid/SoldierItem(Clone)");
            Hold("SoldierRecruitment(Clone)/Soldiers/Grid/SoldierItem(Clone)");
            PlayerInput.Tap("SoldierRecruitment(Clone)/Group/Ok");
            PBBaseMessage produce = Wait(PBBaseMessage.Action.BuildingProduce, mark);

            PBProduceBuildingMessage.PBProduceBuilding sent = produce.buildingProduce.request.buildings.Single();
            Assert.Equal(key, sent.key);
            Assert.Equal(Soldier, sent.productions.Single().production);
            Assert.Equal(2, sent.productions.Single().productionCount);
            Assert.True(unit.BeginRecruit);
            Assert.Equal(2, Held(barracks).status);
            Assert.IsType<SampleBuildingProduceState>(barracks.LogicObjStateMgr.currentState);
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void RecruitQueuesNoMoreSoldiersThanTheGoldPaysFor()
        {
            Start();
            // The barracks that produces nothing.
            LogicObj barracks = Building(20);
            DataSysUser user = Data<DataSysUser>(DataSysID.DS_USER);
            int gold = user.ViewUser.gold;
            // Gold for one soldier (10, GameData.json).
            user.ViewUser.gold = 10;
            try
            {
                Tap(barracks);
                Menu("ButtonFeature2");

                // Two presses on the soldier's row: the second finds no gold left and offers gold.
                Hold("SoldierRecruitment(Clone)/Soldiers/Grid/SoldierItem(Clone)");
                Hold("SoldierRecruitment(Clone)/Soldiers/Grid/SoldierItem(Clone)");

                Assert.Equal(1, Data<DataSysSoldierRecruitment>(DataSysID.DS_SOLDIERRECRUITMENT).GetUnit(barracks.ServerId).SoldierProduceInfos.Single().ProduceNum);
                Assert.Equal("10", Shown(GameFrameID.SoldierRecruitmentFrame, "Group/TotalCostGold"));
                Assert.Equal(0, user.ViewUser.gold);
                if (IsActive(GameFrameID.ShopCountFrame)) PlayerInput.Tap("ShopCountUI(Clone)/Close");
                // Closing gives the reserved gold back.
                PlayerInput.Tap("SoldierRecruitment(Clone)/Close");
                Assert.Equal(10, user.ViewUser.gold);
                Assert.Empty(Client.Exceptions);
            }
            finally
            {
                user.ViewUser.gold = gold;
            }
        }

        [Fact]
        public void MoveInEditModeSendsTheBuildingsNewPlace()
        {
            Start();
            LogicObj mine = Building(17);
            ToEditMode(mine);
            Assert.IsType<SampleBuildingTransformingState>(mine.LogicObjStateMgr.currentState);
            // The main UI's closing sent the moves pending so far; their reply clears the pending
            // moves, so the drag waits for it.
            Client.RunUntil(() => App.HttpManager.State == HttpManagerBase.SendingState.Idle);
            Client.RunFrames(2);

            // With the camera looking down on a free corner of the ground, at (-30, 0, 6), the
            // finger drags the building to the middle of the screen; then edit mode is saved and
            // the building list opened, which sends the moves.
            App.Game.LogicSceneMgr.Camera.UnityCamera.transform.position = new Vector3(-30, 30, 6);
            App.Game.LogicSceneMgr.Camera.UnityCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
            Vector2 middle = new Vector2(Screen.width / 2, Screen.height / 2);
            Drag(middle + new Vector2(0, 40));
            Drag(middle);
            EditMode("BottomRight/ButtonSave");
            City();
            int mark = Client.ReceivedCount;
            OnMain("ButtonCreate");
            PBBaseMessage move = Client.WaitFor(PBBaseMessage.Action.MoveBuilding, mark);

            PBMoveBuildingMessage.PBMoveMessage sent = move.moveBuilding.request.buildings.Single();
            Assert.Equal(mine.ServerId, sent.key);
            Assert.Equal(-30, sent.centerX);
            Assert.Equal(6, sent.centerY);
            Assert.Equal(-30, Held(mine).centerX);
            Assert.Empty(Data<DataSysBuildings>(DataSysID.DS_BUILDINGS).TransformedBuildings);
            Assert.Empty(Client.Exceptions);
            PlayerInput.Tap("BuildingList(Clone)/Close");
        }

        [Fact]
        public void RowMoveFollowsASlowDragAndComesBackWithIt()
        {
            Start();
            LogicObj mine = Building(2);
            Vector3 start = mine.Go.transform.position;
            ToEditMode(mine);
            try
            {
                // With the camera 30 above the mine and looking down, the finger on the mine
                // shows the row button; in row mode it goes 100 pixels up the screen (4.8 units)
                // in steps of 10 (under a cell each), then down to 10 pixels below where it began
                // (0.5 units, under a cell).
                App.Game.LogicSceneMgr.Camera.UnityCamera.transform.position = start + new Vector3(0, 30, 0);
                App.Game.LogicSceneMgr.Camera.UnityCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
                Press(mine);
                EditMode("Bottom/ButtonSelectRow");
                Vector2 middle = new Vector2(Screen.width / 2, Screen.height / 2);
                for (int i = 0; i <= 10; i++) Drag(middle + new Vector2(0, 10 * i));

                Assert.Equal(start + new Vector3(0, 0, 4), mine.Go.transform.position);
                Assert.Equal(start.z + 4, Held(mine).centerY);
                for (int i = 9; i >= -1; i--) Drag(middle + new Vector2(0, 10 * i));
                Assert.Equal(start, mine.Go.transform.position);
                Assert.Empty(Client.Exceptions);
            }
            finally
            {
                EditMode("BottomLeft/ButtonCancel");
            }
            Assert.Equal(start, mine.Go.transform.position);
        }

        [Fact]
        public void BoxTakesTheBuildingsOffTheGroundAndHoldsTheSave()
        {
            Start();
            LogicObj mine = Building(18), other = Building(15);
            ToEditMode(mine);
            try
            {
                // The finger on a building shows the box button; with the boxing kept on, the next
                // building pressed goes to the box at once.
                Press(mine);
                EditMode("Bottom/ButtonToBox");
                EditMode("Bottom/ButtonContinueToBox");
                Press(other);
                EditMode("BottomRight/ButtonSave");
                Client.RunFrames(1);

                Assert.Equal(new[] { mine, other }, Data<DataSysBuildings>(DataSysID.DS_BUILDINGS).ObjsInBag);
                Assert.Equal(new[] { "building_goldmine", "building_goldmine" }, Rows(GameFrameID.CityMainUIFrame, "Camera/Anchor/Panel/Box/Grid").Select(row => Label(row.Find("Name"))));
                Assert.IsType<SampleBuildingToBagState>(other.LogicObjStateMgr.currentState);
                // Saving waits for the box to be emptied: edit mode stays.
                Assert.True(IsActive(GameFrameID.CityMainUIFrame));
                Assert.Empty(Client.Exceptions);
            }
            finally
            {
                EditMode("BottomLeft/ButtonCancel");
            }
            Assert.Empty(Data<DataSysBuildings>(DataSysID.DS_BUILDINGS).ObjsInBag);
        }

        [Fact]
        public void PlaceFromTheListSendsTheNewBuildingAndStartsItsConstruction()
        {
            Start();
            const string Ok = "BuildingMenuCreate(Clone)/Camera/Anchor/Panel/MenuPos/";
            // The resource buildings' tab, then the warehouse's item (none built of 1): the building
            // is shown where it fits, with the placing menu once the camera is there.
            Func<LogicObj> pick = () =>
            {
                OnMain("ButtonCreate");
                PlayerInput.Tap("BuildingList(Clone)/TabBarrack");
                Client.RunFrames(3);
                Transform item = Rows(GameFrameID.BuildingListFrame, "Scroll/Grid").Single(row => Label(row.Find("nameLabel")) == "building_warehouse");
                Assert.Equal("0/1", Label(item.Find("Count/CountLabel")));
                UICamera.Tap(item.gameObject);
                Assert.False(IsActive(GameFrameID.BuildingListFrame));
                Client.RunUntil(() => GameObject.Find("/" + Ok + "ButtonCreateOk") != null);
                // The camera's move to the building.
                Client.RunFrames(150);
                return ((CreateBuildingOperation)App.Game.LogicSceneMgr.OperationMgr).createdObj;
            };
            LogicObj cancelled = pick();
            PlayerInput.Tap(Ok + "ButtonCreateCancel");
            Client.RunFrames(2);
            Assert.Null(App.Game.LogicSceneMgr.GetObj(cancelled.Guid));
            Assert.IsType<BuildingOperationMgr>(App.Game.LogicSceneMgr.OperationMgr);
            City();

            LogicObj placed = pick();
            Assert.IsType<SampleBuildingCreatingState>(placed.LogicObjStateMgr.currentState);
            Vector3 at = placed.Go.transform.position;
            Answer(PBBaseMessage.Action.CreateBuilding, (common, reply) =>
            {
                common.create = new PBViewCreate();
                common.create.buildings.Add(new PBViewBuilding { key = nextKey, type = Warehouse, status = 1, timeLeft = 30, centerX = at.x, centerY = at.z });
            });
            int mark = Client.ReceivedCount;
            PlayerInput.Tap(Ok + "ButtonCreateOk");
            PBBaseMessage create = Wait(PBBaseMessage.Action.CreateBuilding, mark);

            Assert.Equal(Warehouse, create.createBuilding.request.type);
            Assert.Equal(at.x, create.createBuilding.request.centX);
            Assert.Equal(at.z, create.createBuilding.request.centY);
            Assert.Equal(nextKey++, placed.ServerId);
            Assert.Equal(1, Held(placed).status);
            Assert.IsType<SampleBuildingCountdownState>(placed.LogicObjStateMgr.currentState);
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void BuildingListsThirdTabShowsTheDecorations()
        {
            Start();
            OnMain("ButtonCreate");

            PlayerInput.Tap("BuildingList(Clone)/TabOrnament");
            Client.RunFrames(3);

            Assert.Equal(new[] { "building_totem" }, Rows(GameFrameID.BuildingListFrame, "Scroll/Grid").Select(row => Label(row.Find("nameLabel"))));
            Assert.True(Frame(GameFrameID.BuildingListFrame).Root.transform.Find("TabOrnament").GetComponent<UIToggle>().value);
            PlayerInput.Tap("BuildingList(Clone)/Close");
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void CageDispatchSendsThePrisonerToWork()
        {
            Start();
            // A cage holding a prisoner, idle.
            LogicObj cage = Building(23);
            PBViewBuilding working = new PBViewBuilding { key = cage.ServerId, type = Cage, status = 2, timeLeft = 60, slave = 7 };
            Answer(PBBaseMessage.Action.BuildingProduce, working);
            Tap(cage);
            int mark = Client.ReceivedCount;

            Menu("ButtonFeature2");
            PBBaseMessage produce = Wait(PBBaseMessage.Action.BuildingProduce, mark);

            PBProduceBuildingMessage.PBProduceBuilding sent = produce.buildingProduce.request.buildings.Single();
            Assert.Equal(cage.ServerId, sent.key);
            Assert.Empty(sent.productions);
            Assert.Equal(2, Held(cage).status);
            Assert.IsType<SampleBuildingProduceState>(cage.LogicObjStateMgr.currentState);
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void CageReleaseFreesThePrisoner()
        {
            Start();
            LogicObj cage = Building(24);
            Answer(PBBaseMessage.Action.CageReleaseSlave, new PBViewBuilding { key = cage.ServerId, type = Cage, status = 0, slave = 0 });
            Tap(cage);
            int mark = Client.ReceivedCount;

            Menu("ButtonFeature3");
            PBBaseMessage release = Wait(PBBaseMessage.Action.CageReleaseSlave, mark);

            Assert.Equal(cage.ServerId, release.cageReleaseSlave.request.buildingId);
            Assert.Equal(0, Held(cage).slave);
            Assert.False(DataOf(cage).Slave.Go.activeSelf);
            Assert.IsType<SampleBuildingNormalState>(cage.LogicObjStateMgr.currentState);
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void CageInfoShowsThePrisonerAndTheTimeToRelease()
        {
            Start();
            LogicObj cage = Building(25);
            Tap(cage);

            Menu("ButtonFeature4");

            Assert.Equal("Prisoner", Shown(GameFrameID.CageInfoFrame, "Name"));
            long release = Held(cage).slaveRelease;
            Assert.Equal(SysUtil.SecToStr(release), Shown(GameFrameID.CageInfoFrame, "LeftTime"));
            // A second later, on the view's own clock.
            Client.RunFrames(31);
            Assert.Equal(SysUtil.SecToStr(release - 1), Shown(GameFrameID.CageInfoFrame, "LeftTime"));
            PlayerInput.Tap("CageInfoUI(Clone)/Close");
            Assert.False(IsActive(GameFrameID.CageInfoFrame));
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void DecorationShowsItsAbilityInItsInfoAndItsUpgrade()
        {
            Start();
            LogicObj totem = Building(26);
            Tap(totem);

            // The info button: the totem's ability at its level (GameData.json's decoDisplayConf).
            Menu("ButtonFeature");
            Assert.Equal("building_totem", Shown(GameFrameID.DecoBuildingInfoFrame, "TitleLabel"));
            Transform row = Rows(GameFrameID.DecoBuildingInfoFrame, "Scroll/Grid").Single();
            Assert.Equal("attr_attack", Label(row.Find("AttrNameLabel")));
            Assert.Equal("+5", Label(row.Find("AttrValueLabel")));
            PlayerInput.Tap("DecoBuildingInfoUI(Clone)/Close");
            Assert.False(IsActive(GameFrameID.DecoBuildingInfoFrame));

            // The upgrade button: the ability now and at the next level.
            Tap(totem);
            Menu("ButtonUpgrade");
            Assert.Equal("attr_attack", Shown(GameFrameID.BuildingUpgradeInfoFrame, "GoldTitle"));
            Assert.Equal("+5", Shown(GameFrameID.BuildingUpgradeInfoFrame, "HouseGroup/PopulationCurValue"));
            Assert.Equal("+10", Shown(GameFrameID.BuildingUpgradeInfoFrame, "HouseGroup/PopulationNextValue"));
            PlayerInput.Tap("BuildingUpgradeInfoUI(Clone)/Close");
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void CastleDefenseShowsTheHomeAndItsDispatchRecallsATroop()
        {
            Start();
            LogicObj castle = Building(1);
            Answer(PBBaseMessage.Action.CageGetHelpOtherLayout, (common, reply) =>
            {
                reply.cageGetHelpOtherLayout.response.helpLayout.Add(new PBViewHelpLayout { id = 3, friendName = "Friend", leftTime = 600, income = 40 });
                reply.cageGetHelpOtherLayout.response.helpLayout.Add(new PBViewHelpLayout { id = 4, friendName = "Other friend", leftTime = 300 });
            });
            Tap(castle);

            // The city defence of a castle that is not burning: the home's defence (the login's).
            Menu("ButtonFeature3");
            Assert.True(IsActive(GameFrameID.CityDefenseFrame));
            Assert.Equal("Player", Shown(GameFrameID.CityDefenseFrame, "MyName"));

            int mark = Client.ReceivedCount;
            PlayerInput.Tap("CityDefenseUI(Clone)/MyDispatch");
            PBBaseMessage dispatch = Wait(PBBaseMessage.Action.CageGetHelpOtherLayout, mark);
            Assert.False(dispatch.cageGetHelpOtherLayout.request.isIncome);
            List<Transform> rows = Rows(GameFrameID.DispatchTroopsFrame, "TroopGrid");
            Assert.Equal(new[] { "Friend", "Other friend" }, rows.Select(row => Label(row.Find("Name"))));
            Assert.Equal("00:10:00", Label(rows[0].Find("LeftTimeGroup/LeftTime")));
            Answer(PBBaseMessage.Action.CageFriendCancelLayout, (common, reply) => reply.cageFriendCancelLayout.response.helpLayout.Add(new PBViewHelpLayout { id = 4, friendName = "Other friend", leftTime = 290 }));
            mark = Client.ReceivedCount;

            // The first troop's recall button.
            PlayerInput.Tap("MyDispatchUI(Clone)/TroopGrid/DispatchTroopsItem(Clone)/Button");
            PBBaseMessage recall = Wait(PBBaseMessage.Action.CageFriendCancelLayout, mark);

            Assert.Equal(3, recall.cageFriendCancelLayout.request.id);
            Assert.Equal(4, Data<DataSysWarrior>(DataSysID.DS_WARRIOR).MyDispatch.Single().id);
            Assert.Equal("Other friend", Label(Rows(GameFrameID.DispatchTroopsFrame, "TroopGrid").Single().Find("Name")));
            PlayerInput.Tap("MyDispatchUI(Clone)/Close");
            PlayerInput.Tap("CityDefenseUI(Clone)/Close");
            Assert.False(IsActive(GameFrameID.CityDefenseFrame));
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void CastleListsTheSoldiersAtHomeFromTheCrusade()
        {
            Start();
            DataSysUser user = Data<DataSysUser>(DataSysID.DS_USER);
            PBViewCrusade before = user.ViewUser.crusade;
            BuildingMenuSelectFrame menu = (BuildingMenuSelectFrame)Frame(GameFrameID.BuildingMenuSelectFrame);
            // A crusade not started: the soldiers shown are the regular army's.
            user.ViewUser.crusade = new PBViewCrusade();
            try
            {
                // The tap on the city's command post (a hit the stand-in's physics does not make)
                // shows its menu; its crusade button flies to the crusade's field.
                MainUIFrame.Instance.SelectBuildingState();
                App.Game.GUIFrameMgr.Active(menu.ID);
                menu.ShowCrusadeSelect();
                Menu("ButtonFeature");
                Client.RunUntil(() => IsActive(GameFrameID.CrusadeFrame) && !IsActive(GameFrameID.FadingFrame));

                // The crusade's army button opens the castle on the regular army's tab: the
                // player's one soldier type (10 of them, at level 1), then empty slots up to ten.
                PlayerInput.Tap("AirWarUI(Clone)/BottomLeft/Army");
                List<Transform> rows = Rows(GameFrameID.CastleFrame, "SoldierScroll/Grid");
                Assert.Equal(10, rows.Count);
                Assert.Equal("10", Label(rows[0].Find("NumIcon/NumLabel")));
                Assert.Equal("Lv2", Label(rows[0].Find("LvIcon/LevelLabel")));
                Assert.Equal("", Label(rows[1].Find("NameLabel")));
                Assert.Equal((int)ArmyType.RegularArmy, CastleFrame.Instance.CurrentTab);
                PlayerInput.Tap("CastleUI(Clone)/Close");
                Assert.False(CastleFrame.Instance.IsActive);
                Assert.Empty(Client.Exceptions);
            }
            finally
            {
                if (IsActive(GameFrameID.CrusadeFrame)) PlayerInput.Tap("AirWarUI(Clone)/Quit");
                Client.RunUntil(() => !IsActive(GameFrameID.CrusadeFrame) && !IsActive(GameFrameID.FadingFrame));
                menu.CancelCrusadeSelectIfNeeded();
                user.ViewUser.crusade = before;
            }
        }

        [Fact]
        public void ExpansionFightWonFromTheMonsterRaisesTheCityAndShowsItsHintBackInTheCity()
        {
            Start();
            DataSysUser user = Data<DataSysUser>(DataSysID.DS_USER);
            int cityLevel = user.ViewUser.cityLevel;
            try
            {
                // The button over the expansion's monster, which stands in the city: the five fights
                // of the next expansion (GameData.json), the player at the first.
                PlayerInput.Tap("TopMenuUI(Clone)/Camera/Anchor/Panel/MenuPos");
                Assert.Equal("enlarge_2_1", Shown(GameFrameID.ExpandTerrainFrame, "Camera/Anchor/Panel/Desc"));
                Assert.True(Frame(GameFrameID.ExpandTerrainFrame).Root.transform.Find("Camera/Anchor/Panel/guanka2/Icon").gameObject.activeSelf);

                // The first fight's monster, then the hero prepare's heroes and fight button.
                PlayerInput.Tap("ExpandTerrainUI(Clone)/Camera/Anchor/Panel/guanka1");
                AdventureTests.ChooseHero();
                AdventureTests.BattleScene();
                Answer(PBBaseMessage.Action.EnlargeCityPrepare, (common, reply) => reply.enlargeCityPrepare.response.playback = AdventureTests.Playback());
                int mark = Client.ReceivedCount;
                PlayerInput.Tap("FightHeroPrepareUI(Clone)/FightButton");
                Wait(PBBaseMessage.Action.EnlargeCityPrepare, mark);
                Assert.False(IsActive(GameFrameID.ExpandTerrainFrame));
                // The fight, won: the server raises the city, the player at the next expansion's first fight.
                Answer(PBBaseMessage.Action.EnlargeCityFight, (common, reply) =>
                {
                    common.city = new PBViewUser { cityLevel = cityLevel + 1, enlargeProgress = 1 };
                    reply.enlargeCityFight.response.summary = new PBBattleSummaryMessage { leftWin = true };
                    reply.enlargeCityFight.response.reward.Add(new PBViewReward { type = (int)GlobalType.Gold, count = 500 });
                });
                mark = Client.ReceivedCount;
                AdventureTests.FightOnTheField();
                PBBaseMessage fight = Wait(PBBaseMessage.Action.EnlargeCityFight, mark);
                AdventureTests.LeaveBattle();

                Assert.Equal(cityLevel, fight.enlargeCityFight.request.cityLevel);
                Assert.Equal(1, fight.enlargeCityFight.request.enlargeProgress);
                Assert.Equal(PBEnlargeCityFightMessage.PBResultType.WIN, fight.enlargeCityFight.request.type);
                Assert.Equal(new List<int> { (int)GlobalType.Gold, 500, 0 }, BattleResultFrame.rewards);
                Assert.Equal(cityLevel + 1, user.ViewUser.cityLevel);
                Assert.Equal("enlarge_2_done", Shown(GameFrameID.ExpandTerrainWinFrame, "Camera/Anchor/Panel/DescLabel"));
                PlayerInput.Tap("ExpandTerrainWinUI(Clone)/Camera/Anchor/Panel/Close");
                Assert.False(IsActive(GameFrameID.ExpandTerrainWinFrame));
                Assert.Empty(Client.Exceptions);
            }
            finally
            {
                // The other tests' city stays at its level, with its first expansion fight to come.
                user.ViewUser.cityLevel = user.OriCityLevel = cityLevel;
                user.ViewUser.enlargeProgress = 1;
            }
        }

        [Fact]
        public void VisitShowsTheVisitedCityAndPlayersHeroesThenHomeTheOwnCity()
        {
            Start();
            int own = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_BUILDING).Count;
            PBViewUserSimple neighbour = new PBViewUserSimple { id = 9, userId = 9, name = "Neighbour" };

            // The friends' view, its nearby players, and the neighbour's row: his panel.
            OnMain("ButtonFriends");
            Answer(PBBaseMessage.Action.GetRandomUser, (common, reply) => reply.getRandomUser.response.users.Add(neighbour));
            int mark = Client.ReceivedCount;
            PlayerInput.Tap("FriendsUI(Clone)/Tabs/Around");
            Wait(PBBaseMessage.Action.GetRandomUser, mark);
            Answer(PBBaseMessage.Action.GetFriendPannel, (common, reply) => reply.getFriendPannel.response.user = neighbour);
            mark = Client.ReceivedCount;
            PlayerInput.Tap("FindFriendUI(Clone)/Anchor/Panel/Players/Grid/Item(Clone)");
            Wait(PBBaseMessage.Action.GetFriendPannel, mark);
            // The panel's visit button: the server gives his city (a castle, at city level 2).
            Answer(PBBaseMessage.Action.VisitUser, (common, reply) =>
            {
                reply.visitUser.response.user = neighbour;
                reply.visitUser.response.cityLevel = 2;
                reply.visitUser.response.building.Add(new PBViewBuilding { key = 1, type = (int)GlobalType.Castle, level = 1 });
            });
            mark = Client.ReceivedCount;
            PlayerInput.Tap("PlayerInteractionUI(Clone)/BtnVisit");
            PBBaseMessage visit = Wait(PBBaseMessage.Action.VisitUser, mark);
            Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is ViewOtherState);

            Assert.Equal(9, visit.visitUser.request.userId);
            Assert.Equal("Neighbour", Shown(GameFrameID.VisitUserMainGUIFrame, "Name"));
            LogicObj visited = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_REMOTEBUILDING).Single();
            Assert.Equal((int)GlobalType.Castle, ((RemoteBuildingDataComp)visited.GetComp(LogicObjCompID.COMPID_REMOTEBUILDINGDATA)).CreateType);
            PlayerInput.Tap("VisitUserMainUI(Clone)/OtherHero");
            Assert.True(IsActive(GameFrameID.HeroToBattleFrame));
            Assert.True(HeroToBattleFrame.Instance.ViewOthersHeros);
            PlayerInput.Tap("HeroToBattleUI(Clone)/Close");
            Assert.False(IsActive(GameFrameID.HeroToBattleFrame));
            HeroToBattleFrame.Instance.ViewOthersHeros = false;

            // Back home: the city state builds the player's city again.
            PlayerInput.Tap("VisitUserMainUI(Clone)/ToHome");
            Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is BuildingState);
            Client.RunFrames(2);

            Assert.Equal(own, App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_BUILDING).Count);
            Assert.Empty(App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_REMOTEBUILDING));
            Assert.True(IsActive(GameFrameID.MainUIFrame));
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void TavernTakesTheCameraToItsView()
        {
            Start();
            LogicObj tavern = App.Game.LogicSceneMgr.GetFirstBuildingByType((int)GlobalType.HeroTavern);
            Tap(tavern);

            // The tavern's menu button: the camera eases down to its view of the tavern in 0.5 s.
            Menu("ButtonFeature");
            Client.RunFrames(20);

            Vector3 camera = App.Game.LogicSceneMgr.Camera.UnityCamera.transform.position;
            Assert.True(tavern.Go.transform.position + new Vector3(-2, 6, 8) == camera, camera.ToString());
            PlayerInput.Tap("BistroUI(Clone)/NormalRoot/Root/Close");
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void GoldfingerForMojoShowsTheGoldGained()
        {
            Start();
            Answer(PBBaseMessage.Action.useGoldenFinger, (common, reply) => reply.useGoldenFinger.response.golds.Add(new PBUseGoldenFingerMessage.PBGoldInfo { gold = 300, multiple = 2 }));
            // The main view's gold: the goldfinger, as the shop sells it (GameData.json).
            PlayerInput.Tap("MainUI(Clone)/Values/Gold");
            Assert.Equal("item_50000007", Shown(GameFrameID.GoldfingerInfoFrame, "Name"));
            Assert.Equal("10", Shown(GameFrameID.GoldfingerInfoFrame, "DiamondNum"));
            int mark = Client.ReceivedCount;

            PlayerInput.Tap("GoldfingerInfoUI(Clone)/Use");
            PBBaseMessage use = Wait(PBBaseMessage.Action.useGoldenFinger, mark);

            Assert.Equal(1, use.useGoldenFinger.request.count);
            GoldfingerInfoFrame frame = (GoldfingerInfoFrame)Frame(GameFrameID.GoldfingerInfoFrame);
            Assert.Equal(300, frame.GoldTotal);
            Assert.Equal(2, frame.Times);
            Assert.True(frame.Root.transform.Find("GoldTimes").gameObject.activeSelf);
            PlayerInput.Tap("GoldfingerInfoUI(Clone)/Close");
            Assert.False(IsActive(GameFrameID.GoldfingerInfoFrame));
            Assert.Empty(Client.Exceptions);
        }

        [Fact]
        public void TapOnAHeroWalkingInTheCityPlaysAnActionWithItsDust()
        {
            Start();
            // A hero out of the tavern, walking the city (HeroWandering sends one after a few seconds).
            List<LogicObj> walkers = null;
            Func<LogicObj> walking = () => (walkers = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_AVATAR).Where(o => o.Go != null).ToList())
                .FirstOrDefault(o => o.GetComponent<WanderWarriorComp>() is WanderWarriorComp w && w.warriorType != 0);
            Camera camera = App.Game.LogicSceneMgr.Camera.UnityCamera;
            Func<LogicObj, Vector3> screen = o => camera.WorldToScreenPoint(o.Go.GetComponent<BoxCollider>().bounds.center);
            // At rest, with no other walker (a worker) on the line from the camera to it, which the tap would reach instead.
            Client.RunUntil(() => walking() is LogicObj h && (h.LogicObjStateMgr.currentState is AvatarIdleState || h.LogicObjStateMgr.currentState is AvatarFollowBuildingState)
                && walkers.All(o => o == h || !(o.Go.GetComponent<BoxCollider>() is BoxCollider c && c.Raycast(camera.ScreenPointToRay(screen(h)), out _, 1000f))), 20);
            LogicObj hero = walking();

            // The finger's tap where the city's camera shows the hero.
            Vector3 at = screen(hero);
            App.InputMgr.ActionMgr.Dispatch(new IA_OnePointClick { pos = new Vector2(at.x, at.y) });

            Assert.Contains(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "fxs008(Clone)" && t.position == hero.Go.transform.position);
            Assert.Empty(Client.Exceptions);
        }
    }
}
