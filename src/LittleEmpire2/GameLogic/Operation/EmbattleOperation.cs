/*
 * Lets the player set up their own side of a battle grid before a fight, by dragging warriors from
 * the panel or moving ones already on the board, and can also fill the board automatically.
 * Pointer input arrives through CaptureInputAction. Press and drag select a warrior and move a
 * preview model that snaps to grid cells. Drag-exit or click turns the world position under the
 * pointer into a column and row and either places the warrior or returns it to the panel. The
 * shared selection in DataSysCharacter.CurrentActiveCharacterGID and the draggingWarrior field
 * together decide whether a placement consumes a panel warrior or moves an existing one.
 * AutoFormation queues carried heroes by attack range and puts each into the first free rectangle.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2.Base;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Core;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using LBE;
using LBE.Data;
using LBE.Ralrorex;
using view;
using config;

namespace LittleEmpire2.GameLogic.Operation
{
    /// <summary>
    /// Gets input only through the listener registered in the constructor, so Release must run to
    /// stop callbacks after the battle setup ends.
    /// </summary>
    class EmbattleOperation : OperationMgr
    {
        /// <summary>
        /// Shared across instances; while it equals eViewEnemy, clicks are ignored so nothing is
        /// placed while the camera shows the enemy side.
        /// </summary>
        public static LittleEmpire2.GameLogic.GameState.Battle3DState.EBattleCameraMoveType cameraMoveType;
        #region 初始数据定义
        private bool bottomAlign = false;  // 底边是否对齐
        private bool leftAlign = false;    // 左边是否对齐
        private bool isDragScene = false; // 拖拽场景
        /// <summary>
        /// Preview GameObject that follows the pointer during a drag; it is set asynchronously in
        /// MakeSureResPrepared and may still be null for the first drag events.
        /// </summary>
        private GameObject fingerModal = null;  // 食指模型
        /// <summary>
        /// Clones of the preview keyed by an index, reused by ShowGroupModel and cleaned up by
        /// ClearModelRes.
        /// </summary>
        Dictionary<int, GameObject> activeCharacterModelList = new Dictionary<int, GameObject>(); // 临时模型列表
        /// <summary>
        /// Cached once in InitBattleGridGameObjectReference; all grid lookups, occupancy checks and
        /// highlight updates go through it.
        /// </summary>
        private DataSysBattleGrid battleGrids;   //临时记录战场坐标数据
        private DataSysWarrior warriorSysData; //目前界面的所有英雄兵种等信息（未区分单兵和编队）
        /// <summary>
        /// Non-null only while a warrior lifted off the board is being moved; null means the
        /// selection came from the panel, so a placement must consume a panel warrior and respect
        /// the hero cap.
        /// </summary>
        private WarriorInfo draggingWarrior = null;

        /// <summary>
        /// Lets the guide-specific row skip in PutHero apply to just one hero per AutoFormation
        /// run; AutoFormation resets it at the end.
        /// </summary>
        private bool newbeGuidePutHeroMark = false; //新手引导专用用了判断，英雄放格子的标记

        /// <summary>
        /// Both counts are set at the start of AutoFormation, and PutHero stops once the running
        /// count reaches the maximum.
        /// </summary>
        private int maxHeroInBattleNum; //最大上场英雄数
        private int curHeroInBattleCount; //当前上场英雄数

        //自动布阵相关
        private Queue<long> shortDisHeros = new Queue<long>();
        /// <summary>
        /// Hero queues hold hero ids split by attack range: range 1 or less goes to shortDisHeros,
        /// anything longer goes here. Both are emptied and refilled on each AutoFormation.
        /// </summary>
        private Queue<long> longDisHeros = new Queue<long>();
        /// <summary>
        /// Warrior queues are drained by PutWarrior, which leaves the last entry in the queue.
        /// </summary>
        private Queue<int> shortDisWarriors = new Queue<int>();
        private Queue<int> longDisWarriors = new Queue<int>();
        /// <summary>
        /// Replaced by CreateAllLBEHeroInfos; GetLBEHero and GetFriends read this array.
        /// </summary>
        private Warrior[] LBEHeros = new Warrior[1];//战力比较用Heros
        /// <summary>
        /// Advanced by ClearModelRes, so a preview that loads after cleanup is discarded.
        /// </summary>
        private int previewLoadVersion = 0;
        #endregion

        /// <summary>
        /// Registers the input listener at INPUT_OP priority and caches the data systems. Both must
        /// happen before any input action can be handled.
        /// </summary>
        public EmbattleOperation()
            : base()
        {

            // The listener calls CaptureInputAction; Release unregisters this same instance, so
            // the field must not be replaced while registered.
            this.listener = new InputActionListener();
            this.listener.active = true;
            this.listener.callBack = this.CaptureInputAction;
            this.listener.prior = InputActionPrior.INPUT_OP;
            App.InputMgr.ActionMgr.RegisterListener(this.listener);
            InitBattleGridGameObjectReference();
        }

        /// <summary>
        /// Casts assume the data system manager returns the battle-grid and warrior systems for
        /// these IDs; a different type would throw InvalidCastException here.
        /// </summary>
        public void InitBattleGridGameObjectReference()
        {
            battleGrids = (DataSysBattleGrid)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLE);
            warriorSysData = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
        }

        /// <summary>
        /// Tears down in order: drop the drag source, stop panel tweens, clear the shared
        /// selection, destroy the preview, discard clones and pending loads, then stop receiving
        /// input.
        /// </summary>
        public override void Release()
        {
            draggingWarrior = null;
            StopWarriorSelectedByClick();
            DataSysCharacter.CurrentActiveCharacterGID.Clear();
            if (fingerModal != null)
            {
                GameObject.Destroy(fingerModal);
                fingerModal = null;
            }
            // Also advances previewLoadVersion, so a preview still loading is destroyed when it
            // arrives instead of being kept.
            ClearModelRes();

            App.InputMgr.ActionMgr.UnRegisterListener(this.listener);

        }

        #region 输入响应相关
        /// <summary>
        /// Routes one pointer action. Drag and press lift or move a selection, drag-exit commits
        /// it, and click places at the click point. Actions are ignored until battle resources are
        /// ready, while the chat frame is open, and during a sequence PVE transition.
        /// </summary>
        protected override void CaptureInputAction(InputAction inputAction)
        {
            if (!Battle3DState.AllResReady)
            {
                return;
            }

            if (App.Game.GUIFrameMgr.IsActive(301)) //聊天界面激活
            {
                return;
            }

            // Drops input while the active Battle3DState reports a sequence PVE transition, so no
            // warrior is picked or placed mid-transition.
            if (App.Game.GameStateMgr.ActiveState is Battle3DState && (App.Game.GameStateMgr.ActiveState as Battle3DState).IsSequencePveTranslating)
            {
                return;
            }

            switch (inputAction.id)
            {
                // A drag that starts on empty ground switches to scene-drag mode for the rest of
                // the gesture. isDragScene is reset only on drag-exit.
                case InputActionId.IA_OnePointDrag:
                    {
                        IA_OnePointDrag drag = (IA_OnePointDrag)inputAction;
                        if (isDragScene == true)
                        {
                            DragScene(drag.pos);
                        }
                        else
                        {
                            //1. 是否已经选中了一个兵种
                            if (DataSysCharacter.CurrentActiveCharacterGID.HaveNoData())
                            {
                                //判断点中了什么，有什么？场景？武将？兵？
                                LogicObj actor = GetActorByScreenPosition(drag.pos);
                                // Lifting a board warrior: its WarriorInfo is kept in
                                // draggingWarrior so its old grid can be used for a swap or
                                // returned to the panel. Its grid cells are deactivated, it
                                // becomes the shared selection, and its logic object is destroyed,
                                // leaving only the preview.
                                if (null != actor)
                                {
                                    //点击到某物，脱离原来的管理，变成操作态
                                    CharacterDataComp character = actor.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA) as CharacterDataComp;
                                    draggingWarrior = character.WarriorInfo;
                                    character.SetGridsActive(false);
                                    DataSysCharacter.CurrentActiveCharacterGID = character.CharacterIDs;
                                    App.Game.LogicSceneMgr.DestroyLogicObj(actor.Guid);

                                    // Runs with a drag action, which loads the preview for the new
                                    // selection and positions it under the pointer.
                                    UpdateCurrentInputAction(drag.pos, InputActionId.IA_OnePointDrag);

                                    InputMgr.ForceUIPenerate = true;
                                    isDragScene = false;
                                }
                                else
                                {
                                    isDragScene = true;
                                    DragScene(drag.pos);
                                }
                            }
                            else
                            {
                                // With a selection already active, for example picked from the
                                // panel, the drag only clears the grid marks and moves the
                                // preview.
                                battleGrids.ClearGridMark();
                                UpdateCurrentInputAction(drag.pos, InputActionId.IA_OnePointDrag);

                                InputMgr.ForceUIPenerate = true;
                                StopWarriorSelectedByClick();
                            }
                        }
                    }
                    break;
                case InputActionId.IA_OnePointPress:
                    {
                        IA_OnePointPress press = (IA_OnePointPress)inputAction;
                        // A press during scene dragging is ignored so it cannot pick up a warrior
                        // mid-gesture.
                        if (isDragScene)
                        {
                            return;
                        }
                        //1. 是否已经选中了一个兵种
                        if (DataSysCharacter.CurrentActiveCharacterGID.HaveNoData())
                        {
                            //判断点中了什么，有什么？场景？武将？兵？
                            LogicObj actor = GetActorByScreenPosition(press.pos);
                            // Same lift sequence as the drag case. Here the grid marks are also
                            // cleared first, and nothing happens when the press hits empty ground.
                            if (null != actor)
                            {
                                //点击到某物，脱离原来的管理，变成操作态
                                CharacterDataComp character = actor.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA) as CharacterDataComp;
                                draggingWarrior = character.WarriorInfo;
                                character.SetGridsActive(false);
                                DataSysCharacter.CurrentActiveCharacterGID = character.CharacterIDs;
                                App.Game.LogicSceneMgr.DestroyLogicObj(actor.Guid);

                                battleGrids.ClearGridMark();
                                UpdateCurrentInputAction(press.pos, InputActionId.IA_OnePointDrag);

                                InputMgr.ForceUIPenerate = true;
                                isDragScene = false;
                            }
                        }
                        else
                        {
                            battleGrids.ClearGridMark();
                            UpdateCurrentInputAction(press.pos, InputActionId.IA_OnePointDrag);

                            InputMgr.ForceUIPenerate = true;
                            StopWarriorSelectedByClick();
                        }
                    }
                    break;
                // Ends any gesture. Without a selection only temporary models are discarded. With
                // one, the drop is committed at the pointer position, every grid is refreshed, and
                // the selection and drag source are cleared.
                case InputActionId.IA_OnePointDragExit:
                    {
                        isDragScene = false;
                        if (DataSysCharacter.CurrentActiveCharacterGID.HaveNoData())
                        {
                            ClearModelRes();
                        }
                        else
                        {
                            IA_OnePointDragExit drag = (IA_OnePointDragExit)inputAction;
                            // Passing the drag-exit action makes UpdateDataByWorldPosition either
                            // place the warrior or send it back to the panel.
                            UpdateCurrentInputAction(drag.pos, InputActionId.IA_OnePointDragExit);
                            RefreshBattleGrids();

                            // Cleared after the commit because the placement code reads the
                            // current selection.
                            DataSysCharacter.CurrentActiveCharacterGID.Clear();
                            draggingWarrior = null;

                            InputMgr.ForceUIPenerate = false;
                            ClearModelRes();
                        }
                    }
                    break;
                case InputActionId.IA_OnePointClick:
                    {
                        // Clicks place the selected warrior at the exact ground point, using no
                        // vertical screen offset, unlike drags.
                        IA_OnePointClick oneClick = (IA_OnePointClick)inputAction;
                        //保险起见，我让刷新武将的操作放在界面的OnPress和OnDrag方法中来控制，这边的点击无论如何都做刷新工作
                        if (cameraMoveType == LittleEmpire2.GameLogic.GameState.Battle3DState.EBattleCameraMoveType.eViewEnemy)
                        {
                            break;
                        }
                        //1. 是否已经选中了一个兵种
                        if (DataSysCharacter.CurrentActiveCharacterGID.HaveNoData())
                        {
                            StopWarriorSelectedByClick();
                            ClearModelRes();
                        }
                        else
                        {
                            config.PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(DataSysCharacter.CurrentActiveCharacterGID.GID);
                            // Committing with the drag-exit action reuses the same place-or-return
                            // logic as releasing a drag.
                            UpdateDataByWorldPosition(GetWarriorWorldPos(oneClick.pos, Vector2.zero), conf, InputActionId.IA_OnePointDragExit);

                            //自动回退武将
                            if (draggingWarrior != null)
                            {
                                draggingWarrior = null;
                            }
                            else
                            {
                                // For a panel selection, the panel tween stops only when the panel
                                // no longer holds this warrior.
                                if (!BattleMainFrame.HaveThisWarrior(DataSysCharacter.CurrentActiveCharacterGID))
                                {
                                    //stop caculate power
                                    StopWarriorSelectedByClick();
                                }
                            }

                            InputMgr.ForceUIPenerate = false;
                            ClearModelRes();
                            DataSysCharacter.CurrentActiveCharacterGID.Clear();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Calls the battle frame's StopAllAlphaTween wrapper with no arguments.
        /// </summary>
        void StopWarriorSelectedByClick()
        {
            App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BattleFrame).CallWapperFunction("StopAllAlphaTween",null);
        }

        #region 对用户输入的实际响应函数
        /// <summary>
        /// 拖拽场景
        /// </summary>
        /// <param name="screenPosition"></param>
        private void DragScene(Vector2 screenPosition)
        {
            // The only effect is turning ForceUIPenerate off; the screen position is not used.
            InputMgr.ForceUIPenerate = false;
        }

        /// <summary>
        /// 根据拖拽状态更新当前选中角色的数据,当ScreenInputAction为Up的时候代表确认放置
        /// </summary>
        /// <param name="screenPosition"></param>
        /// <param name="InputAction"></param>
        private void UpdateCurrentInputAction(Vector2 screenPosition, int InputAction)
        {
            //得到对应的配置
            config.PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(DataSysCharacter.CurrentActiveCharacterGID.GID);

            // Only drags load a preview; a drag-exit uses whatever preview already exists.
            if (InputAction == InputActionId.IA_OnePointDrag)
            {
                // Loads once per drag; later calls return early while fingerModal is set.
                MakeSureResPrepared(conf, DataSysCharacter.CurrentActiveCharacterGID.ID);
            }
            //把屏幕点转换成世界点后更新数据
            UpdateDataByWorldPosition(GetWarriorWorldPos(screenPosition, GetScreenInputOffsetY(conf)), conf, InputAction);
        }
        #endregion
        #endregion
        /// <summary>
        /// Covers rows and columns from zero up to the battle end, not from startRow or startCol,
        /// and skips cells without grid data.
        /// </summary>
        private void RefreshBattleGrids()
        {
            for (int j = 0; j < DataSysBattleGrid.battleEndRow; ++j)
            {
                for (int i = 0; i < DataSysBattleGrid.battleEndCol; ++i)
                {
                    BattleGridData data = battleGrids.GetGridData(i, j);
                    if (data == null)
                    {
                        continue;
                    }
                    data.Refresh();
                }
            }
        }
        /// <summary>
        /// 改变其中格子的缓存数据
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <param name="conf"></param>
        private void ChangeGridCachedData(int col, int row, config.PBWarriorItemConf conf)
        {
            // The footprint runs from col down to col - width + 1 and from row down the board to
            // row + height - 1. Example: width 2 at col 0 gives 0 + 1 - 2 = -1 < 0, so the whole
            // footprint is marked as lacking space.
            bool notEnoughSpace = (col + 1 - conf.width < 0 || row + conf.height > DataSysBattleGrid.battleEndRow);
            for (int r = 0; r < DataSysBattleGrid.battleEndRow; ++r)      //0-5 //row
            {
                for (int c = 0; c < DataSysBattleGrid.battleEndCol; ++c) //0-7 //col
                {
                    BattleGridData data = battleGrids.GetGridData(c, r);
                    // Cells already flagged groupSetOccupied are skipped, so they keep their mark
                    // on later calls until the flag is reset elsewhere.
                    if (data == null || data.groupSetOccupied || null == data.script)
                    {
                        continue;
                    }

                    // Inside the footprint, cells show either the no-space state or an entered
                    // state that reflects whether the cell is occupied. Every other cell is
                    // refreshed back to its normal look.
                    if (r >= row && r < row + conf.height && c <= col && c > col - conf.width)
                    {
                        if (notEnoughSpace)
                        {
                            data.script.NotEnoughGrid();
                        }
                        else
                        {
                            data.script.InputEnter(data.IsOccupied);
                        }
                        data.groupSetOccupied = true;
                    }
                    else
                    {
                        data.Refresh();
                    }
                }
            }
        }
        /// <summary>
        /// 尝试去交换指定武将信息的矩形区域的对应战士，成功则返回true；
        /// </summary>
        /// <param name="warriorInfo"></param>
        /// <returns></returns>
        /// 
        private bool TryToExchangeWarriorInRectSuccess(WarriorInfo warriorInfo)
        {
            // Returns true when the first own temporary warrior that perfectly matches the target
            // rectangle is found. That warrior is moved into the dragged warrior's old top-left
            // grid and repositioned at the centre of that footprint.
            return App.Game.LogicSceneMgr.FindLogicObj(LogicObjTypeID.OT_TEMP_WARRIOR, (e) =>
            {
                CharacterDataComp _characterInfo = (e.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA) as CharacterDataComp);
                if (_characterInfo.isMyArmy && _characterInfo.IsPerfectMatch(warriorInfo))
                {
                    // swap the warriors: set DataComp and LogicObj state
                    _characterInfo.SetLeftTop(draggingWarrior.leftGrid, draggingWarrior.topGrid);
                    // Uses the dragged warrior's own width and height for the centre, so the
                    // swapped warrior is centred on the vacated footprint.
                    e.Go.transform.position = GetWarriorCenterPosition((int)draggingWarrior.leftGrid, (int)draggingWarrior.topGrid, draggingWarrior.WidthGrid, draggingWarrior.HeightGrid);
                    return true;
                }
                return false;
            }) != null;
        }
        /// <summary>
        /// A warrior lifted from the board first tries a swap with an exact occupant and falls back
        /// to evicting overlaps. A warrior from the panel always evicts.
        /// </summary>
        private void ModifylappedWarriorsByRectArea(WarriorInfo warriorInfo)
        {
            // if the warrior is a dragging warrior (maybe removed after dragging), try to exchange its place ..
            if (draggingWarrior != null)
            {
                if (!TryToExchangeWarriorInRectSuccess(warriorInfo))
                {
                    RemoveAllWarriorOverLappedThisRectArea(warriorInfo);
                }
            }
            else
            {
                RemoveAllWarriorOverLappedThisRectArea(warriorInfo);
            }
        }
        /// <summary>
        /// Only own heroes that intersect the rectangle are removed. Each goes back to the panel,
        /// releases its grid cells and has its logic object destroyed, while own non-hero units
        /// stay in place.
        /// </summary>
        private void RemoveAllWarriorOverLappedThisRectArea(WarriorInfo warriorInfo)
        {
            List<LogicObj> logicObjs = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_TEMP_WARRIOR);
            foreach (var logicObj in logicObjs)
            {
                CharacterDataComp _characterInfo = (logicObj.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA) as CharacterDataComp);
                if (_characterInfo.isMyArmy && _characterInfo.IsHero && _characterInfo.Intersect(warriorInfo, true))
                {
                    // Returns the evicted hero's IDs to the panel before destroying its object, so
                    // it can be placed again.
                    BattleMainFrame.BackOneWarrior(_characterInfo.CharacterIDs);
                    _characterInfo.SetGridsActive(false);
                    App.Game.LogicSceneMgr.DestroyLogicObj(logicObj.Guid);
                }
            }
        }

        /// <summary>
        /// 放置武将
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <param name="conf"></param>
        /// <param name="res"></param>
        public void PutWarriorOnGrid(int col, int row, config.PBWarriorItemConf conf, GameObject res)
        {
            //1. 放置的区域剩余空间是否能够放下武将(改换模型之后仍然不能超过放置区域).若否返回。（模型由前端控制的预览模型，无需销毁）
            GridRect rect = new GridRect(col, row, conf.width, conf.height);
            // Every cell of the footprint must exist and report CanOccupy. Otherwise the preview
            // is destroyed, and a warrior lifted from the board goes back to the panel with fight
            // power recalculated.
            if (!CanPutSelfWarrior(rect))
            {
                if (null != res)
                {
                    GameObject.Destroy(res);
                }
                if (draggingWarrior != null)
                {
                    BattleMainFrame.BackOneWarrior(DataSysCharacter.CurrentActiveCharacterGID);
                    App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BattleFrame).CallWapperFunction("CalculateMyFightCap");
                }
                return;
            }

            //2 按照配置中武将的可上场情况来做考略，如果不是拖动武将的话.暂时为了新手用，所以这里自己写自己的.
            if (draggingWarrior == null && !BattleMainFrame.HaveThisWarrior(DataSysCharacter.CurrentActiveCharacterGID))
            {
                // A selection from the panel that the panel no longer holds is dropped and its
                // preview destroyed without placing anything.
                if (!BattleMainFrame.HaveThisWarrior(DataSysCharacter.CurrentActiveCharacterGID))
                {
                    GameObject.Destroy(res);
                }
                return;
            }

            //3. 判断当前矩形区域之内有没有本方的武将,若有则重置对应武将的数据（放到武将的生成之前)
            ModifylappedWarriorsByRectArea(WarriorInfo.Create(conf.gid, 0, 0, 0, 0, col, row));
            //4. 要放武将的时候判断武将的上场人数是否大于最大值.
            if (draggingWarrior == null && BattleMainFrame.EnoughHerosInBattle())
            {
                // The cap message shows the battle count from the user level config, using a
                // separate text key for elite instances. Only panel selections are checked, so
                // moving a warrior already on the board never hits the cap.
                var userSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                if (Battle3DState.CurrentBattleType == EBattle3DType.eEliteInstance)
                {
                    UICommon.ShowMessageBox(String.Format(MultilanguageMgr.GetMutiText("hero_mebattle_max_hero_num_elite_instance"), App.Game.ConfigureMgr.GetUserLevelConf(userSys.ViewUser.level).battleCount));
                }
                else
                {
                    UICommon.ShowMessageBox(String.Format(MultilanguageMgr.GetMutiText("hero_mebattle_max_hero_num"), App.Game.ConfigureMgr.GetUserLevelConf(userSys.ViewUser.level).battleCount));
                }
                // Only the preview is dropped here; the selection itself is cleared by the caller.
                if (null != fingerModal)
                {
                    GameObject.Destroy(fingerModal);
                    fingerModal = null;
                }
                return;
            }
            //5.放置武将
            PutOneWarrior(col, row, conf, DataSysCharacter.CurrentActiveCharacterGID, res);
            // Advances the newbie guide only when its put-hero step is active, this placement made
            // the hero count exactly one, and the current guide list is the full list.
            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null)
            {
                if (App.Game.NewbieGuideMgr.ActiveNewbieGuide.PassType == (int)ENewbieGuidePassType.ENEWBIE_BATTLE_PUT_HERO && BattleMainFrame.CurrentHeroInBattleCount() == 1
                    && App.Game.NewbieGuideMgr.CurNbListGid == Config_Newbie_Guide_List.All_Newbie_Guide_List)
                {
                    App.Game.NewbieGuideMgr.NextStep();
                }
            }
            // Fight power is recalculated after every successful placement.
            App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BattleFrame).CallWapperFunction("CalculateMyFightCap");
        }
        /// <summary>
        /// 放置单个单位
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <param name="conf"></param>
        /// <param name="IDs"></param>
        /// <param name="res"></param>
        public void PutOneWarrior(int col, int row, config.PBWarriorItemConf conf, SelectCharacterIDs IDs, GameObject res = null)
        {
            // A missing config aborts before the preview is destroyed or anything is created.
            if (null == conf)
            {
                return;
            }

            //清除模型
            if (res != null)
            {
                GameObject.Destroy(res);
            }

            //场上出现了武将，则创建武将
            LogicObj heroObj = CreateHeroGroup(conf, IDs.ID, col, row, false);
            // The data component is initialised immediately with level 0. CreateHeroGroup
            // initialises it again from the config's hero info once the model loads.
            CharacterDataComp data = heroObj.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA) as CharacterDataComp;
            data.Initiate(IDs.GID, IDs.ID, 0, col, row, true, true);

            // 记录上阵
            if (draggingWarrior != null)
            {
                // Moving a board warrior consumes nothing. A panel selection, or any auto
                // formation placement, records one use of those IDs on the panel.
                draggingWarrior = null;
            }
            else
            {
                BattleMainFrame.UseOneWarrior(IDs);
            }
        }
        /// <summary>
        /// 清空model
        /// </summary>
        private void ClearModelRes()
        {
            // Bumping the version before anything else means any preview load started earlier is
            // discarded by its callback.
            ++previewLoadVersion;
            fingerModal = null;
            if (activeCharacterModelList.Count > 0)
            {
                foreach (GameObject set in activeCharacterModelList.Values)
                {
                    // Only inactive clones are destroyed; active ones are just dropped from the
                    // dictionary.
                    if (!set.activeSelf)
                    {
                        GameObject.Destroy(set);
                    }
                }
                activeCharacterModelList.Clear();
            }
        }
        /// <summary>
        /// 隐藏组Model
        /// </summary>
        private void HideGroupModels()
        {
            // Hidden clones stay in the dictionary, so ShowGroupModel can reactivate them and
            // ClearModelRes will destroy them.
            foreach (GameObject set in activeCharacterModelList.Values)
            {
                set.SetActive(false);
            }
        }
        /// <summary>
        /// 在对应的Index下设置对应的空间中心位置
        /// </summary>
        /// <param name="index"></param>
        /// <param name="position"></param>
        private void ShowGroupModel(int index, Vector3 position)
        {
            GameObject model;
            // Reactivating a hidden clone restarts its idle animation. An already active clone is
            // only moved.
            if (activeCharacterModelList.ContainsKey(index))
            {
                // reuse model
                model = activeCharacterModelList[index];
                if (!model.activeSelf)
                {
                    model.SetActive(true);
                    PlayAnimation(model.GetComponent<Animator>());
                }
            }
            else
            {
                // 克隆先知自身，以及组合四顾后的显示中心
                model = GameObject.Instantiate(fingerModal);
                // A new clone is copied from fingerModal, so this path expects the preview to be
                // loaded.
                PlayAnimation(model.GetComponent<Animator>());
                activeCharacterModelList.Add(index, model);
            }
            model.transform.position = position;
        }
        /// <summary>
        /// Models without an Animator are left as they are.
        /// </summary>
        private void PlayAnimation(Animator anitor)
        {
            if (null != anitor)
            {
                anitor.SetTrigger("idle");
            }
        }
        /// <summary>
        /// 得到特定位置的Model
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        private GameObject GetGroupModel(int Index)
        {
            // Also reactivates the model as a side effect of the lookup.
            if (activeCharacterModelList.ContainsKey(Index))
            {
                GameObject model = activeCharacterModelList[Index];
                model.SetActive(true);
                return model;
            }
            return null;
        }
        /// <summary>
        /// 获取武将中心位置
        /// </summary>
        public Vector3 GetWarriorCenterPosition(int col, int row, int width, int height)
        {
            Vector3 _originPosition = DataSysBattleGrid.boardZeroPosition;
            // Column indices grow toward lower x and rows toward lower z. Example with origin
            // (0,0,0), cell size 2, col 3, width 2: x = 0 - (1 + 6) + 1 = -6, halfway between the
            // centres of columns 3 (-7) and 2 (-5).
            float x = _originPosition.x - (DataSysBattleGrid.EngineGridSize / 2 + col * DataSysBattleGrid.EngineGridSize) + (width - 1) * DataSysBattleGrid.EngineGridSize * 0.5f;
            // Rows extend downward, so the centre moves further in negative z. With row 1 and
            // height 2: z = 0 - (1 + 2) - 1 = -4, between rows 1 (-3) and 2 (-5).
            float z = _originPosition.z - (DataSysBattleGrid.EngineGridSize / 2 + row * DataSysBattleGrid.EngineGridSize) - (height - 1) * DataSysBattleGrid.EngineGridSize * 0.5f;
            return new Vector3(x, 0, z);
        }
        /// <summary>
        /// 更新指针所绑定的模型和提示信息
        /// </summary>
        /// <param name="position"></param>
        private void UpdateDargModalAndClearTempData(Vector3 position)
        {
            //模型
            if (null != fingerModal)
            {
                // Runs only after the preview has loaded; before that, the grids are not refreshed
                // by this path.
                fingerModal.transform.position = position;
                HideGroupModels();
                //要更新整体数据信息，起码要清除数据
                RefreshBattleGrids();
            }
            //提示信息没有，不用这样处理
        }
        private Vector2 GetScreenInputOffsetY(config.PBWarriorItemConf conf)
        {
            // The offset is a fraction of the screen height that grows with the warrior's height
            // in cells, so the sample point shifts by the same proportion on any resolution.
            return new Vector2(0, (DataSysBattleGrid.UserScreenInputYBaseoffset + DataSysBattleGrid.UserScreenInputYWarrioroffset * conf.height) * Screen.height);
        }
        /// <summary>
        /// 屏幕点转换成世界点
        /// </summary>
        private Vector3 GetWarriorWorldPos(Vector2 screenPos, Vector2 screenOffset)
        {
            // The world point comes from the scene manager's terrain intersection at the shifted
            // screen position.
            return App.Game.LogicSceneMgr.GetTerrainInsect(screenPos + screenOffset);
        }
        private void MakeSureResPrepared(config.PBWarriorItemConf conf, long id)
        {
            // fingerModal stays null until loading completes, so each drag event in that window
            // starts another load. The callback destroys any preview already stored and keeps the
            // latest one.
            if (fingerModal == null)
            {
                // Built at grid 0,0 with removeLogicObj true, so its logic objects are released
                // after loading and only the GameObject serves as the preview.
                LogicObj logicObj = CreateHeroGroup(conf, id, 0, 0, true);
                // Captured per request; ClearModelRes changes previewLoadVersion, which tells the
                // callback this load is stale.
                int version = previewLoadVersion;
                logicObj.AddOnLoaded((go) =>
                {
                    // A preview that loads after the models were cleared is not kept.
                    if (version != previewLoadVersion)
                    {
                        GameObject.Destroy(go);
                        return;
                    }
                    // Replacing an existing preview destroys it first, so only one preview is
                    // left.
                    if (fingerModal != null)
                    {
                        GameObject.Destroy(fingerModal);
                    }
                    fingerModal = go;
                });
            }
        }

        /// <summary>
        /// Creates a hero model and, once it loads, its led soldiers as children placed by their
        /// offsets relative to the hero. With removeLogicObj false, the hero and each soldier get
        /// data components for play. With true, their logic objects are released so only the
        /// GameObjects remain.
        /// </summary>
        private LogicObj CreateHeroGroup(config.PBWarriorItemConf conf, long id, int leftGrid, int topGrid, bool removeLogicObj)
        {
            WarriorInfo heroInfo = null;
            LogicObj heroLogicObj = LogicObjFactory.CreateTempWarroir(SysUtil.GenId(), conf, true);
            // Placed at the centre of its footprint so a multi-cell hero sits over every cell it
            // covers.
            heroLogicObj.LocalPosition = GetWarriorCenterPosition(leftGrid, topGrid, conf.width, conf.height);
            heroLogicObj.AddOnLoaded((heroGo) =>
            {
                Transform heroTm = heroGo.transform;
                heroTm.Rotate(Vector3.up, 90.0f);
                // heroInfo is filled in through the ref argument and shared with the soldier
                // callbacks, which read it for the hero's offset.
                WarriorInfo[] soldiers = App.Game.ConfigureMgr.GetLeadSoldiers(id, leftGrid, topGrid, ref heroInfo); // heroInfo out the update date
                if (soldiers != null)
                {
                    //遍历构建士兵
                    foreach (WarriorInfo soldier in soldiers)
                    {
                        LogicObj soldierLogicObj = LogicObjFactory.CreateTempWarroir(SysUtil.GenId(), App.Game.ConfigureMgr.GetWarriorConf(soldier.Type), true);
                        WarriorInfo theWarrior = soldier;
                        // Each soldier sits at the hero's position plus the difference between its
                        // own offset and the hero's offset.
                        soldierLogicObj.LocalPosition = heroTm.position + Battle3DState.GetPositionOffset(theWarrior, true) - Battle3DState.GetPositionOffset(heroInfo, true);
                        soldierLogicObj.AddOnLoaded((soldierGo) =>
                        {
                            // A soldier that loads after its hero's GameObject was destroyed is
                            // discarded, since Unity reports a destroyed object as equal to null.
                            if (heroGo == null)
                            {
                                GameObject.Destroy(soldierGo);
                                return;
                            }
                            Transform soldierTm = soldierGo.transform;
                            soldierTm.Rotate(Vector3.up, 90.0f);
                            soldierTm.position = soldierLogicObj.LocalPosition;
                            // Parenting makes soldiers move and get destroyed together with the
                            // hero model.
                            soldierTm.parent = heroTm;
                            if (removeLogicObj)
                            {
                                soldierLogicObj.Release(false);
                            }
                            else
                            {
                                // datacomp of soldier
                                InitiateDataComp(soldierLogicObj, theWarrior);
                            }
                        });
                    }
                }
                if (removeLogicObj)
                {
                    heroLogicObj.Release(false);
                }
                else
                {
                    // datacomp of hero
                    InitiateDataComp(heroLogicObj, heroInfo);
                }
            });
            return heroLogicObj;
        }
        /// <summary>
        /// Skips silently when the object, the warrior info or the data component is missing.
        /// </summary>
        private static void InitiateDataComp(LogicObj logicObj, WarriorInfo warriorInfo)
        {
            if (null != logicObj && null != warriorInfo)
            {
                CharacterDataComp data = logicObj.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA) as CharacterDataComp;
                if (null != data)
                {
                    data.Initiate(warriorInfo.Type, warriorInfo.source, warriorInfo.level, warriorInfo.leftGrid, warriorInfo.topGrid, true, true);
                }
            }
        }
        /// <summary>
        /// 从屏幕坐标点获取战场豆腐块上对应的对象
        /// </summary>
        /// <param name="screenPos">点按的屏幕坐标点</param>
        /// <returns>null:没有点击到可以拾取的对象</returns>
        private LogicObj GetActorByScreenPosition(Vector2 screenPos)
        {
            // Picks the own unit covering the grid cell under the pointer, or returns null.
            Vector3 realPoint = GetWarriorWorldPos(screenPos, Vector2.zero);  // world position
            // Points past the board origin on either axis lie before column or row 0, so nothing
            // is picked there.
            if (realPoint.x > DataSysBattleGrid.boardZeroPosition.x || realPoint.z > DataSysBattleGrid.boardZeroPosition.z)
            {
                return null;
            }
            // Rounds to the nearest cell centre. With origin x 0, cell size 2 and x -7.9: (0 - 1 +
            // 7.9)/2 + 0.5 = 3.95, which truncates to column 3. With x -8.1 the value is 4.05,
            // giving column 4.
            int col = (int)((DataSysBattleGrid.boardZeroPosition.x - DataSysBattleGrid.EngineGridSize / 2 - realPoint.x) / DataSysBattleGrid.EngineGridSize + 0.5f);
            int row = (int)((DataSysBattleGrid.boardZeroPosition.z - DataSysBattleGrid.EngineGridSize / 2 - realPoint.z) / DataSysBattleGrid.EngineGridSize + 0.5f);
            if (col >= 0 && row >= 0 && col < DataSysBattleGrid.battleEndCol && row < DataSysBattleGrid.battleEndRow)
            {
                DataSysBattleGrid _battleGrids = (DataSysBattleGrid)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLE);
                BattleGridData gridData = _battleGrids.GetGridData(col, row);
                // Only cells flagged as the player's own army return their referenced actor, so
                // enemy units cannot be lifted.
                if (gridData != null && gridData.isMyArmy)
                {
                    return gridData.referencedActor;
                }
            }
            return null;
        }
        /// <summary>
        /// 根据世界坐标的某点更新战场中的缓存数据
        /// </summary>
        /// <param name="worldPos">3d世界坐标点</param>
        /// <param name="conf"></param>
        /// <param name="inputAction">拖拽中或确认放置</param>
        private void UpdateDataByWorldPosition(Vector3 worldPos, config.PBWarriorItemConf conf, int inputAction)
        {
            // Treats worldPos as the centre of the footprint and shifts it to the centre of the
            // anchor cell, the highest column and first row. Example with width 2 and cell size 2:
            // worldPos.x -6 becomes -7, which gives column 3.
            float x = worldPos.x - ((conf.width - 1) * DataSysBattleGrid.EngineGridSize * 0.5f);
            float z = worldPos.z + ((conf.height - 1) * DataSysBattleGrid.EngineGridSize * 0.5f);
            int col = (int)((DataSysBattleGrid.boardZeroPosition.x - DataSysBattleGrid.EngineGridSize / 2 - x) / DataSysBattleGrid.EngineGridSize + 0.5f);
            int row = (int)((DataSysBattleGrid.boardZeroPosition.z - DataSysBattleGrid.EngineGridSize / 2 - z) / DataSysBattleGrid.EngineGridSize + 0.5f);
            bool updateOK = false;
            // x0 and z0 are the board edges at startCol and startRow; points beyond them are out
            // of bounds.
            float x0 = DataSysBattleGrid.boardZeroPosition.x - DataSysBattleGrid.startCol * DataSysBattleGrid.EngineGridSize;
            float z0 = DataSysBattleGrid.boardZeroPosition.z - DataSysBattleGrid.startRow * DataSysBattleGrid.EngineGridSize;
            // The anchor is valid when col is in [startCol + width - 1, battleEndCol - 1] and row
            // is in [startRow, battleEndRow - height], so the whole footprint fits on the board.
            if (!(x > x0 || z > z0)
                && !(col > DataSysBattleGrid.battleEndCol - 1 || row >= DataSysBattleGrid.battleEndRow - conf.height + 1 || col < DataSysBattleGrid.startCol + conf.width - 1 || row < DataSysBattleGrid.startRow))
            {
                //在合法区域内的骨架：根据当前状态吸附到战场内或则强行带入战场
                if (inputAction == InputActionId.IA_OnePointDrag)
                {
                    Vector3 center = GetWarriorCenterPosition(col, row, conf.width, conf.height);
                    float _dis = Vector3.Distance(center, worldPos);
                    // During a drag the preview snaps to the cell centre when it is closer than
                    // AdsorbDistance and otherwise follows the pointer freely.
                    UpdateDargModalAndClearTempData(_dis < DataSysBattleGrid.AdsorbDistance ? center : worldPos);
                    ChangeGridCachedData(col, row, conf);
                }
                else if (inputAction == InputActionId.IA_OnePointDragExit)
                {
                    // Releasing inside the valid area hands off to PutWarriorOnGrid with the
                    // current preview as the model to destroy.
                    PutWarriorOnGrid(col, row, conf, fingerModal);
                }
                updateOK = true;
            }
            if (!updateOK)
            {
                if (inputAction == InputActionId.IA_OnePointDrag)
                {
                    UpdateDargModalAndClearTempData(worldPos);
                }
                else if (inputAction == InputActionId.IA_OnePointDragExit)
                {
                    // Releasing outside the board returns a lifted board warrior to the panel and
                    // recalculates fight power. A panel selection simply returns with nothing
                    // consumed.
                    if (draggingWarrior != null)
                    {
                        //如果是拖动战场中的武将出战场，给点提示
                        BattleMainFrame.BackOneWarrior(DataSysCharacter.CurrentActiveCharacterGID);
                        App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BattleFrame).CallWapperFunction("CalculateMyFightCap");
                    }
                    if (fingerModal != null)
                    {
                        GameObject.Destroy(fingerModal);
                        fingerModal = null;
                    }
                    ClearModelRes();
                }
            }
        }

        /// <summary>
        /// 查看角色详情
        /// </summary>
        /// <param name="screenPos"></param>
        private void TryShowEnemyInfo(Vector2 screenPos)
        {
            // Skipped while the active guide's arrow points at this UI path, so the tip frame does
            // not open during that guide step.
            if (null != App.Game.NewbieGuideMgr.ActiveNewbieGuide && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "MainUIS/SoldierBoard/AnchorBottom/WarriorItem1")
            {
                return;
            }
            
            Vector3 realPoint = GetWarriorWorldPos(screenPos, Vector2.zero);
            // Hit testing uses ground coordinates, with world z mapped to the vector's second
            // component.
            Vector2 groundPos = new Vector2(realPoint.x, realPoint.z);
            // Stops at the first enemy temporary warrior whose click test contains the point.
            App.Game.LogicSceneMgr.FindLogicObj(LogicObjTypeID.OT_TEMP_WARRIOR, (logicObj) =>
            {
                CharacterDataComp _characterInfo = (logicObj.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA) as CharacterDataComp);
                if (null != _characterInfo && !_characterInfo.isMyArmy && _characterInfo.ClickTest(groundPos))
                {
                    ShowWarriorInfo(_characterInfo.CharacterIDs, _characterInfo.Level);
                    return true;
                }
                return false;
            });
        }
        private void ShowWarriorInfo(SelectCharacterIDs ids, int level)
        {
            // The static fields are set before either call, so the reopened or already open frame
            // shows this warrior and level.
            EnemyWarriorTipsFrame.level = level;
            EnemyWarriorTipsFrame.showIDs = ids;
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EnemyWarriorTipsFrame))
            {
                EnemyWarriorTipsFrame.Instance.ShowInfo();
            }
            else
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.EnemyWarriorTipsFrame);
            }
        }
        #region 自动布阵
        /// <summary>
        /// Places carried heroes first, short range before long range, and then warriors into the
        /// remaining space, and finally recalculates fight power.
        /// </summary>
        public void AutoFormation()
        {
            // Cleared so that placements below count as panel uses and do not try to swap with a
            // lifted warrior.
            draggingWarrior = null;  //屏蔽重计算时候使用正在拖动的武将的情况
            var userSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            var userLevelConf = App.Game.ConfigureMgr.GetUserLevelConf(userSys.ViewUser.level);
            maxHeroInBattleNum = userLevelConf.battleCount;
            // Elite and raid instances replace the level-based cap with the first eMaxRoles
            // constraint found. Without such a constraint the level cap stays.
            if (Battle3DState.CurrentBattleType == EBattle3DType.eEliteInstance || Battle3DState.CurrentBattleType == EBattle3DType.eRaidInstance)
            {
                var battleState = App.Game.GameStateMgr.ActiveState as Battle3DState;
                var constrans = battleState.GetConstrains();
                foreach (var c in constrans.Constrans)
                {
                    if(c.type == BattleConstrain.Type.eMaxRoles)
                    {
                        maxHeroInBattleNum = c.count;
                        break;
                    }
                }
            }
            // Heroes already on the board count against the cap, so only the remaining slots are
            // filled.
            curHeroInBattleCount = BattleMainFrame.CurrentHeroInBattleCount();
            this.shortDisHeros.Clear();
            this.longDisHeros.Clear();
            // Rebuilt before sorting or power lookups so GetLBEHero searches the current carried
            // heroes.
            this.CreateAllLBEHeroInfos();
            List<PBViewHero> _allSavedHeros = new List<PBViewHero>();
            foreach (var heroId in BattleMainFrame.CarryedHeros.Keys)
            {
                _allSavedHeros.Add(ConfigureMgr.GetHeroView(heroId));
            }
            foreach (PBViewHero hero in _allSavedHeros)
            {
                // A carried count of 0 means the hero is not available to place.
                if (BattleMainFrame.CarryedHeros[hero.id] == 0)
                {
                    continue;
                }
                // Friend heroes are skipped when an entry in CarryedFriendHeros has a value of 0
                // and its key maps, through the quick-find table, to this hero's gid.
                bool isFriendHero = Radical.FindIndex(BattleMainFrame.CarryedFriendHeros, e => BattleMainFrame.CarryedFriendHerosQuickFindGiddHeros[e.Key] == hero.gid && e.Value == 0) != -1;
                if (isFriendHero)
                {
                    continue;
                }
                // Range 1 or less counts as short range. Queue order follows the enumeration order
                // of CarryedHeros.Keys.
                PBWarriorItemConf confHero = App.Game.ConfigureMgr.GetHeroConf(hero.id);
                if (confHero.attackRange <= 1)
                    this.shortDisHeros.Enqueue(hero.id);
                else
                    this.longDisHeros.Enqueue(hero.id);
            }
            shortDisWarriors.Clear();
            longDisWarriors.Clear();

            //写在英雄上阵之后，不然我不知道当前上阵了几个英雄，我要计算上阵 数量-最大数量=可上阵数量
            PutShortDistanceHero();
            // Long-range heroes take the cells left after the short-range heroes are placed.
            PutLongDistanceHero();
            //写在英雄上阵之后，可选上阵兵只能是英雄上阵剩下的格子可摆下的
            PutShortDistanceWarrior();
            // Warriors follow the heroes and can only use cells the heroes left free.
            PutLongDistanceWarrior();
            // Reset so the guide's row skip can apply again on the next run.
            newbeGuidePutHeroMark = false;
            App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BattleFrame).CallWapperFunction("CalculateMyFightCap");
        }
        /// <summary>
        /// 判断是否是空单元格
        /// </summary>
        /// <param name="rect"></param>
        /// <returns>是或否</returns>
        public bool IsEmptyCell(GridRect rect)
        {
            // Columns run from rect.c down to rect.c - width + 1 and rows from rect.r up to rect.r
            // + height - 1. Example: c 3, r 1, 2x2 checks (3,1), (3,2), (2,1) and (2,2).
            for (int _x = rect.c; _x > rect.c - rect.width; --_x)
                for (int _z = rect.r; _z < rect.r + rect.height; ++_z)
                {
                    if (battleGrids.IsOccupied(_x, _z))
                    {
                        return false;
                    }
                }
            return true;
        }
        /// <summary>
        /// 判断我能不能放战士
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public bool CanPutSelfWarrior(GridRect rect)
        {
            // Stricter than IsEmptyCell: every cell must exist on the grid and allow occupation,
            // which keeps the footprint inside the player's area.
            for (int c = rect.c; c > rect.c - rect.width; --c)
            {
                for (int r = rect.r; r < rect.r + rect.height; ++r)
                {
                    // The existence check comes first so GetGridData is never called for a missing
                    // cell.
                    if (!battleGrids.HaveThisGrid(c, r) || !battleGrids.GetGridData(c, r).CanOccupy)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The four wrappers fix the placement order used by AutoFormation: short heroes, long
        /// heroes, short warriors, long warriors.
        /// </summary>
        public void PutShortDistanceHero()
        {
            PutHero(this.shortDisHeros);
        }
        public void PutLongDistanceHero()
        {
            PutHero(this.longDisHeros);
        }
        public void PutShortDistanceWarrior()
        {
            PutWarrior(this.shortDisWarriors);
        }
        public void PutLongDistanceWarrior()
        {
            PutWarrior(this.longDisWarriors);
        }
        #region 放置战士相关
        private void PutHero(Queue<long> heros)
        {
            long _heroId;
            // Stops when the queue empties, the cap is reached, or no free 2x2 area remains.
            // Heroes still queued at that point are not placed.
            while (heros.Count > 0 && curHeroInBattleCount < maxHeroInBattleNum)
            {
                _heroId = heros.Dequeue();
                GridRect emptyRect;
                //新手引导的英雄上阵，比较特殊，不会布阵到第0,1行
                if (!newbeGuidePutHeroMark && App.Game.NewbieGuideMgr.ActiveNewbieGuide != null)
                {
                    // While the guide arrow points at these two UI paths, the first hero placed
                    // skips one row beyond startRow. Later heroes in the same run search from
                    // startRow.
                    if (App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "MainUIS/MainPanel/AnchorRight/Root/SmallBoard/AutoLoad"
                        || App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "MainUIS/MainPanel/AnchorBottomRight/Confirm")
                    {
                        // Heroes are always searched with a 2x2 footprint, whatever their config
                        // size.
                        emptyRect = GetFirstEmptyCell(2, 2, 1);
                        newbeGuidePutHeroMark = true;
                    }
                    else
                    {
                        emptyRect = GetFirstEmptyCell(2, 2, 0);
                    }
                }
                else
                {
                    emptyRect = GetFirstEmptyCell(2, 2, 0);
                }
                if (emptyRect != null)
                {
                    PBWarriorItemConf _conf = App.Game.ConfigureMgr.GetHeroConf(_heroId);
                    // Calls PutOneWarrior directly, which skips PutWarriorOnGrid's occupancy and
                    // cap checks; the free-area search and curHeroInBattleCount take their place.
                    PutOneWarrior(emptyRect.c, emptyRect.r, _conf, new SelectCharacterIDs(_heroId, _conf.gid));
                    ++curHeroInBattleCount;
                }
                else
                {
                    break;
                }
            }
        }
        private void PutWarrior(Queue<int> warriors)
        {
            int _warriorId;
            while (warriors.Count > 0)
            {
                // Peeks first so a warrior with no free area is not placed but still moves on to
                // the next entry.
                _warriorId = warriors.Peek();
                PBWarriorItemConf _conf = App.Game.ConfigureMgr.GetWarriorConf(_warriorId);
                GridRect emptyRect = GetFirstEmptyCell(_conf.width, _conf.height);
                if (emptyRect != null)
                {
                    PutOneWarrior(emptyRect.c, emptyRect.r, _conf, new SelectCharacterIDs(0, _conf.gid));
                }
                // Dequeues only while more than one entry remains, so the last warrior id stays in
                // the queue after the loop.
                if (warriors.Count > 1)
                    warriors.Dequeue();
                else
                {
                    break;
                }
            }
        }
        #endregion
        #region 战力相关
        /// <summary>
        /// 使用战力的相关东西
        /// </summary>
        private void CreateAllLBEHeroInfos()
        {
            var list = new List<PBViewHero>();
            var userSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            var warriorSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            // Carried hero IDs not found in the user's hero list are skipped.
            foreach (var heroId in warriorSys.CarryedHeros)
            {
                var hero = userSys.ViewUser.heroes.Find((e) => e.id == heroId);
                if (hero != null)
                {
                    list.Add(hero);
                }
            }
            // The battle-logic warriors built here are used by the power and friend lookups.
            LBEHeros = GameLogicUtil.CreateWarriors(list.ToArray());
        }
        /// <summary>
        /// 战力比较器
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        /// <returns></returns>
        int DefaultComparator(PBViewHero lhs, PBViewHero rhs)
        {
            // Each comparison computes both fight powers again without caching.
            var leftPower = GetFightPower(lhs);
            var rightPower = GetFightPower(rhs);

            // Returns -1 when lhs is stronger, so sorting with this comparer puts the highest
            // fight power first.
            return leftPower == rightPower ? 0 : (leftPower < rightPower ? 1 : -1);
        }
        public float GetFightPower(PBViewHero Hero)
        {
            var curLBEHero = GetLBEHero(Hero);
            // Power counts the hero and fellows without tech at the hero's soldier level.
            // GetLBEHero returns null when no entry matches the hero's gid.
            float fightPower =  PowerRankManager.Instance.ComputeHeroAndFellowWithoutTech((HeroInfo)curLBEHero.WarriorInfo, Hero.soldierLevel);
            return fightPower;
        }
        #endregion
        /// <summary>
        /// 找到第一个为空的单元格
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="addRow">意思是忽略多少row检查</param>
        /// <returns></returns>
        public GridRect GetFirstEmptyCell(int width, int height, int addRow = 0)
        {
            // A single GridRect is reused across the scan and returned as found, so the returned
            // rect holds the last position tested.
            GridRect rect = new GridRect();
            rect.c = 0;
            rect.r = 0;
            rect.width = width;
            rect.height = height;

            int startRow = DataSysBattleGrid.startRow;
            startRow += addRow;
            // Columns start at startCol + width - 1 so the footprint's lowest column is startCol.
            // Scanning goes column by column, trying every row before moving to the next column.
            for (int i = DataSysBattleGrid.startCol + width - 1; i < DataSysBattleGrid.battleEndCol; i++)
            {
                // Rows stop at battleEndRow - height so the footprint fits vertically; addRow
                // moves the first row tried down the board.
                for (int j = startRow; j < (DataSysBattleGrid.battleEndRow - height + 1); j++)
                {
                    rect.c = i;
                    rect.r = j;
                    // Returns null only when no position in the scan has a free footprint.
                    if (IsEmptyCell(rect))
                    {
                        return rect;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 从LBE列表中得到一个英雄
        /// </summary>
        private LBE.Warrior GetLBEHero(view.PBViewHero Hero)
        {
            LBE.Warrior curLBEHero = null;
            for (int i = 0; i < LBEHeros.Length; ++i)
            {
                // Matches by Type against the hero's gid and returns the first match.
                if (LBEHeros[i].Type == Hero.gid)
                {
                    curLBEHero = LBEHeros[i];
                    break;
                }
            }
            return curLBEHero;
        }
        /// <summary>
        /// 得到所有的第二武将
        /// </summary>
        /// <returns></returns>
        private int[] GetFriends(int CurHeroId)
        {
            List<int> friendIds = new List<int>();
            foreach (var LBEHero in LBEHeros)
            {
                // Keeps the Type of every entry whose Id differs from the argument; the comparison
                // uses Id while the result holds Type values.
                if (LBEHero.Id != CurHeroId)
                {
                    friendIds.Add(LBEHero.Type);
                }
            }
            return friendIds.ToArray();
        }
        #endregion
    }
}
