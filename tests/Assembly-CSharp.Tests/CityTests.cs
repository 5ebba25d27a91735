using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using config;
using LittleEmpire2;
using LittleEmpire2.Base.Network.Http;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.LogicObjs.RemoteBuilding;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.UI;
using rpc;
using UnityEngine;
using view;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The city's jobs, from the messages their buttons send to the city's frames on, through the
    /// server stand-in and the reply path to what the client holds.
    /// </summary>
    public class CityTests
    {
        const int Goldmine = 10000002, Totem = 10100013, Warehouse = 10000004, Barracks = 10000008, Cage = 10000024, Soldier = 21000001, Goldfinger = 50000007;
        static long nextKey = 500;

        static GameClient Client
        {
            get { return GameClient.Shared; }
        }

        static T Data<T>(int id) where T : DataSys
        {
            return (T)App.Game.DataSysMgr.GetDataSys(id);
        }

        /// <summary>
        /// The city state as BuildingState.Enter built it, back in its normal operation mode once
        /// its camera has settled (a test may have left another).
        /// </summary>
        static BuildingState City()
        {
            GameClient client = Client;
            BuildingState city = (BuildingState)App.Game.GameStateMgr.ActiveState;
            client.Exceptions.Clear();
            if (!(App.Game.LogicSceneMgr.OperationMgr is BuildingOperationMgr)) city.ToNormalOperation();
            NormalCamAI view = (NormalCamAI)App.Game.LogicSceneMgr.Camera.CameraAI;
            client.RunUntil(() => !view.ChangeViewBegin && (view.CameraSurroundState == NormalCamAI.SurroundState.NotSurrounding || view.CameraSurroundState == NormalCamAI.SurroundState.Pause));
            return city;
        }

        /// <summary>
        /// A building of the player's city, by its key in the server's data (GameData.json), as
        /// BuildingState.InitBuildings created it.
        /// </summary>
        static LogicObj Building(long key)
        {
            City();
            return App.Game.LogicSceneMgr.GetObjByServerId(key);
        }

        // What the server's replies set is private to the program.
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        static object Get(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            object owner = target is Type ? null : target;
            FieldInfo field = type.GetField(name, Any);
            return field != null ? field.GetValue(owner) : type.GetProperty(name, Any).GetValue(owner);
        }

        static GUIFrame Frame(GameFrameID id)
        {
            return App.Game.GUIFrameMgr.GetFrame((int)id);
        }

        /// <summary>The tap on a building, once the operation mode's ray found it.</summary>
        static void Tap(LogicObj building)
        {
            ((BuildingOperationMgr)App.Game.LogicSceneMgr.OperationMgr).SelectBuilding(building);
        }

        /// <summary>A tap on the button of the building menu that a building's tap opened.</summary>
        static void Menu(string button)
        {
            string path = "BuildingMenuSelect(Clone)/Camera/Anchor/Panel/MenuPos/" + button;
            Assert.NotNull(GameObject.Find("/" + path));
            PlayerInput.Tap(path);
        }

        /// <summary>A tap on a button of the edit mode's view.</summary>
        static void EditMode(string button)
        {
            string path = "CityMainUI(Clone)/Camera/Anchor/Panel/" + button;
            Assert.NotNull(GameObject.Find("/" + path));
            PlayerInput.Tap(path);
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

        /// <summary>The text of a label of a frame's view.</summary>
        static string Shown(GameFrameID id, string path)
        {
            return Frame(id).Root.transform.Find(path).GetComponent<UILabel>().text;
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

        /// <summary>A second of the city scene's clock (TimeCtl) on the buildings' countdowns.</summary>
        static void Second()
        {
            Data<DataSysBuildings>(DataSysID.DS_BUILDINGS).UpdataPerSec(1);
            Client.RunFrames(2);
        }

        static PBViewBuilding Held(LogicObj building)
        {
            return Data<DataSysBuildings>(DataSysID.DS_BUILDINGS).GetBuildingDataById(building.ServerId);
        }

        /// <summary>
        /// The server's answer to the action: the test fills the reply's common response and
        /// response.
        /// </summary>
        static void Answer(PBBaseMessage.Action action, Action<PBCommonResponse, PBBaseMessage> fill)
        {
            string name = action.ToString().Substring(0, 1).ToLower() + action.ToString().Substring(1);
            Client.Server.Answering = (request, reply) =>
            {
                if (request.action == action) fill((PBCommonResponse)Get(Get(reply, name), "commonResponse"), reply);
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
            GameClient client = Client;
            City();
            DataSysUser user = Data<DataSysUser>(DataSysID.DS_USER);

            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.MainUIFrame));
            Assert.Equal(user.ViewUser.gold.ToString(), Shown(GameFrameID.MainUIFrame, "Values/Gold"));
            Assert.Equal(user.ViewUser.mojo.ToString(), Shown(GameFrameID.MainUIFrame, "Values/Mojo"));
            Assert.Equal("Player", Shown(GameFrameID.MainUIFrame, "Values/Name"));
            Assert.Equal((user.ViewUser.level + 1).ToString(), Shown(GameFrameID.MainUIFrame, "Values/UserLevel"));
            Assert.Equal(user.ViewUser.usedPopulation + "/" + user.GetMaxPopulation(), Shown(GameFrameID.MainUIFrame, "Values/Population"));
            Assert.Empty(client.Exceptions);
        }

        [Fact]
        public void EnteringTheCityBuildsThePlayersBuildingsFromItsData()
        {
            BuildingState city = City();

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
        }

        [Fact]
        public void UpgradeCountsDownThenItsHarvestRaisesTheLevel()
        {
            GameClient client = Client;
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
            int mark = client.ReceivedCount;

            PlayerInput.Tap("BuildingUpgradeInfoUI(Clone)/UpgradeBtn");
            PBBaseMessage upgrade = Wait(PBBaseMessage.Action.BuildingUpgrade, mark);

            Assert.Equal(key, upgrade.buildingUpgrade.request.key);
            Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BuildingUpgradeInfoFrame));
            Assert.Equal(4, Held(mine).status);
            Assert.IsType<SampleBuildingCountdownState>(mine.LogicObjStateMgr.currentState);

            Answer(PBBaseMessage.Action.BuildingHarvestUpgrade, new PBViewBuilding { key = key, type = Goldmine, level = 1, status = 0 });
            mark = client.ReceivedCount;
            Second();
            Assert.Equal(1, Held(mine).timeLeft);
            Second();
            PBBaseMessage harvest = Wait(PBBaseMessage.Action.BuildingHarvestUpgrade, mark);

            Assert.Equal(key, harvest.buildingHarvestUpgrade.request.key);
            Assert.Equal(1, Held(mine).level);
            LogicObj upgraded = App.Game.LogicSceneMgr.GetObjByServerId(key);
            Assert.NotSame(mine, upgraded);
            Assert.Equal(1, DataOf(upgraded).BuildingData.level);
            Assert.Empty(client.Exceptions);
        }

        [Fact]
        public void CountdownGoesOnPastABuildingWhoseTimeIsUp()
        {
            GameClient client = Client;
            // Mine 12 is upgrading with its time up (its harvest not yet answered); mine 13, after
            // it in the city's list, starts an upgrade of 2 s.
            Assert.Equal(4, Held(Building(12)).status);
            LogicObj counting = Building(13);
            Tap(counting);
            Menu("ButtonUpgrade");
            Answer(PBBaseMessage.Action.BuildingUpgrade, new PBViewBuilding { key = counting.ServerId, type = Goldmine, status = 4, timeLeft = 2 });
            int mark = client.ReceivedCount;
            PlayerInput.Tap("BuildingUpgradeInfoUI(Clone)/UpgradeBtn");
            Wait(PBBaseMessage.Action.BuildingUpgrade, mark);
            mark = client.ReceivedCount;

            Second();
            Second();
            PBBaseMessage harvest = client.WaitFor(PBBaseMessage.Action.BuildingHarvestUpgrade, mark);

            Assert.Equal(0, Held(counting).timeLeft);
            Assert.Equal(counting.ServerId, harvest.buildingHarvestUpgrade.request.key);
        }

        [Fact]
        public void HarvestOfAFullMineGivesTheGoldAndHidesTheNetWait()
        {
            GameClient client = Client;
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
            int mark = client.ReceivedCount;

            // The harvest button over the mine.
            client.Send(new HarvestMsg("HarvestMsg") { Building = mine });
            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.NetWaitFrame));
            PBBaseMessage harvest = Wait(PBBaseMessage.Action.BuildingHarvest, mark);

            Assert.Equal(mine.ServerId, harvest.buildingHarvest.request.key);
            Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.NetWaitFrame));
            Assert.Equal(gold + 60, user.ViewUser.gold);
            Assert.Equal(60, user.HarvestGold);
            Assert.Equal("60", mine.Go.GetComponentInChildren<HarvestGoldNum>().GoldNum.text);
            Assert.Equal(0, Held(mine).timeLeft);
            Assert.IsType<SampleBuildingNormalState>(mine.LogicObjStateMgr.currentState);
            Assert.Empty(client.Exceptions);
        }

        [Fact]
        public void SellAfterTheDialogRemovesTheBuildingAndPaysItsGold()
        {
            GameClient client = Client;
            // A totem of its own: the menu shows its sell button.
            LogicObj mine = Building(19);
            long key = mine.ServerId;
            DataSysUser user = Data<DataSysUser>(DataSysID.DS_USER);
            int gold = user.ViewUser.gold;
            Answer(PBBaseMessage.Action.BuildingSell, (common, reply) =>
            {
                common.delete = new PBViewDelete();
                common.delete.buildings.Add(new PBViewBuilding { key = key, type = Totem });
                common.city = new PBViewUser { gold = gold + 50 };
            });
            Tap(mine);
            int mark = client.ReceivedCount;

            Menu("ButtonSellBuilding");
            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CommonDialogFrame));
            client.Send(new GUIMsg("CommonDialogSure"));
            PBBaseMessage sell = Wait(PBBaseMessage.Action.BuildingSell, mark);

            Assert.Equal(key, sell.buildingSell.request.key);
            Assert.Null(App.Game.LogicSceneMgr.GetObjByServerId(key));
            Assert.Null(Held(mine));
            Assert.Equal(gold + 50, user.ViewUser.gold);
            Assert.Empty(client.Exceptions);
        }

        [Fact]
        public void SpeedUpForMojoEndsTheUpgradeAndHarvestsIt()
        {
            GameClient client = Client;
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
            int mark = client.ReceivedCount;

            Menu("ButtonSpeedup");
            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CommonDialogFrame));
            client.Send(new GUIMsg("CommonDialogSure"));
            PBBaseMessage speedUp = Wait(PBBaseMessage.Action.SpeedUpBuilding, mark);
            PBBaseMessage harvest = client.WaitFor(PBBaseMessage.Action.BuildingHarvestUpgrade, mark);

            Assert.Equal(key, speedUp.speedUpBuilding.request.key);
            Assert.Equal(mojo - 1, user.ViewUser.mojo);
            Assert.Equal(key, harvest.buildingHarvestUpgrade.request.key);
            Assert.Empty(client.Exceptions);
        }

        [Fact]
        public void ProduceSendsTheQueuedTroopsAndStartsRecruiting()
        {
            GameClient client = Client;
            LogicObj barracks = Building(21);
            long key = barracks.ServerId;
            SoldierRecruitmentUnit unit = Data<DataSysSoldierRecruitment>(DataSysID.DS_SOLDIERRECRUITMENT).GetUnit(key);
            PBViewBuilding producing = new PBViewBuilding { key = key, type = Barracks, status = 2, timeLeft = 20 };
            producing.productions.Add(new PBViewBuilding.PBViewBuildingProduction { production = Soldier, productionCount = 2 });
            Answer(PBBaseMessage.Action.BuildingProduce, producing);
            Tap(barracks);
            Menu("ButtonFeature2");
            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.SoldierRecruitmentFrame));
            int mark = client.ReceivedCount;

            // Two taps on the soldier's item, then OK.
            client.Send(new SoldierItemMsg("SoldierItemMsg") { Info = unit.SoldierRecruitmentInfos[0] });
            client.Send(new SoldierItemMsg("SoldierItemMsg") { Info = unit.SoldierRecruitmentInfos[0] });
            client.Send(new GUIMsg("SoldierRecruimentOkMsg"));
            PBBaseMessage produce = Wait(PBBaseMessage.Action.BuildingProduce, mark);

            PBProduceBuildingMessage.PBProduceBuilding sent = produce.buildingProduce.request.buildings.Single();
            Assert.Equal(key, sent.key);
            Assert.Equal(Soldier, sent.productions.Single().production);
            Assert.Equal(2, sent.productions.Single().productionCount);
            Assert.True(unit.BeginRecruit);
            Assert.Equal(2, Held(barracks).status);
            Assert.IsType<SampleBuildingProduceState>(barracks.LogicObjStateMgr.currentState);
            Assert.Empty(client.Exceptions);
        }

        [Fact]
        public void MoveInEditModeSendsTheBuildingsNewPlace()
        {
            GameClient client = Client;
            LogicObj mine = Building(17);
            Tap(mine);
            // The message of the menu's move button, which the menu never shows (ShowTransform is not called).
            client.Send(new GUIMsg("TransformBuildingMsg"));
            Assert.IsType<SampleBuildingTransformingState>(mine.LogicObjStateMgr.currentState);
            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CityMainUIFrame));
            // The main UI's closing sent the moves pending so far; their reply clears the pending
            // moves, so the drag waits for it.
            client.RunUntil(() => App.HttpManager.State == HttpManagerBase.SendingState.Idle);
            client.RunFrames(2);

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
            int mark = client.ReceivedCount;
            client.Send(new GUIMsg("CreateBuildingFrameMsg"));
            PBBaseMessage move = client.WaitFor(PBBaseMessage.Action.MoveBuilding, mark);

            PBMoveBuildingMessage.PBMoveMessage sent = move.moveBuilding.request.buildings.Single();
            Assert.Equal(mine.ServerId, sent.key);
            Assert.Equal(-30, sent.centerX);
            Assert.Equal(6, sent.centerY);
            Assert.Equal(-30, Held(mine).centerX);
            Assert.Empty(Data<DataSysBuildings>(DataSysID.DS_BUILDINGS).TransformedBuildings);
            Assert.Empty(client.Exceptions);
            client.Send(new GUIMsg("BuildingListCloseMsg"));
        }

        [Fact]
        public void BoxTakesTheBuildingOffTheGroundAndHoldsTheSave()
        {
            GameClient client = Client;
            LogicObj mine = Building(18);
            Tap(mine);
            // The message of the menu's move button, which the menu never shows (ShowTransform is not called).
            client.Send(new GUIMsg("TransformBuildingMsg"));
            NormalCamAI view = (NormalCamAI)App.Game.LogicSceneMgr.Camera.CameraAI;
            client.RunUntil(() => !view.ChangeViewBegin);
            // In edit mode, the finger on the building shows the box button.
            Press(mine);

            EditMode("Bottom/ButtonToBox");
            EditMode("BottomRight/ButtonSave");

            Assert.Contains(mine, Data<DataSysBuildings>(DataSysID.DS_BUILDINGS).ObjsInBag);
            Assert.Equal("building_goldmine", Rows(GameFrameID.CityMainUIFrame, "Camera/Anchor/Panel/Box/Grid").Single().Find("Name").GetComponent<UILabel>().text);
            Assert.IsType<SampleBuildingToBagState>(mine.LogicObjStateMgr.currentState);
            // Saving waits for the box to be emptied: edit mode stays.
            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CityMainUIFrame));
            Assert.Empty(client.Exceptions);
            EditMode("BottomLeft/ButtonCancel");
        }

        [Fact]
        public void PlaceFromTheListSendsTheNewBuildingAndStartsItsConstruction()
        {
            GameClient client = Client;
            City();
            client.Send(new GUIMsg("CreateBuildingFrameMsg"));
            // The resource buildings' tab, then the warehouse's item (none built of 1): the building
            // is shown where it fits.
            PlayerInput.Tap("BuildingList(Clone)/TabBarrack");
            client.RunFrames(3);
            Transform item = Rows(GameFrameID.BuildingListFrame, "Scroll/Grid").Single(row => row.Find("nameLabel").GetComponent<UILabel>().text == "building_warehouse");
            Assert.Equal("0/1", item.Find("Count/CountLabel").GetComponent<UILabel>().text);
            UICamera.Tap(item.gameObject);
            Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BuildingListFrame));
            LogicObj placed = ((CreateBuildingOperation)App.Game.LogicSceneMgr.OperationMgr).createdObj;
            Assert.IsType<SampleBuildingCreatingState>(placed.LogicObjStateMgr.currentState);
            Vector3 at = placed.Go.transform.position;
            Answer(PBBaseMessage.Action.CreateBuilding, (common, reply) =>
            {
                common.create = new PBViewCreate();
                common.create.buildings.Add(new PBViewBuilding { key = nextKey, type = Warehouse, status = 1, timeLeft = 30, centerX = at.x, centerY = at.z });
            });
            int mark = client.ReceivedCount;
            client.Send(new GUIMsg("CreateBuildingOkMsg"));
            PBBaseMessage create = Wait(PBBaseMessage.Action.CreateBuilding, mark);

            Assert.Equal(Warehouse, create.createBuilding.request.type);
            Assert.Equal(at.x, create.createBuilding.request.centX);
            Assert.Equal(at.z, create.createBuilding.request.centY);
            Assert.Equal(nextKey++, placed.ServerId);
            Assert.Equal(1, Held(placed).status);
            Assert.IsType<SampleBuildingCountdownState>(placed.LogicObjStateMgr.currentState);
            Assert.Empty(client.Exceptions);
        }

        [Fact]
        public void CageCaptureAsksForOpponentsAndOpensTheRob()
        {
            GameClient client = Client;
            LogicObj cage = Building(22);
            Answer(PBBaseMessage.Action.CageRefreshOpponent, (common, reply) => reply.cageRefreshOpponent.response.users.Add(new PBViewUserSimple { userId = 9, name = "Opponent" }));
            Tap(cage);
            int mark = client.ReceivedCount;

            Menu("ButtonFeature");
            Wait(PBBaseMessage.Action.CageRefreshOpponent, mark);

            DataSysWarrior warriors = Data<DataSysWarrior>(DataSysID.DS_WARRIOR);
            Assert.Equal(9, warriors.CageOppo.Single().userId);
            Assert.Equal(cage.ServerId, DataSysWarrior.SlaveBuildingId);
            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ResourceRobFrame));
            Assert.Empty(client.Exceptions);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ResourceRobFrame, false);
        }

        [Fact]
        public void CageDispatchSendsThePrisonerToWork()
        {
            GameClient client = Client;
            // A cage holding a prisoner, idle.
            LogicObj cage = Building(23);
            PBViewBuilding working = new PBViewBuilding { key = cage.ServerId, type = Cage, status = 2, timeLeft = 60, slave = 7 };
            Answer(PBBaseMessage.Action.BuildingProduce, working);
            Tap(cage);
            int mark = client.ReceivedCount;

            Menu("ButtonFeature2");
            PBBaseMessage produce = Wait(PBBaseMessage.Action.BuildingProduce, mark);

            PBProduceBuildingMessage.PBProduceBuilding sent = produce.buildingProduce.request.buildings.Single();
            Assert.Equal(cage.ServerId, sent.key);
            Assert.Empty(sent.productions);
            Assert.Equal(2, Held(cage).status);
            Assert.IsType<SampleBuildingProduceState>(cage.LogicObjStateMgr.currentState);
            Assert.Empty(client.Exceptions);
        }

        [Fact]
        public void CageReleaseFreesThePrisoner()
        {
            GameClient client = Client;
            LogicObj cage = Building(24);
            Answer(PBBaseMessage.Action.CageReleaseSlave, new PBViewBuilding { key = cage.ServerId, type = Cage, status = 0, slave = 0 });
            Tap(cage);
            int mark = client.ReceivedCount;

            Menu("ButtonFeature3");
            PBBaseMessage release = Wait(PBBaseMessage.Action.CageReleaseSlave, mark);

            Assert.Equal(cage.ServerId, release.cageReleaseSlave.request.buildingId);
            Assert.Equal(0, Held(cage).slave);
            Assert.False(DataOf(cage).Slave.Go.activeSelf);
            Assert.IsType<SampleBuildingNormalState>(cage.LogicObjStateMgr.currentState);
            Assert.Empty(client.Exceptions);
        }

        [Fact]
        public void CageInfoShowsThePrisonerAndTheTimeToRelease()
        {
            GameClient client = Client;
            LogicObj cage = Building(25);
            Tap(cage);

            Menu("ButtonFeature4");

            Assert.Equal("Prisoner", Shown(GameFrameID.CageInfoFrame, "Name"));
            long release = Held(cage).slaveRelease;
            Assert.Equal(SysUtil.SecToStr(release), Shown(GameFrameID.CageInfoFrame, "LeftTime"));
            // A second later, on the view's own clock.
            client.RunFrames(31);
            Assert.Equal(SysUtil.SecToStr(release - 1), Shown(GameFrameID.CageInfoFrame, "LeftTime"));
            PlayerInput.Tap("CageInfoUI(Clone)/Close");
            Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CageInfoFrame));
            Assert.Empty(client.Exceptions);
        }

        [Fact]
        public void DecorationShowsItsInfo()
        {
            GameClient client = Client;
            LogicObj totem = Building(26);
            // The totem's ability at its level and the ability's name, as the game's configuration
            // has them.
            PBBuildingDecoBattleConf ability = new PBBuildingDecoBattleConf { level = 0 };
            ability.abilities.Add("ATTACK");
            ability.abilityValues.Add(5);
            App.Game.ConfigureMgr.GetBuildingConf(Totem).decoDisplayConf.Add(ability);
            ((Dictionary<int, PBAttributeConf>)Get(App.Game.ConfigureMgr, "attributeConfDict"))[1] = new PBAttributeConf { gid = 1, attr = "ATTACK", nameId = "Attack" };
            Tap(totem);

            Menu("ButtonFeature");

            Assert.Equal("building_totem", Shown(GameFrameID.DecoBuildingInfoFrame, "TitleLabel"));
            Transform row = Rows(GameFrameID.DecoBuildingInfoFrame, "Scroll/Grid").Single();
            Assert.Equal("Attack", row.Find("AttrNameLabel").GetComponent<UILabel>().text);
            Assert.Equal("+5", row.Find("AttrValueLabel").GetComponent<UILabel>().text);
            PlayerInput.Tap("DecoBuildingInfoUI(Clone)/Close");
            Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.DecoBuildingInfoFrame));
            Assert.Empty(client.Exceptions);
        }

        [Fact]
        public void CastleDefenseShowsTheHome()
        {
            GameClient client = Client;
            LogicObj castle = Building(1);
            // The city's home defence, as the city's reply gives it.
            Data<DataSysWarrior>(DataSysID.DS_WARRIOR).HomeLayout = new PBViewHomeLayout { friendName = "" };
            Tap(castle);

            // The city defence of a castle that is not burning.
            Menu("ButtonFeature3");

            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CityDefenseFrame));
            Assert.Equal("Player", Shown(GameFrameID.CityDefenseFrame, "MyName"));
            Assert.Empty(client.Exceptions);
            PlayerInput.Tap("CityDefenseUI(Clone)/Close");
            Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CityDefenseFrame));
        }

        [Fact]
        public void DispatchListsTheTroopsSentAndRecallsOne()
        {
            GameClient client = Client;
            LogicObj castle = Building(1);
            Data<DataSysWarrior>(DataSysID.DS_WARRIOR).HomeLayout = new PBViewHomeLayout { friendName = "" };
            Answer(PBBaseMessage.Action.CageGetHelpOtherLayout, (common, reply) =>
            {
                reply.cageGetHelpOtherLayout.response.helpLayout.Add(new PBViewHelpLayout { id = 3, friendName = "Friend", leftTime = 600, income = 40 });
                reply.cageGetHelpOtherLayout.response.helpLayout.Add(new PBViewHelpLayout { id = 4, friendName = "Other friend", leftTime = 300 });
            });
            Tap(castle);
            Menu("ButtonFeature3");
            int mark = client.ReceivedCount;
            PlayerInput.Tap("CityDefenseUI(Clone)/MyDispatch");
            PBBaseMessage dispatch = Wait(PBBaseMessage.Action.CageGetHelpOtherLayout, mark);
            Assert.False(dispatch.cageGetHelpOtherLayout.request.isIncome);
            List<Transform> rows = Rows(GameFrameID.DispatchTroopsFrame, "TroopGrid");
            Assert.Equal(new[] { "Friend", "Other friend" }, rows.Select(row => row.Find("Name").GetComponent<UILabel>().text));
            Assert.Equal("00:10:00", rows[0].Find("LeftTimeGroup/LeftTime").GetComponent<UILabel>().text);
            Answer(PBBaseMessage.Action.CageFriendCancelLayout, (common, reply) => reply.cageFriendCancelLayout.response.helpLayout.Add(new PBViewHelpLayout { id = 4, friendName = "Other friend", leftTime = 290 }));
            mark = client.ReceivedCount;

            // The first troop's recall button.
            PlayerInput.Tap("MyDispatchUI(Clone)/TroopGrid/DispatchTroopsItem(Clone)/Button");
            PBBaseMessage recall = Wait(PBBaseMessage.Action.CageFriendCancelLayout, mark);

            Assert.Equal(3, recall.cageFriendCancelLayout.request.id);
            Assert.Equal(4, Data<DataSysWarrior>(DataSysID.DS_WARRIOR).MyDispatch.Single().id);
            Assert.Equal("Other friend", Rows(GameFrameID.DispatchTroopsFrame, "TroopGrid").Single().Find("Name").GetComponent<UILabel>().text);
            Assert.Empty(client.Exceptions);
            PlayerInput.Tap("MyDispatchUI(Clone)/Close");
            PlayerInput.Tap("CityDefenseUI(Clone)/Close");
        }

        [Fact]
        public void CastleListsTheSoldiersAtHome()
        {
            GameClient client = Client;
            City();
            // Opened on its first tab, as the crusade's soldier button opens it.
            CastleFrame.Instance.CurrentTab = 0;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.CastleFrame);
            Assert.Empty(Rows(GameFrameID.CastleFrame, "SoldierScroll/Grid"));

            PlayerInput.Tap("CastleUI(Clone)/Soldier");

            // The player's one soldier type (10 of them, at level 1), then empty slots up to ten.
            List<Transform> rows = Rows(GameFrameID.CastleFrame, "SoldierScroll/Grid");
            Assert.Equal(10, rows.Count);
            Assert.Equal("10", rows[0].Find("NumIcon/NumLabel").GetComponent<UILabel>().text);
            Assert.Equal("Lv2", rows[0].Find("LvIcon/LevelLabel").GetComponent<UILabel>().text);
            Assert.Equal("", rows[1].Find("NameLabel").GetComponent<UILabel>().text);
            Assert.Equal(1, CastleFrame.Instance.CurrentTab);
            PlayerInput.Tap("CastleUI(Clone)/Close");
            Assert.False(CastleFrame.Instance.IsActive);
            Assert.Empty(client.Exceptions);
        }

        [Fact]
        public void ExpansionFightWonFromTheMonsterRaisesTheCityAndShowsItsHintBackInTheCity()
        {
            GameClient client = Client;
            City();
            DataSysUser user = Data<DataSysUser>(DataSysID.DS_USER);
            int cityLevel = user.ViewUser.cityLevel;
            // The five fights of the city's next expansion, as the game's configuration has them
            // (the last one's hint tells of the city grown), the player at the first.
            for (int index = 1; index <= 5; index++)
                App.Game.ConfigureMgr.Cfg.enlargeInstanceItems.Add(new PBEnlargeInstanceConf { cityLevel = cityLevel + 1, levelIndex = index, uiMasterId = Soldier, descriptionId = "Fight " + index, sucessHintID = index == 5 ? "The city grows" : null });
            user.ViewUser.enlargeProgress = 1;
            // The tap on the city's terrain.
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ExpandTerrainFrame);
            Assert.Equal("Fight 1", Shown(GameFrameID.ExpandTerrainFrame, "Camera/Anchor/Panel/Desc"));
            Assert.True(Frame(GameFrameID.ExpandTerrainFrame).Root.transform.Find("Camera/Anchor/Panel/guanka2/Icon").gameObject.activeSelf);

            // The first fight's monster, then the hero prepare's heroes and fight button.
            PlayerInput.Tap("ExpandTerrainUI(Clone)/Camera/Anchor/Panel/guanka1");
            AdventureTests.ChooseHero();
            AdventureTests.BattleScene();
            Answer(PBBaseMessage.Action.EnlargeCityPrepare, (common, reply) => reply.enlargeCityPrepare.response.playback = AdventureTests.Playback());
            int mark = client.ReceivedCount;
            PlayerInput.Tap("FightHeroPrepareUI(Clone)/FightButton");
            Wait(PBBaseMessage.Action.EnlargeCityPrepare, mark);
            Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ExpandTerrainFrame));
            // The fight, won: the server raises the city.
            Answer(PBBaseMessage.Action.EnlargeCityFight, (common, reply) =>
            {
                common.city = new PBViewUser { cityLevel = cityLevel + 1, enlargeProgress = 0 };
                reply.enlargeCityFight.response.summary = new PBBattleSummaryMessage { leftWin = true };
                reply.enlargeCityFight.response.reward.Add(new PBViewReward { type = (int)GlobalType.Gold, count = 500 });
            });
            mark = client.ReceivedCount;
            AdventureTests.FightOnTheField();
            PBBaseMessage fight = Wait(PBBaseMessage.Action.EnlargeCityFight, mark);
            AdventureTests.LeaveBattle();

            Assert.Equal(cityLevel, fight.enlargeCityFight.request.cityLevel);
            Assert.Equal(1, fight.enlargeCityFight.request.enlargeProgress);
            Assert.Equal(PBEnlargeCityFightMessage.PBResultType.WIN, fight.enlargeCityFight.request.type);
            Assert.Equal(new List<int> { (int)GlobalType.Gold, 500, 0 }, BattleResultFrame.rewards);
            Assert.Equal(cityLevel + 1, user.ViewUser.cityLevel);
            Assert.Equal("The city grows", Shown(GameFrameID.ExpandTerrainWinFrame, "Camera/Anchor/Panel/DescLabel"));
            Assert.Empty(client.Exceptions);
            client.Send(new GUIMsg("ExpandTerrainCloseMsg"));
            // The other tests' city stays at its level.
            user.ViewUser.cityLevel = user.OriCityLevel = cityLevel;
            user.ViewUser.enlargeProgress = 0;
        }

        /// <summary>
        /// The visit of player 9's city from his panel: the server gives his city (a castle, at
        /// city level 2) and heroes, which ViewOtherState shows with the visit's frame.
        /// </summary>
        static void Visit()
        {
            GameClient client = Client;
            PBViewUserSimple neighbour = new PBViewUserSimple { id = 9, userId = 9, name = "Neighbour" };
            Answer(PBBaseMessage.Action.GetFriendPannel, (common, reply) => reply.getFriendPannel.response.user = neighbour);
            int mark = client.ReceivedCount;
            PlayerInteractionFrame.Instance.ShowFrame(9, 0);
            Wait(PBBaseMessage.Action.GetFriendPannel, mark);
            Answer(PBBaseMessage.Action.VisitUser, (common, reply) =>
            {
                reply.visitUser.response.user = neighbour;
                reply.visitUser.response.cityLevel = 2;
                reply.visitUser.response.building.Add(new PBViewBuilding { key = 1, type = (int)GlobalType.Castle, level = 1 });
            });
            mark = client.ReceivedCount;
            client.Send(new GUIMsg("VisitFriendMsg"));
            Wait(PBBaseMessage.Action.VisitUser, mark);
            client.RunUntil(() => App.Game.GameStateMgr.ActiveState is ViewOtherState);
        }

        /// <summary>Back home from the visit: the city state builds the player's city again.</summary>
        static void Home()
        {
            PlayerInput.Tap("VisitUserMainUI(Clone)/ToHome");
            Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is BuildingState);
            Client.RunFrames(2);
        }

        [Fact]
        public void VisitShowsTheVisitedCityAndPlayersHeroesThenHomeTheOwnCity()
        {
            GameClient client = Client;
            City();
            int own = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_BUILDING).Count;

            Visit();

            Assert.Equal("Neighbour", Shown(GameFrameID.VisitUserMainGUIFrame, "Name"));
            LogicObj visited = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_REMOTEBUILDING).Single();
            Assert.Equal((int)GlobalType.Castle, ((RemoteBuildingDataComp)visited.GetComp(LogicObjCompID.COMPID_REMOTEBUILDINGDATA)).CreateType);
            PlayerInput.Tap("VisitUserMainUI(Clone)/OtherHero");
            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroToBattleFrame));
            Assert.True(HeroToBattleFrame.Instance.ViewOthersHeros);
            PlayerInput.Tap("HeroToBattleUI(Clone)/Close");
            Assert.False(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroToBattleFrame));
            HeroToBattleFrame.Instance.ViewOthersHeros = false;

            Home();

            Assert.Equal(own, App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_BUILDING).Count);
            Assert.Empty(App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_REMOTEBUILDING));
            Assert.True(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.MainUIFrame));
            Assert.Empty(client.Exceptions);
        }

        [Fact]
        public void GoldfingerForMojoShowsTheGoldGained()
        {
            GameClient client = Client;
            City();
            // The goldfinger item and its shop entry, as the game's configuration has them.
            Dictionary<int, PBItemConf> items = (Dictionary<int, PBItemConf>)Get(App.Game.ConfigureMgr, "itemConfDic");
            items[Goldfinger] = new PBItemConf { gid = Goldfinger, nameId = "Goldfinger", descId = "Gold for mojo" };
            PBStoreConf store = new PBStoreConf { itemGid = Goldfinger, dailyQuantity = 5 };
            store.buyCosts.Add(new PBConfReward { type = (int)GlobalType.Mojo, count = 10 });
            ((Dictionary<KeyValuePair<int, int>, PBStoreConf>)Get(App.Game.ConfigureMgr, "storeConfDic"))[new KeyValuePair<int, int>(Goldfinger, 0)] = store;
            Answer(PBBaseMessage.Action.useGoldenFinger, (common, reply) => reply.useGoldenFinger.response.golds.Add(new PBUseGoldenFingerMessage.PBGoldInfo { gold = 300, multiple = 2 }));
            App.Game.GUIFrameMgr.Active((int)GameFrameID.GoldfingerInfoFrame);
            Assert.Equal("Goldfinger", Shown(GameFrameID.GoldfingerInfoFrame, "Name"));
            Assert.Equal("10", Shown(GameFrameID.GoldfingerInfoFrame, "DiamondNum"));
            int mark = client.ReceivedCount;

            client.Send(new GUIMsg("UseGoldfingerMsg"));
            PBBaseMessage use = Wait(PBBaseMessage.Action.useGoldenFinger, mark);

            Assert.Equal(1, use.useGoldenFinger.request.count);
            GoldfingerInfoFrame frame = (GoldfingerInfoFrame)Frame(GameFrameID.GoldfingerInfoFrame);
            Assert.Equal(300, frame.GoldTotal);
            Assert.Equal(2, frame.Times);
            Assert.True(frame.Root.transform.Find("GoldTimes").gameObject.activeSelf);
            Assert.Empty(client.Exceptions);
            client.Send(new GUIMsg("CloseGoldfingerMsg"));
        }
    }
}
