/*
 * Runs a 3D battle as a game state, from loading through the live fight, its result, and replays.
 * Enter resets the scene and builds a BattleManager engine. It loads the playback list and starts
 * caching character assets. When the last cached-asset event arrives, it either waits for the
 * player to arrange troops or moves the camera straight into a replay. Each frame, Update advances
 * the engine and then steps the running state stored in eState: fighting, then result, then idle
 * or the upgrade frame. Engine callbacks swap operation managers, spawn warrior views, chain
 * sequence waves and send each battle type's result request, while static fields set before
 * switching (battle type, level configs, skip and surrender flags) carry the context and Exit
 * resets most of them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LittleEmpire2.Log;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;

using LBE;
using LBE.Ralrorex;
using LBE.Data;
using LBE.Configs;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Core;

using rpc;
using config;
using view;
using System;
using Assets.Scripts.Battle;
using Assets.Scripts.GameLogic.LogicObjs.Weapon;

namespace LittleEmpire2.GameLogic.GameState
{
    public class Battle3DState : GameState
    {
        public enum EBattleState
        {
            ePreparePVE = 0,
            ePrepareBattle,
            eFighting,
            eResult,
            eIdle,
            eShowUpgradeFrame,
        }

        public enum EReportType
        {
            eNormal = 0,
            eChicken,
        }

        /// <summary>
        /// Running state read by Update's state machine. It is static, so it keeps its value
        /// between Battle3DState instances and other code can read it without a reference to the
        /// state.
        /// </summary>
        public static EBattle3DRunningState eState = EBattle3DRunningState.ePrepareBattle;

        /// <summary>
        /// Set by BattleSkip and cleared at the end of OnFinish. While it is set, OnFinish also
        /// destroys flying weapons and cancels warriors' start effects, because the engine jumped
        /// to the end without playing them out.
        /// </summary>
        public static bool IsSkippingBattle;
        /// <summary>
        /// True from the engine's OnStart until the result state, a surrender or BattleQuit turns
        /// it off.
        /// </summary>
        public static bool IsBattleEngineRunning;
        public static bool NeedGoBackToMainCityWhenExitFromBattle;
        /// <summary>
        /// EnterBattle clears this and PlayPlayback sets it. While it is set, sequence waves are
        /// not recorded into pvePlaybackDataList. WarriorRunToTherePosition then only prepares
        /// waves after the first, because PlayPlayback already prepared the first.
        /// </summary>
        public static bool IsPlayingPlayBack;
        /// <summary>
        /// Set by Enter when an instance CG is to be shown. Cleared by the CG controller's finish
        /// callback in LoadPlayback.
        /// </summary>
        public static bool IsPlayingCG;


        //pve battle parameters
        public static int InstanceDifficulty;
        public static int InstanceStar;
        public static InstanceLevelConfig CurrInstanceLevelConfig;
        public static EliteInstanceConfig CurrEliteInstanceConfig;
        public static AllianceInstanceLevelConfig CurrAllianceInstConfig;
        public static EventInstanceLevelConfig CurrRaidInstanceLevelConfig;
        public static AbyssInstanceLevelConfig CurrAbyssConfig;
        public static int CurrRaidType;
        public static int CurrRaidBelongType;
        public static int RaidInstanceType;//0=normal 1=revenge
        public static int RaidInstanceDifficulty;
        public static EBattle3DType CurrentBattleType;//战斗类型
        /// <summary>
        /// In the result state, Update waits on this flag before leaving a first fight. OnFinish
        /// sets it true at once for types whose outcome needs no server reply. For request types it
        /// sets it false, and in this class only the abyss reply handler turns it back on.
        /// </summary>
        public static bool BattleResultMessageBack;//战斗结果服务器返回
        public static bool AllResReady;//所有依赖资源都已下载
        public static bool NeedInstanceBuff;//元素塔buff
        /// <summary>
        /// When set, StartFight jumps straight to BattleSkip. PrepareRestartBattle presses the
        /// confirm button on its own. A loot battle also keeps its camera where it is instead of
        /// moving to the player's army.
        /// </summary>
        public static bool AutoSkipThisBattle;
        public static bool ForceCloseSkipThisBattle;
        public static bool isRevertShow;
        public static bool IsSurrender;
        /// <summary>
        /// Reset to eNormal by Exit. BattleQuit checks it for eAbyss so that quitting a report
        /// returns to the abyss field.
        /// </summary>
        public static EBattle3DReportType CurrentReportType = EBattle3DReportType.eNormal;
        public static long PVPArenaMailId = -1;
        /// <summary>
        /// EnterBattle picks this from the state being left (building or adventure chapter), and
        /// other states keep the previous value. BattleQuit reads it to choose where to go back to.
        /// </summary>
        private static EBattle3DQuitSceneJumpType battleQuitJumpType = EBattle3DQuitSceneJumpType.jumpToMainCity;

        /// <summary>
        /// Overrides whatever EnterBattle chose. It takes effect only if called after EnterBattle
        /// and before BattleQuit.
        /// </summary>
        public static void ChangeBattleQuitJumpType(EBattle3DQuitSceneJumpType type)
        {
            battleQuitJumpType = type;
        }

        /// <summary>
        /// Multiplier for game time. The setter reapplies Time.timeScale right away, so assigning
        /// it also ends any speed-up. BattleSpeedUp steps it through 1, 2 and 4.
        /// </summary>
        public int CurrentBattleSpeed
        {
            get
            {
                return currentBattleSpeed;
            }
            set
            {
                currentBattleSpeed = value;
                UpdateTimeScale();
            }
        }
        int currentBattleSpeed = 1;

        /// <summary>
        /// Set from the engine's freezing callbacks through NotifyFreezing. The setter reapplies
        /// the time scale so the frozen moment runs at normal speed.
        /// </summary>
        public bool IsFreezing
        {
            get
            {
                return isFreezing;
            }
            set
            {
                isFreezing = value;
                UpdateTimeScale();
            }
        }
        bool isFreezing = false;

        /// <summary>
        /// The game runs at the battle speed, and at normal speed while a big spell freezes the
        /// field.
        /// </summary>
        private void UpdateTimeScale()
        {
            // Example: at speed 4, freezing gives a scale of 1. Clearing the freeze restores 4,
            // because the speed is kept in its own field.
            Time.timeScale = isFreezing ? 1F : currentBattleSpeed;
        }

        /// <summary>
        /// Index into playbackDataList of the wave being fought or replayed. It is 0 for single
        /// battles.
        /// </summary>
        public int CurPlayingPlaybackIndex
        {
            get
            {
                return playingPlayBackIndex;
            }
        }

        public Battle3DState(int id)
            : base(id)
        {

        }

        /// <summary>
        /// The active scene camera. SetSceneController replaces it and deactivates the previous
        /// one. SetCameraPosition, CameraMoveTo and the CG path all move or toggle it.
        /// </summary>
        Transform MainCamera;
        /// <summary>
        /// Created once from a prefab on the first Enter and destroyed in RemoveAll. It lives only
        /// while the battle state does.
        /// </summary>
        Transform freezeCamera;
        /// <summary>
        /// 摄像机开始战斗的位置
        /// </summary>
        Vector3 CameraStartPos;
        /// <summary>
        /// 摄像机观战的位置
        /// </summary>
        Vector3 CenterCameraPosition;
        /// <summary>
        /// Side views sit 0.6 + 2.6 = 3.2 units left or right of CameraStartPos along X.
        /// </summary>
        float CameraAddOffset = 2.6f;

        /// <summary>
        /// Waves of the current battle, in the order they are fought. Later sequence waves reuse
        /// this list instead of reloading it, and PrepareRestartBattle replaces it with what the
        /// scene controller returns.
        /// </summary>
        List<PlaybackData> playbackDataList = new List<PlaybackData>();
        /// <summary>
        /// Encoded playbacks of sequence waves actually fought live. All of them are sent in the
        /// instance request, and Replay swaps them in for playbackDataList.
        /// </summary>
        List<PlaybackData> pvePlaybackDataList = new List<PlaybackData>();
        int playingPlayBackIndex;

        /// <summary>
        /// Result and left army of the previous sequence wave. StartInstanceFight uses them to
        /// leave out heroes who died and to carry over hp and energy. They are cleared when the
        /// last wave finishes.
        /// </summary>
        BattleResult lastBattleResult;
        Army lastBattleLeftArmy;
        /// <summary>
        /// The playback last encoded by SavePlayBack or started by PlayPlayback. Replay falls back
        /// to it for single-wave battles.
        /// </summary>
        PlaybackData resultPlaybackData;

        /// <summary>
        /// True for the live battle. PlayPlayback sets it false, so replays send no result request
        /// and leave the result state halfway through the delay.
        /// </summary>
        bool firstFight = true;
        /// <summary>
        /// Seconds spent in the result state before a first fight can end. OnFinish sets it to 1
        /// for instance levels with SoldierType 1 and to 3 otherwise.
        /// </summary>
        float resultShowDelayTime = 3;
        /// <summary>
        /// Seconds spent in eShowUpgradeFrame before the upgrade frame is shown.
        /// </summary>
        float ShowUpgradeTime = 2.4f;
        /// <summary>
        /// Holds the device sleep setting from before the battle, and Exit writes it back. The
        /// start value -1 is the same as SleepTimeout.NeverSleep.
        /// </summary>
        int originSleepTimeout = -1;
        BattleSceneController battleSceneController;

        /// <summary>
        /// Parent object of the embattle grid pieces. CreateGameBoard builds it only when it is
        /// null, and DestroyGameBoard removes it when the fight starts or the state is cleaned up.
        /// </summary>
        GameObject Board;
        BattleManager battleManager;
        /// <summary>
        /// Built by StartInstanceFight and handed to PrepareBattle by WarriorRunToTherePosition for
        /// non-replay battle types.
        /// </summary>
        ArmyInfo leftArmyInfo;
        ArmyInfo rightArmyInfo;

        //caching
        int totalNeededCacheNum = 0;
        int currentCacheNum = 0;

        /// <summary>
        /// Seconds accumulated in the result and upgrade states. It is reset to 0 whenever one of
        /// those states ends.
        /// </summary>
        float timer;
        bool isViewMyArmy = false;
        /// <summary>
        /// Marks that the halfway check of the result delay has already run for this result.
        /// </summary>
        bool wallEffectPlayed = false;

        /// <summary>
        /// Seconds left before the scenario frame is activated. Only positive values count down,
        /// and LaunchStartMovie sets it to 1.
        /// </summary>
        float scenarioCountDownTime = 0;
        /// <summary>
        /// Static, because PrepareInstanceData fills both configs before the state exists. Each
        /// config is cleared once its movie has played, so it plays only once.
        /// </summary>
        static ScenarioConfig startScenarioConfig;
        static ScenarioConfig endScenarioConfig;

        /// <summary>
        /// Rebuilt by ResetConstrains for every load. StartFight attaches it to the left army
        /// before the engine fights.
        /// </summary>
        BattleConstrains constrains;

        /// <summary>
        /// Set by BattleSkip. Update clears it only for PvP types, when it moves them straight to
        /// idle.
        /// </summary>
        bool isSkipToEnd = false;
        /// <summary>
        /// Stops the skip button from being shown twice. StartFight clears it again for each fight.
        /// </summary>
        bool skipShown = false;

        /// <summary>
        /// Kept so later waves can rebuild the engine with the same grid sizes and margins.
        /// </summary>
        Battle3DStateParam cachedParam;

        /// <summary>
        /// Types of heroes who died in earlier won waves of a sequence. LoadFormation leaves them
        /// off the grid, and their count goes with the instance request.
        /// </summary>
        List<int> leftDeadWarriorsInSequenceBattle = new List<int>();

        // 序列pve
        bool isSequencePve = false;
        /// <summary>
        /// True from a won sequence wave until the next fight's OnStart. Enter also resets it.
        /// </summary>
        public bool IsSequencePveTranslating = false;

        #region API methods
        /// <summary>
        /// Called before entering an instance battle, and also while in battle to load the next
        /// sequence wave. It sets the static level config, and sets the start and end scenarios
        /// only for levels the player is reaching for the first time.
        /// </summary>
        public static void PrepareInstanceData(InstanceLevelData instanceLevelData)
        {
            CurrInstanceLevelConfig = instanceLevelData.config;
            NeedInstanceBuff = instanceLevelData.LevelIdSpecified;

            // 更新config,不再重用同一场战斗数据
            if (App.Game.GameStateMgr.ActiveState is Battle3DState) {
                Battle3DState state = App.Game.GameStateMgr.ActiveState as Battle3DState;
                // Once a sequence is past its first wave, the flag and the recorded waves have to
                // survive the reload. Otherwise the final request would lose the earlier waves.
                if (!state.IsSequencePveAndFirstBattlePassed()) {
                    // A level counts as a sequence only with more than one playback. An array of
                    // one, or none at all, means a single battle.
                    state.isSequencePve = instanceLevelData.SequencePlaybacks != null && instanceLevelData.SequencePlaybacks.Length > 1;

                    state.ClearPvePlaybackDataList();
                }
            }


            int levelId = CurrInstanceLevelConfig.LevelID;

            startScenarioConfig = null;
            endScenarioConfig = null;
            DataSysAdventure dataSys = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
            // Scenarios are set only when the level has rank 0 and is not behind the player's last
            // level. Replays of cleared levels leave both configs null.
            if (dataSys.GetLevelRank(levelId) == 0 && dataSys.LastLevelID <= levelId)
            {
                startScenarioConfig = App.Game.ConfigureMgr.ScenarioConfMgr.QueryConfig(levelId, 1);
                endScenarioConfig = App.Game.ConfigureMgr.ScenarioConfMgr.QueryConfig(levelId, 2);
            }
        }
        /// <summary>
        /// Inside the building state, the fly-in is handed to that state. From anywhere else, the
        /// report opens directly as a battle.
        /// </summary>
        public static void FlyToReport(PlaybackData[] playback) {
            BuildingState state = App.Game.GameStateMgr.ActiveState as BuildingState;
            if (state != null) {
                state.FlyToReport(playback);
            }
            else {
                EnterBattle(EBattle3DType.eBattleReport, playback);
            }
        }

        /// <summary>
        /// An adventure chapter or building state gets the first chance to take the playback. The
        /// battle is entered directly only when neither of them accepts it.
        /// </summary>
        public static void TryFadeinBattle(EBattle3DType battleType, PlaybackData[] playback) {
            bool setted = false;
            AdventureChapterState adState = App.Game.GameStateMgr.ActiveState as AdventureChapterState;
            if (adState != null) {
                setted = adState.SetPlayback(playback);
            }
            else {
                BuildingState buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;
                if (buildingState != null)
                {
                    setted = buildingState.SetPlayback(playback);
                }
            }
            if (!setted) {
                EnterBattle(battleType, playback);
            }
        }

        /// <summary>
        /// Only instance battles are refused while a battle is already active. Every other type
        /// returns true.
        /// </summary>
        public static bool CanEnterBattle(EBattle3DType battleType) {
            return battleType != EBattle3DType.eInstance || !(App.Game.GameStateMgr.ActiveState is Battle3DState);
        }

        /// <summary>
        /// The scene name is resolved here from static configs. For instance-type battles, the
        /// matching Curr...Config must therefore be set before calling.
        /// </summary>
        public static void EnterBattle(EBattle3DType battleType, PlaybackData[] playbackDatas = null, bool switchScene = true)
        {
            EnterBattle(new Battle3DStateParam(battleType, GetSceneName(battleType), playbackDatas), switchScene);
        }

        internal static void EnterBattle(Battle3DStateParam param, bool switchScene = true) {

            // The return target depends on the state being left. Any other state keeps the
            // previous target.
            if (App.Game.GameStateMgr.ActiveState is BuildingState) {
                battleQuitJumpType = EBattle3DQuitSceneJumpType.jumpToMainCity;
            } else if (App.Game.GameStateMgr.ActiveState is AdventureChapterState) {
                battleQuitJumpType = EBattle3DQuitSceneJumpType.jumpToInstance;
            }
            
            // The camera AI is cleared before the switch so the outgoing state's AI does not keep
            // driving the camera into the new scene.
            App.Game.LogicSceneMgr.Camera.CameraAI = null;
            CurrentBattleType = param.battleType;
            IsPlayingPlayBack = false;
            App.Game.GameStateMgr.SwitchTo(GameStateMgr.GAME_STATE_BATTLE3D, param, switchScene);
        }

        public void ClearPvePlaybackDataList()
        {
            pvePlaybackDataList.Clear();
        }

        #endregion

        #region Operate methods

        public BattleManager GetBattleManager()
        {
            return battleManager;
        }

        public BattleConstrains GetConstrains()
        {
            return constrains;
        }

        public List<PlaybackData> GetPlayback()
        {
            return playbackDataList;
        }

        public PlaybackData GetResultPlayback()
        {
            return resultPlaybackData;
        }

        /// <summary>
        /// PvP-style fights share one fixed scene. Expansion fights look up the enlarge config for
        /// the next city level and fall back to a default scene. Instance-type fights take the
        /// Scene field of their current config.
        /// </summary>
        public static string GetSceneName(EBattle3DType battleType)
        {
            string sceneRes;
            switch (battleType)
            {
                case EBattle3DType.eAllianceBattle:
                case EBattle3DType.eArena:
                case EBattle3DType.eLoot:
                case EBattle3DType.eRobSlave:
                case EBattle3DType.eRescueSlave:
                case EBattle3DType.eRandomAttack:
                case EBattle3DType.eCrossArena:
                    sceneRes = "zc02";
                    break;
                case EBattle3DType.eExpand:
                    DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
                    // The lookup uses the city level above the current one, plus the current
                    // enlarge progress.
                    PBEnlargeInstanceConf config = App.Game.ConfigureMgr.GetEnlargeInstanceConf(dataSysUser.ViewUser.cityLevel + 1, dataSysUser.ViewUser.enlargeProgress);
                    if (config != null)
                    {
                        sceneRes = config.scene;
                    }
                    else
                    {
                        sceneRes = "zc01";
                    }
                    break;
                case EBattle3DType.eInstance:
                    sceneRes = CurrInstanceLevelConfig.Scene;
                    break;
                case EBattle3DType.eAllianceInstance:
                    sceneRes = CurrAllianceInstConfig.Scene;
                    break;
                case EBattle3DType.eRaidInstance:
                    sceneRes = CurrRaidInstanceLevelConfig.Scene;
                    break;
                case EBattle3DType.eEliteInstance:
                    sceneRes = CurrEliteInstanceConfig.Scene;
                    break;
                case EBattle3DType.eCrusade:
                    sceneRes = "zc06";
                    break;
                case EBattle3DType.eAbyss:
                    sceneRes = CurrAbyssConfig.Scene;
                    break;
                default:
                    sceneRes = "zc01";
                    break;
            }
            return sceneRes;
        }

        /// <summary>
        /// Color index for the scene. It must cover the same battle types as ChangeColorIndex,
        /// which uses indexes 0 to 2 to pick fog for the PvP-style types.
        /// </summary>
        public static int GetCurrentSceneColorIndex()
        {
            int color = 0;
            switch (CurrentBattleType)
            {
                case EBattle3DType.eAllianceBattle:
                case EBattle3DType.eArena:
                case EBattle3DType.eLoot:
                case EBattle3DType.eRobSlave:
                case EBattle3DType.eRescueSlave:
                case EBattle3DType.eRandomAttack:
                case EBattle3DType.eCrossArena:
                    // The upper bound of the int overload is exclusive, so this yields 0, 1 or 2,
                    // one for each fog case in ChangeColorIndex.
                    color = UnityEngine.Random.Range(0, 3);
                    break;
                case EBattle3DType.eExpand:
                    DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
                    PBEnlargeInstanceConf config = App.Game.ConfigureMgr.GetEnlargeInstanceConf(dataSysUser.ViewUser.cityLevel + 1, dataSysUser.ViewUser.enlargeProgress);                   
                    if (config != null)
                    {
                        color = config.sceneColor;
                    }
                    break;
                case EBattle3DType.eInstance:
                    color = CurrInstanceLevelConfig.SceneColor;
                    break;
                case EBattle3DType.eAbyss:
                    color = CurrAbyssConfig.SceneColor;
                    break;
                case EBattle3DType.eAllianceInstance:
                    color = CurrAllianceInstConfig.SceneColor;
                    break;
                case EBattle3DType.eRaidInstance:
                    color = CurrRaidInstanceLevelConfig.SceneColor;
                    break;
                case EBattle3DType.eEliteInstance:
                    color = CurrEliteInstanceConfig.SceneColor;
                    break;
                case EBattle3DType.eCrusade:
                    color = 0;
                    break;
                default:
                    color = 0;
                    break;
            }
            return color;
        }

        #endregion Operate method

        #region State methods
        /// <summary>
        ///进入战斗场景
        /// </summary>
        public override void Enter(GameStateParam param)
        {
            // Enter can run on an instance left over from an earlier battle, so the wave index and
            // transition flag are reset here.
            playingPlayBackIndex = 0;
            Logger.Log("Battle3D State Begin... :" + CurrentBattleType);
            IsSequencePveTranslating = false;

            // clean data
            App.Game.LogicSceneMgr.Clear();

            // The handler is registered before CacheCharacterAsset below, so every cached-asset
            // event raised during loading reaches the counter.
            App.Game.EventMgr.RegisterHandler(EventID.CachedOneAsset, CacheOneAsset);


            // keep awake
            if (Screen.sleepTimeout != SleepTimeout.NeverSleep)
            {   
                originSleepTimeout = Screen.sleepTimeout;
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            }

            // restore battle speed
            CurrentBattleSpeed = 1;

            // The static camera move type is reset so the first CameraMoveTo in this battle is not
            // skipped as a repeat.
            EmbattleOperation.cameraMoveType = EBattleCameraMoveType.eNone;
            eState = EBattle3DRunningState.ePrepareBattle;
            firstFight = true;
            // The controller goes on the object named "scene", or on "ROOT" if there is none.
            GameObject scene = GameObject.Find("scene");
            if (scene == null)
            {
                scene = GameObject.Find("ROOT");
            }

            if(freezeCamera ==null){
                GameObject freezeCameraPrefb = App.ResourceMgr.LoadRes("FreezingCamera") as GameObject;
                freezeCamera = UnityEngine.Object.Instantiate(freezeCameraPrefb).transform;        
            }
            // This must come before InitBattleEngine, because SetCameraPosition moves the
            // MainCamera that the controller provides.
            SetSceneController(scene.AddComponent<BattleSceneController>());
            battleSceneController.ReduceLightmaps();

            // The parameter is expected to be a Battle3DStateParam. Its grid sizes feed the
            // engine, and its playbacks feed the cache and launch below.
            cachedParam = param as Battle3DStateParam;
            InitBattleEngine(cachedParam);
            RenderSettings.ambientLight = new Color(0.93333334F, 0.93333334F, 0.93333334F);
            ChangeColorIndex();

            App.Game.GUIFrameMgr.SetMainAssetBarActive(true);

            // Embattle input is installed before loading, because Launch and LoadFormation cast
            // OperationMgr to EmbattleOperation.
            App.Game.LogicSceneMgr.OperationMgr = new EmbattleOperation();

            // This is set before CacheCharacterAsset, since LoadPlayback decides through
            // IsSequencePveAndFirstBattlePassed whether to keep the existing wave list.
            if (CurrentBattleType == EBattle3DType.eInstance && cachedParam.playbackDatas.Length > 1) {
                isSequencePve = true;
            } else {
                isSequencePve = false;
            }

            // Loads the wave list, may launch embattle at once, and starts the asset cachers. The
            // fight begins only after CacheOneAsset counts the last asset.
            CacheCharacterAsset(cachedParam.playbackDatas);

            // The two extra directional lights are added only at quality levels above 1.
            if (QualitySettings.GetQualityLevel() > 1)
            {
                InitLight();
            }

            // Fight music starts here unless a CG is going to play first.
            if (!HasInstanceCg()) {
                App.SoundMgr.PlayBkMusic(MusicResources.fight);
            } else {
                IsPlayingCG = true;
                App.SoundMgr.StopBkMusic();
            }

            leftDeadWarriorsInSequenceBattle.Clear();
        }

        // Launch include PrepareBattle and Battle Begins
        private void Launch(PlaybackData playback)
        {
            // While the controller is waiting for a scene transition, embattle is not activated.
            // Arranging the grid is left for later.
            if (!battleSceneController.WaitingTransit())
            {
                ActiveEmbattle();
            }

            // Temp warriors of both sides are created. The formation load then replaces the
            // player's side with the saved layout.
            CreateArmys(playback, true);
            LoadFormation(0);
        }

        /// <summary>
        /// Unless NeedCg is set, the camera turns to the enemy. The scenario frame opens one second
        /// later through Update's countdown.
        /// </summary>
        private void LaunchStartMovie() {
            if (!App.Game.NeedCg) {
                CameraMoveTo(EBattleCameraMoveType.eViewEnemy, false);
            }

            // 结果面板和控制按钮在进场动画时需要消失
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BattleFrame, false);

            // 显示开始剧情
            ScenarioFrame frame = (ScenarioFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ScenarioFrame);
            frame.Config = startScenarioConfig;
            // Update counts this down with scaled time, so at battle speed 2 the real delay is
            // half a second.
            scenarioCountDownTime = 1;
        }

        /// <summary>
        /// Called from Update when a first-fight win has an end scenario. The result frame follows
        /// later through OnEndMovieOver.
        /// </summary>
        public void LaunchEndMovie() {
            // 显示结束剧情
            ScenarioFrame frame = (ScenarioFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ScenarioFrame);
            frame.Config = endScenarioConfig;

            // 结果面板和控制按钮在进场动画时需要消失
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BattleFrame, false);

            App.Game.GUIFrameMgr.Active((int)GameFrameID.ScenarioFrame);
        }

        /// <summary>
        /// Runs when the start scenario ends, or directly from ActiveEmbattle when there is none.
        /// Later sequence waves skip the embattle reset and send the auto-fight-next message
        /// instead.
        /// </summary>
        public void OnStartMovieOver() {
            startScenarioConfig = null;

            if (IsSequencePveAndFirstBattlePassed()) {
                EmbattleOperation.cameraMoveType = EBattleCameraMoveType.eNone;
                BattleMainFrame.Instance.CallWapperFunction("SetVisible", true);
                App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg(ControlId.BattleAutoFightNext));
            }
            else {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.BattleFrame).CallWapperFunction("ResetBattle", null);
                BattleMainFrame.Instance.CallWapperFunction("DelayToViewMyArmy", null);
            }

            if (isSequencePve) {
                // Example: the second of three waves shows "2 / 3".
                string waveText = (playingPlayBackIndex + 1) + " / " + playbackDataList.Count;
                BattleMainFrame.Instance.CallWapperFunction("SetSequenceWaveText", waveText);
            }

        }

        /// <summary>
        /// Leaves the result. With NeedCg it quits the battle at once. Otherwise the state goes to
        /// idle, or to eShowUpgradeFrame if the upgrade frame needs to show, and the result frame
        /// opens.
        /// </summary>
        public void OnEndMovieOver() {
            endScenarioConfig = null;
            if (App.Game.NeedCg) {
                GameTracker.Instance.Track("battleCG", "exit");
                BattleQuit();
                App.SoundMgr.StopBkMusic();
            }
            else {
                eState = PlayerUpgradeFrame.Instance.NeedShow() ? EBattle3DRunningState.eShowUpgradeFrame : EBattle3DRunningState.eIdle;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.BattleResultFrame);
            }
        }

        /// <summary>
        /// Does nothing unless a next level has been queued, for example by OnFinish for a won
        /// sequence wave.
        /// </summary>
        public void TryLoadNextBattle(bool autoStartBattle = false) {
            if (DataSysPlayBackData.NextLevelData != null) {
                battleSceneController.LoadNextScene(DataSysPlayBackData.NextLevelData, autoStartBattle);
            }
        }

        /// <summary>
        /// Battle types whose outcome needs no result request. eBattleReport is not one of them.
        /// </summary>
        public bool IsPvPState()
        {
            bool pvp = false;
            switch (CurrentBattleType)
            {
                case EBattle3DType.eChickRunFight:
                case EBattle3DType.eRobSlave:
                case EBattle3DType.eRescueSlave:
                case EBattle3DType.eCrossArena:
                case EBattle3DType.eAllianceBattle:
                case EBattle3DType.eArena:
                case EBattle3DType.eLoot:
                    pvp = true;
                    break;
            }
            return pvp;
        }

        public override void Update()
        {
            // The engine advances before the timers, so finish callbacks in this frame can move
            // the state to eResult before the switch below runs.
            UpdateBattleEngine();
            if (scenarioCountDownTime > 0) {
                // Time.deltaTime is scaled by Time.timeScale, so the countdown runs faster at
                // higher battle speeds.
                if ((scenarioCountDownTime -= Time.deltaTime) <= 0) {
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.ScenarioFrame);
                    scenarioCountDownTime = 0;
                }
            }
            switch (eState)
            {
                case EBattle3DRunningState.eResult:
                    timer += Time.deltaTime;
                    // A skipped PvP battle goes straight to idle without waiting for the delay. A
                    // live fight still gets its end-of-battle handling.
                    if (isSkipToEnd && IsPvPState()) {
                        isSkipToEnd = false;
                        eState = EBattle3DRunningState.eIdle;
                        if (firstFight)
                        {
                            OnEndMovieOver();
                        }
                    } else {
                        // Halfway through the delay (1.5 s with a delay of 3), replays stop the
                        // engine and go idle. Live fights keep waiting.
                        if (!wallEffectPlayed && timer > resultShowDelayTime / 2)
                        {
                            wallEffectPlayed = true;
                            if (!firstFight)
                            {
                                IsBattleEngineRunning = false;
                                timer = 0;
                                eState = EBattle3DRunningState.eIdle;
                                CurrentBattleSpeed = 1;
                            }
                        }

                        // A live fight needs both the full delay and the server's reply. Until
                        // BattleResultMessageBack is set, it stays in eResult.
                        if (firstFight && timer > resultShowDelayTime)
                        {
                            if (BattleResultMessageBack)
                            {
                                IsBattleEngineRunning = false;
                                timer = 0;
                                CurrentBattleSpeed = 1;
                                // The end scenario plays only when the left side won and a config
                                // exists. Every other outcome goes straight to the result
                                // handling.
                                if (endScenarioConfig != null && battleManager.Result.IsLeftWin) {
                                    eState = EBattle3DRunningState.eIdle;
                                    LaunchEndMovie();
                                } else {
                                    OnEndMovieOver();
                                }
                            }
                        }
                    }
                    break; 
                case EBattle3DRunningState.eShowUpgradeFrame:
                    timer += Time.deltaTime;
                    // Once 2.4 s have passed, the upgrade frame is shown and the state goes idle.
                    if(timer >  ShowUpgradeTime)
                    {
                        PlayerUpgradeFrame.Instance.TryToShow();
                        eState = EBattle3DRunningState.eIdle;
                        timer = 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// Tears down what Enter and InitLight added to the scene: both lights, the controller with
        /// its lightmaps, the freeze camera and the board.
        /// </summary>
        private void RemoveAll()
        {
            GameObject foundRedlight = GameObject.Find("redlight");
            if (foundRedlight != null)
            {
                GameObject.Destroy(foundRedlight);
            }

            GameObject foundBluelight = GameObject.Find("bluelight");
            if (foundBluelight != null)
            {
                GameObject.Destroy(foundBluelight);
            }

            if (battleSceneController != null)
            {
                battleSceneController.RemoveAllLightmaps();
                // Destroying the component removes only the controller. The scene object it was
                // added to stays.
                GameObject.Destroy(battleSceneController);
                battleSceneController = null;
            }

            if(freezeCamera != null)
            {
                GameObject.Destroy(freezeCamera.gameObject);
                freezeCamera = null;
            }

            DestroyGameBoard();
        }

        /// <summary>
        ///离开战斗场景
        /// </summary>
        public override void Exit()
        {
            ForceCloseSkipThisBattle = false;

            // The handler is unregistered first, so late cached-asset events cannot restart a
            // fight after the state has been left.
            App.Game.EventMgr.UnRegisterHandler(EventID.CachedOneAsset, CacheOneAsset);

            playingPlayBackIndex = 0;
            Screen.sleepTimeout = originSleepTimeout;
            // The time scale is forced back even if a freeze was still active. The speed setter
            // below then applies 1 again.
            Time.timeScale = 1F;
            playbackDataList.Clear();
            pvePlaybackDataList.Clear();
            resultPlaybackData = null;
            lastBattleResult = null;
            lastBattleLeftArmy = null;

            App.Game.GUIFrameMgr.SetMainAssetBarActive(true);
            // Restore battle speed

            CurrentBattleSpeed = 1;

            // The engine is cleared and unsubscribed before the scene objects and pools it used
            // are removed.
            RemoveBattleEngine();
            DataSysBattleGrid dataSys = (DataSysBattleGrid)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLE);
            dataSys.ClearAllGridData();
            RemoveAll();
            WeaponsPool.Instance.Clear();

            App.Game.LogicSceneMgr.ClearBattlePool();
            App.Clean();

            // A queued next level must not carry over into a later battle.
            DataSysPlayBackData.NextLevelData = null;
            isRevertShow = false;
            IsSurrender = false;
            App.Game.GUIFrameMgr.CloseAllActiveFrm();

            CurrentReportType = EBattle3DReportType.eNormal;

            isSequencePve = false;
        }

        /// <summary>
        /// Repeats the ground pieces outward for larger armies. Example: a left size of 3 adds two
        /// copies, 6.5 and 13 units to the left. Sizes of 1 or less add nothing.
        /// </summary>
        public void GenerateBattleGroundByArmySize(int leftSize, int rightSize)
        {
            GameObject battleGround_left = GameObject.Find("BattleGround_left");
            if (null != battleGround_left)
            {
                for (int i = 1; i < leftSize; i++)
                {
                    GameObject newBattleGround = GameObject.Instantiate(battleGround_left);
                    newBattleGround.transform.position = battleGround_left.transform.position + Vector3.left * i * 6.5F;
                }
            }
            GameObject battleGround_right = GameObject.Find("BattleGround_right");
            if (null != battleGround_right)
            {
                for (int i = 1; i < rightSize; i++)
                {
                    GameObject newBattleGround = GameObject.Instantiate(battleGround_right);
                    newBattleGround.transform.position = battleGround_right.transform.position + Vector3.right * i * 6.5F;
                }
            }
        }

        private void DestroyGameBoard()
        {
            if (Board != null)
            {
                GameObject.Destroy(Board);
                Board = null;
            }
        }

        /// <summary>
        /// Builds the embattle grid only once per battle. The bounds come from the player's level
        /// config, and the far edge is capped at 6.
        /// </summary>
        public void CreateGameBoard()
        {
            if (Board != null)
            {
                return;
            }
            DataSysUser dataSys = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            PBUserLevelConf config = App.Game.ConfigureMgr.GetUserLevelConf(dataSys.ViewUser.level);
            DataSysBattleGrid.startRow = config.battleRightTopY;
            DataSysBattleGrid.startCol = config.battleRightTopX;
            // Example: with startCol 2 and battleLeftDownX 8, the columns are 2 to 5, because the
            // end is capped at 6 and exclusive.
            DataSysBattleGrid.battleEndRow = System.Math.Min(6, config.battleLeftDownY);
            DataSysBattleGrid.battleEndCol = System.Math.Min(6, config.battleLeftDownX);

            UnityEngine.Object prefab = App.ResourceMgr.LoadRes("GameBoardPiece2");
            Board = new GameObject("GameBoard");
            Vector3 position = DataSysBattleGrid.boardZeroPosition;
            // Half of the 0.6 cell size, so piece centers line up with the grid cells.
            Vector3 offset = new Vector3(0.3F, 0F, 0.3F);
            position -= offset;
            Board.transform.position = position;

            for (int col = DataSysBattleGrid.startCol; col < DataSysBattleGrid.battleEndCol; col++)
            {
                for (int row = DataSysBattleGrid.startRow; row < DataSysBattleGrid.battleEndRow; row++)
                {
                    // Pieces step 0.6 units toward negative X per column and negative Z per row
                    // from the shifted origin.
                    GameObject piece = (GameObject)GameObject.Instantiate(prefab, new Vector3(position.x - col * 0.6F, position.y, position.z - row * 0.6F), Quaternion.identity);
                    piece.GetComponent<GameBoardPiece>().Initiate(col + "," + row, GameBoardPiece.GAME_BOARD_TAG_BATTLE_GRID, Color.white);
                    piece.transform.parent = Board.transform;

                    DataSysBattleGrid dataSysBattleGrid = (DataSysBattleGrid)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLE);
                    BattleGridData data = dataSysBattleGrid.GetGridData(col, row);
                    // When grid data exists for the cell, it keeps the piece as its root. Cells
                    // without data still get a piece.
                    if (data != null)
                    {
                        data.Root = piece;
                    }
                }
            }
        }

        /// <summary>
        /// Existing lights named "redlight" and "bluelight" are reused. RemoveAll destroys them by
        /// those names.
        /// </summary>
        private void InitLight()
        {
            GameObject redLightObject = GameObject.Find("redlight");
            if (redLightObject == null)
            {
                redLightObject = new GameObject();
                redLightObject.name = "redlight";
                redLightObject.AddComponent<Light>();
            }
            redLightObject.transform.rotation = Quaternion.Euler(345F, 87.5F, 54.43F);
            Light light = redLightObject.GetComponent<Light>();
            light.color = new Color(0.8901961F, 0.1647059F, 0F);
            light.intensity = 0.3F;
            light.shadows = LightShadows.None;
            light.renderMode = LightRenderMode.ForcePixel;
            light.type = LightType.Directional;

            GameObject blueLightObject = GameObject.Find("bluelight");
            if (blueLightObject == null)
            {
                blueLightObject = new GameObject();
                blueLightObject.name = "bluelight";
                blueLightObject.AddComponent<Light>();
            }
            blueLightObject.transform.rotation = Quaternion.Euler(359.9F, 272.4F, 235.63F);
            light = blueLightObject.GetComponent<Light>();
            light.color = new Color(0.1411765F, 0.1647059F, 0.6627451F);
            light.intensity = 0.4F;
            light.shadows = LightShadows.None;
            light.renderMode = LightRenderMode.ForcePixel;
            light.type = LightType.Directional;
        }

        /// <summary>
        /// The controller's object must have a child named "ROOT", and it is enabled here. With
        /// NeedCg, that child is also scaled up by 1.5.
        /// </summary>
        public void SetSceneController(BattleSceneController controller)
        {
            battleSceneController = controller;
            controller.gameObject.transform.FindChild("ROOT").gameObject.SetActive(true);
            if (App.Game.NeedCg) {
                controller.gameObject.transform.FindChild("ROOT").gameObject.transform.localScale *= 1.5F;
            }

            if(MainCamera != null)
            {
                MainCamera.gameObject.SetActive(false);
            }
            MainCamera = controller.MainCamera;
            MainCamera.gameObject.SetActive(true);

            // The logic camera wrapper gets the new Unity camera, and the camera path component is
            // added so CameraMoveTo can drive it.
            App.Game.LogicSceneMgr.Camera.UnityCamera = MainCamera.GetComponent<UnityEngine.Camera>();
            MainCamera.gameObject.AddComponent<BattleCameraPath>();
        }

        /// <summary>
        /// Chooses the opening camera view for the battle type. Later sequence waves keep the
        /// current view.
        /// </summary>
        private void InitCamera() {
            switch(CurrentBattleType) {
                case EBattle3DType.eInstance:
                    if (IsSequencePveAndFirstBattlePassed()) {
                        return;
                    }
                    DataSysAdventure dataSys = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
                    int difficulty = dataSys.GetLevelRank(CurrInstanceLevelConfig.LevelID);
                    // The view opens on the player's army when the chosen difficulty is below the
                    // level's recorded rank or the level's EnterStage is 0. Otherwise it opens on
                    // the enemy.
                    if (InstanceDifficulty < difficulty || CurrInstanceLevelConfig.EnterStage == 0)
                    {
                        this.CameraMoveTo(EBattleCameraMoveType.eViewMyArmy, false);
                    }
                    else
                    {
                        this.CameraMoveTo(EBattleCameraMoveType.eViewEnemy, false);
                    }
                    break;
                case EBattle3DType.eExpand:
                case EBattle3DType.eRaidInstance:
                case EBattle3DType.eAllianceInstance:
                case EBattle3DType.eRandomAttack:
                case EBattle3DType.eAbyss:
                    this.CameraMoveTo(EBattleCameraMoveType.eViewEnemy, false);
                    break;
                case EBattle3DType.eAllianceEmbattle:
                case EBattle3DType.eAllianceBattle:
                case EBattle3DType.eArena:
                case EBattle3DType.eCrusade:
                case EBattle3DType.eEliteInstance:
                case EBattle3DType.eChickRunEmbattle:
                case EBattle3DType.eChickRunHelpFriendEmbattle:
                case EBattle3DType.eChickRunFight:
                case EBattle3DType.eCityDefense:
                case EBattle3DType.eHelpCityDefense:
                case EBattle3DType.eRobSlave:
                case EBattle3DType.eRescueSlave:
                case EBattle3DType.eArenaLayOut:
                case EBattle3DType.eCrossArena:
                    this.CameraMoveTo(EBattleCameraMoveType.eViewMyArmy, false);
                    break;
                // With auto skip on, a loot battle leaves the camera where it is.
                case EBattle3DType.eLoot:
                    if (!AutoSkipThisBattle)
                    {
                        this.CameraMoveTo(EBattleCameraMoveType.eViewMyArmy, false);
                    }
                    break;
            }
        }

        /// <summary>
        /// The observe AI starts from the camera's current pose and clip planes, so switching to it
        /// causes no jump.
        /// </summary>
        public void ActiveCameraAI()
        {
            LittleEmpire2.GameLogic.Camera.NormalCamAIParam param = new LittleEmpire2.GameLogic.Camera.NormalCamAIParam();
            param.positon = MainCamera.position;
            param.rotation = MainCamera.rotation;
            param.near = App.Game.LogicSceneMgr.Camera.UnityCamera.nearClipPlane;
            param.far = App.Game.LogicSceneMgr.Camera.UnityCamera.farClipPlane;
            param.moveSpeed = 0.1f;
            App.Game.LogicSceneMgr.Camera.ActiveCameraAI(CameraAIID.BattleObserve, param);
        }

        /// <summary>
        /// When the controller cannot move on to another scene, the result frame starts the next
        /// instance instead.
        /// </summary>
        public void StartNextBattleTransition()
        {
            BeforePrepare();
            if(!battleSceneController.ToNextController())
            {
                BattleResultFrame.Instance.HandleStartNextInstance(null);
            }
        }

        /// <summary>
        /// Restarts from the first wave. Recorded waves, dead heroes, the scene, the engine and the
        /// grid data are all cleared before Launch re-creates the embattle.
        /// </summary>
        public void PrepareRestartBattle()
        {
            ClearPvePlaybackDataList();
            playingPlayBackIndex = 0;
            BeforePrepare();
            leftDeadWarriorsInSequenceBattle.Clear();
            // The controller supplies the list to restart with, and that list replaces the current
            // waves.
            playbackDataList = battleSceneController.Restart(playbackDataList);
            App.Game.LogicSceneMgr.Clear();
            battleManager.Clear();
            EliteInstanceInfoFrame.Instance.Reset();
            DataSysBattleGrid dataSys = (DataSysBattleGrid)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLE);
            dataSys.ClearAllGridData();

            // 客户端重新布局己方队伍
            App.Game.LogicSceneMgr.OperationMgr = new EmbattleOperation();

            Launch(playbackDataList[ playingPlayBackIndex]);

            if (AutoSkipThisBattle)
            {
                App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg(ControlId.BattleConfirmButton));
            }
        }

        public void SetIsSequencePve(bool isSequence) {
            isSequencePve = isSequence;
        }

        /// <summary>
        /// True only in a sequence after its first wave. Board creation, UI hiding, formation
        /// reload and fightHeros reset are all skipped in that case.
        /// </summary>
        public bool IsSequencePveAndFirstBattlePassed() {
            return isSequencePve && playingPlayBackIndex > 0;
        }

        public bool IsSequencePveLastBattle() {
            // Example: with three waves, this is true only at index 2.
            return isSequencePve && playingPlayBackIndex == playbackDataList.Count - 1;
        }

        /// <summary>
        /// Turns on arranging troops. It shows the board for the first wave, enables input and
        /// walls, and then plays the start scenario, a boss preview path, or nothing.
        /// </summary>
        public void ActiveEmbattle()
        {
            if (!IsSequencePveAndFirstBattlePassed()) {
                CreateGameBoard();
            }
            App.Game.LogicSceneMgr.Camera.ActiveCameraAI(CameraAIID.Battle, null);
            App.Game.LogicSceneMgr.OperationMgr.AcceptInput = true;
            battleSceneController.ShowWalls(true);

            if (startScenarioConfig != null && !IsSequencePveAndFirstBattlePassed()) {
                if(App.Game.NeedCg){
                    // Four camera paths run from high corners to points around the center over 2
                    // s. When the move completes, CameraMoveComplete starts the scenario for
                    // eBossPreview.
                    Vector3[] from = new Vector3[4]; 
                    from[0] = new Vector3(13F, 13F, -13F);
                    from[1] = new Vector3(12F, 12F, 12F);
                    from[2] = new Vector3(-11F, 11F, 11F);
                    from[3] = new Vector3(-10F, 10F, -10F);
                    
                    Vector3[] to = new Vector3[4];
                    to[0] = new Vector3(-2, 0, 2);
                    to[1] = new Vector3(-2, 0, -2);
                    to[2] = new Vector3(2, 0, -2);
                    to[3] = new Vector3(2, 0, 2);
                    this.MainCamera.GetComponent<BattleCameraPath>().MoveToByPath(from, to, 2F, EBattleCameraMoveType.eBossPreview);
                    BattleSceneController.SetFog(RenderSettings.fogColor, 16, 40);
                }
                else{
                    LaunchStartMovie();
                }
            } else {
                // With no start scenario, or after the first wave, the post-movie step runs at
                // once.
                OnStartMovieOver();
            }

            // CameraMoveTo ignores repeats of the current move type, so InitCamera has no effect
            // if the view was already set above.
            if (!App.Game.NeedCg) {
                this.InitCamera();
            }
        }

        /// <summary>
        /// Marks the next fight as live, restarts fight music and drops any queued next level.
        /// </summary>
        public void BeforePrepare()
        {
            firstFight = true;
            App.SoundMgr.PlayBkMusic(MusicResources.fight);
            DataSysPlayBackData.NextLevelData = null;
        }

        /// <summary>
        /// Sets fog for the battle type and asks the controller to apply the color index. It also
        /// chooses whether the scene is shown mirrored.
        /// </summary>
        private void ChangeColorIndex()
        {
            int colorIndex = GetCurrentSceneColorIndex();
            // This 50% coin is used for PvP-style types. Instance-type configs override it with
            // their own setting.
            bool isRevert = UnityEngine.Random.Range(0, 2) == 0;
            switch (CurrentBattleType)
            {
                case EBattle3DType.eEliteInstance:
                    BattleSceneController.SetFog(CurrEliteInstanceConfig);
                    isRevert = BattleSceneController.IsSceneRevert(CurrEliteInstanceConfig);
                    break;
                case EBattle3DType.eInstance:
                    BattleSceneController.SetFog(CurrInstanceLevelConfig);
                    isRevert = BattleSceneController.IsSceneRevert(CurrInstanceLevelConfig);
                    break;
                case EBattle3DType.eAllianceInstance:
                    BattleSceneController.SetFog(CurrAllianceInstConfig);
                    isRevert = BattleSceneController.IsSceneRevert(CurrAllianceInstConfig);
                    break;
                case EBattle3DType.eAbyss:
                    BattleSceneController.SetFog(CurrAbyssConfig);
                    isRevert = BattleSceneController.IsSceneRevert(CurrAbyssConfig);
                    break;
                case EBattle3DType.eRaidInstance:
                    BattleSceneController.SetFog(CurrRaidInstanceLevelConfig);
                    isRevert = BattleSceneController.IsSceneRevert(CurrRaidInstanceLevelConfig);
                    break;
                case EBattle3DType.eCrusade:
                    BattleSceneController.SetFog(new Color(0f, 0.8156863f, 0.8901961f), 12.8f, 22.2f);
                    break;
                case EBattle3DType.eAllianceEmbattle:
                case EBattle3DType.eArena:
                case EBattle3DType.eLoot:
                case EBattle3DType.eChickRunEmbattle:
                case EBattle3DType.eChickRunHelpFriendEmbattle:
                case EBattle3DType.eCityDefense:
                case EBattle3DType.eHelpCityDefense:
                case EBattle3DType.eRobSlave:
                case EBattle3DType.eRescueSlave:
                case EBattle3DType.eArenaLayOut:
                case EBattle3DType.eRandomAttack:
                case EBattle3DType.eCrossArena:
                    // Indexes 0 to 2 from GetCurrentSceneColorIndex each pick a fog color with the
                    // same 24.4 to 29.5 range. Any other index leaves the fog unchanged.
                    switch (colorIndex)
                    {
                        case 0:
                            BattleSceneController.SetFog(new Color(0, 0.8352941f, 1), 24.4f, 29.5f);
                            break;
                        case 1:
                            BattleSceneController.SetFog(new Color(0.6235294f, 0.6117647f, 1), 24.4f, 29.5f);
                            break;
                        case 2:
                            BattleSceneController.SetFog(new Color(0.3882353f, 0.9960784f, 0.7176471f), 24.4f, 29.5f);
                            break;
                    }
                    break;
            }
            battleSceneController.ChangeColorIndex(colorIndex, isRevert);
        }

        public Vector3 GetSelfSideCameraPosition()
        {
            // Example: with CameraStartPos.x at 0, the player-side view sits at x = -3.2.
            return this.CameraStartPos - (0.6F + CameraAddOffset) * Vector3.right;
        }

        public Vector3 GetEnemySideCameraPosition()
        {
            return this.CameraStartPos + (0.6F + CameraAddOffset) * Vector3.right;
        }

        /// <summary>
        /// Skipped when there is no camera or when the static cameraMoveType already equals the
        /// requested type. Callers reset it to eNone to force the same move again.
        /// </summary>
        public void CameraMoveTo(EBattleCameraMoveType type, bool useTween = true)
        {
            if (null == MainCamera)
            {
                return;
            }
            if(EmbattleOperation.cameraMoveType == type) {
                return;
            }

            EmbattleOperation.cameraMoveType = type;

            switch (type)
            {
                case EBattleCameraMoveType.eNormal:
                    // Before the camera pans to the center view, the engine is prepared. When the
                    // move completes, CameraMoveComplete starts the fight.
                    WarriorRunToTherePosition();
                    MainCamera.GetComponent<BattleCameraPath>().MoveTo(this.CenterCameraPosition, battleManager.WorldCenterZ, 0.6F, type, useTween);
                    break;
                case EBattleCameraMoveType.eViewMyArmy:
                    MainCamera.GetComponent<BattleCameraPath>().MoveTo(this.GetSelfSideCameraPosition(), battleManager.WorldCenterZ, 0.6F, type, useTween);
                    break;
                case EBattleCameraMoveType.eViewEnemy:
                    // The embattle panels are hidden while looking at the enemy. Completing
                    // eViewMyArmy shows them again.
                    BattleMainFrame.Instance.CallWapperFunction("ShowSoldierPanel", false);
                    BattleMainFrame.Instance.CallWapperFunction("ShowControlBoard", false);
                    BattleMainFrame.Instance.CallWapperFunction("ShowConfirmButton", false);
                    MainCamera.GetComponent<BattleCameraPath>().MoveTo(this.GetEnemySideCameraPosition(), battleManager.WorldCenterZ, 0.6F, type, useTween);
                    break;
            }
        }

        /// <summary>
        /// Columns are counted down from rect.c and rows up from rect.r. Example: c = 5, width 2, r
        /// = 1, height 2 checks columns 5 and 4 with rows 1 and 2.
        /// </summary>
        public bool IsEmptyCell(GridRect rect)
        {
            DataSysBattleGrid dataSys = (DataSysBattleGrid)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLE);
            for (int c = rect.c; c > rect.c - rect.width; c--)
            {
                for (int r = rect.r; r < rect.r + rect.height; r++)
                {
                    if (dataSys.IsOccupied(c, r))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Scans column by column for the first rectangle of the given size that does not overlap
        /// an occupied cell. It returns null when none fits.
        /// </summary>
        public GridRect GetFirstEmptyCell(int width, int height, int addRow = 0)
        {
            GridRect rect = new GridRect();
            rect.c = 0;
            rect.r = 0;
            rect.width = width;
            rect.height = height;
            int row = DataSysBattleGrid.startRow;
            row += addRow;
            // The first column is startCol + width - 1, because IsEmptyCell extends leftward.
            // Example: width 2 with startCol 0 starts at column 1, covering columns 1 and 0.
            for (int col = DataSysBattleGrid.startCol + width - 1; col < DataSysBattleGrid.battleEndCol; col++)
            {
                // Rows stop at battleEndRow - height, so the rectangle fits. Example: height 2
                // with end row 6 tries rows up to 4.
                for (int row2 = row; row2 < DataSysBattleGrid.battleEndRow - height + 1; row2++)
                {
                    rect.c = col;
                    rect.r = row2;
                    if (IsEmptyCell(rect))
                    {
                        return rect;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Handles the end of a camera move of the given type. It starts the fight, shows embattle
        /// panels, or opens the scenario after a boss preview.
        /// </summary>
        public void CameraMoveComplete(EBattleCameraMoveType type)
        {
            switch (type)
            {
                case EBattleCameraMoveType.eNormal:
                    if (!App.Game.NeedCg) {
                        this.ActiveCameraAI();
                    }
                    StartFight();
                    break;
                case EBattleCameraMoveType.eViewMyArmy:
                    if(!App.Game.NeedCg) {
                        BattleMainFrame.Instance.CallWapperFunction("ShowSoldierPanel", true);
                        BattleMainFrame.Instance.CallWapperFunction("ShowControlBoard", true);
                        BattleMainFrame.Instance.CallWapperFunction("ShowConfirmButton", true);
                    }

                    DataSysUser dataSys = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
                    // Weak newbie guide 3 is turned off unless the player is level 8 and at least
                    // one 1x1 cell is still free.
                    if (GetFirstEmptyCell(1, 1, 0) != null && dataSys.ViewUser.level == 8)
                    {
                        
                    }
                    else
                    {
                        App.Game.NewbieGuideMgr.SetWeakNewbieguide(3, false);
                    }

                    break;

                case EBattleCameraMoveType.eViewEnemy:
                    break;

                case EBattleCameraMoveType.eBossPreview:
                    LaunchStartMovie();
                    break;
            }
        }

        public void LoadFormation(int formationIndex)
        {

            // During the guide step where the player places a hero, the saved formation is not
            // loaded.
            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.PassType == (int)ENewbieGuidePassType.ENEWBIE_BATTLE_PUT_HERO)
            {
                return;
            }

            ClearFormation();

            DataSysFormantion dataSys = (DataSysFormantion)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FORMATION);
            view.PBViewLayout formation = dataSys.LoadFormation(formationIndex);
            if (formation == null)
            {
                return;
            }
            List<FormationElement> heros = dataSys.ParseDataToFormationList(formation);

            // Each saved hero is placed only if its warrior config exists and the player carries
            // that warrior. In later sequence waves, heroes who died earlier are also left out.
            foreach (var hero in heros)
            {
                config.PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(hero.iddata.GID);
                if (warriorConf == null)
                {
                    continue;
                }
                // Set as the active character before checking the hero and placing it. It is
                // cleared after the loop.
                DataSysCharacter.CurrentActiveCharacterGID = 
                    new SelectCharacterIDs (hero.iddata);


                if (!BattleMainFrame.HaveThisWarrior(
                    DataSysCharacter.CurrentActiveCharacterGID))
                {
                    continue;
                }
                if (IsSequencePveAndFirstBattlePassed() && leftDeadWarriorsInSequenceBattle.Contains(hero.iddata.GID)) {
                    continue;
                }

                ((EmbattleOperation) App.Game.LogicSceneMgr.OperationMgr).
                    PutWarriorOnGrid(hero.col, hero.row, warriorConf, null);
            }

            DataSysCharacter.CurrentActiveCharacterGID.Clear();
        }

        public void LoadRandomFormation()
        {

        }

        /// <summary>
        /// Removes only the player's temp warriors, turning off their grid cells first. Enemy temp
        /// warriors stay in place.
        /// </summary>
        public void ClearFormation()
        {
            List<LogicObj> Warriors =
                App.Game.LogicSceneMgr.GetLogicObjsByType(
                LogicObjTypeID.OT_TEMP_WARRIOR);


            foreach (LogicObj warrior in Warriors)
            {
                CharacterDataComp ccdata =
                    (CharacterDataComp)warrior.GetComp(
                    LogicObjCompID.COMPID_CHARACTER_DATA);
                if (ccdata.isMyArmy)
                {
                    ccdata.SetGridsActive(false);
                    App.Game.LogicSceneMgr.DestroyLogicObj(
                        warrior.Guid);
                }
            }
            BattleMainFrame.InitCarryedWarroirDic(true);
        }

        /// <summary>战斗加速</summary>
        public int BattleSpeedUp()
        {
            // Cycles 1, 2, 4 and back to 1. Any other value also resets to 1, and the new speed is
            // returned.
            switch (CurrentBattleSpeed)
            {
                case 1:
                    CurrentBattleSpeed = 2;
                    break;
                case 2:
                    CurrentBattleSpeed = 4;
                    break;
                default:
                    CurrentBattleSpeed = 1;
                    break;
            }
            return CurrentBattleSpeed;
        }

        /// <summary>战斗退出</summary>
        public void BattleQuit()
        {
            if (IsBattleEngineRunning)
            {
                IsBattleEngineRunning = false;
            }

            // Coming from an adventure chapter, an instance returns with its level id and an elite
            // instance with its instance id. Other types are logged and return with their battle
            // type.
            if(battleQuitJumpType == EBattle3DQuitSceneJumpType.jumpToInstance) {
                switch (CurrentBattleType) {
                    case EBattle3DType.eInstance:
                        AdventureChapterState.CurrentIslandIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetIslandIndexByID(CurrInstanceLevelConfig.InstanceID);
                        App.Game.GameStateMgr.SwitchTo(GameStateMgr.GAME_STATE_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, false, CurrInstanceLevelConfig.LevelID));                        
                        NeedGoBackToMainCityWhenExitFromBattle = false;
                        break;
                    case EBattle3DType.eEliteInstance:
                        App.Game.GameStateMgr.SwitchTo(GameStateMgr.GAME_STATE_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, false, CurrEliteInstanceConfig.InstanceID));
                        NeedGoBackToMainCityWhenExitFromBattle = false;
                        break;
                    default:
                        Logger.LogError("missing jump state:" + CurrentBattleType);
                        App.Game.GameStateMgr.SwitchTo(GameStateMgr.GAME_STATE_BUILDING, new BuildingStateParam(CurrentBattleType, false, 0));                        
                        break;
                }
                
            } else {
                BuildingStateParam buildingStateParam = new BuildingStateParam(CurrentBattleType, false, 0);
                switch (CurrentBattleType) { 
                    case EBattle3DType.eAbyss:
                        // The callback runs after the building state has been entered, and it
                        // reads CurrAbyssConfig at that time.
                        buildingStateParam.ExecuteOnEnter = () => {
                            BuildingState state = App.Game.GameStateMgr.ActiveState as BuildingState;
                            if (state != null) {
                                state.PushToAbyssField (false, CurrAbyssConfig.LevelID);
                            }
                        };
                        App.Game.GameStateMgr.SwitchTo(GameStateMgr.GAME_STATE_BUILDING, buildingStateParam);  
                        break;
                    case EBattle3DType.eBattleReport:
                        // A report opened from the abyss also returns to the abyss field. Other
                        // reports only return to the building state.
                        if ((Battle3DState.CurrentReportType == EBattle3DReportType.eAbyss)) {
                            buildingStateParam.ExecuteOnEnter = () => {
                                BuildingState state = App.Game.GameStateMgr.ActiveState as BuildingState;
                                if (state != null) {
                                    state.PushToAbyssField (false, CurrAbyssConfig.LevelID);
                                }
                            };
                            
                        }
                        App.Game.GameStateMgr.SwitchTo(GameStateMgr.GAME_STATE_BUILDING, buildingStateParam); 
                        break;
                    default:
                        App.Game.GameStateMgr.SwitchTo(GameStateMgr.GAME_STATE_BUILDING, buildingStateParam); 
                        break;
                }
                
            }
        }

        public void BattleSurrender()
        {
            // The flag is set before the retreat is posted, so OnFinish sees it, shows the
            // playback end UI and sends no result.
            IsSurrender = true;
            battleManager.PostManipulation(new RetreatManipulation(false));
        }


        public void AutoSpellLeftSide(bool autoSpell)
        {
            // Ignored when no engine exists, for example after Exit.
            if (battleManager != null)
            {
                battleManager.PostManipulation(new AutoSpellManipulation(true, autoSpell));
            }
        }

        private void InitBattleEngine(Battle3DStateParam param)
        {
            // A freeze left over from an earlier engine is cleared so the time scale follows the
            // battle speed again.
            IsFreezing = false;
            if (battleManager != null)
            {
                battleManager.Clear();
            }

            // The 0.6 cell size matches the spacing of the board pieces and the temp warrior
            // offsets.
            battleManager = new BattleManager(0.6F, param.gridRows, param.gridColumns, param.gridCenterGap, param.marginTop, param.marginLeft);
            SetCameraPosition(battleManager.WorldCenterX, battleManager.WorldCenterZ);
            AddEventListener();
        }

        private void SetCameraPosition(float centerX, float centerZ)
        {
            // The camera height is capped by the observe AI's maximum and scaled by the screen's
            // aspect ratio. Example: at 1920x1080, 14 * 1080 / 1920 = 7.875, so the center view is
            // 6.3 units high and 7.875 units behind the center.
            float originCenterPositionY = Mathf.Min(LittleEmpire2.GameLogic.Camera.BattleObserveCamAI.CameraMaxY, 14F * Screen.height / Screen.width);
            this.CenterCameraPosition = new Vector3(centerX, originCenterPositionY * 0.8F, -originCenterPositionY + centerZ);
            // This offset puts the start view about 9.34 units from the pivot, looking down at it.
            Vector3 relativePos = new Vector3(0, 8.088109F, -4.670176F);
            Vector3 pivot = new Vector3(centerX, 0, centerZ);
            this.CameraStartPos = pivot + relativePos;
            if(DeviceUtil.IsNarrowPad()) {
                // Narrow tablets pull the camera 1.5 units further back along the same line of
                // sight.
                CameraStartPos = CameraStartPos + relativePos.normalized * 1.5f;
            }
            MainCamera.position = CameraStartPos;
            MainCamera.LookAt(pivot);
        }

        /// <summary>
        /// Clearing, unsubscribing and dropping the reference must happen together, so that
        /// handlers are never removed from a null manager.
        /// </summary>
        private void RemoveBattleEngine()
        {
            if (battleManager != null)
            {
                battleManager.Clear();
                RemoveEventListener();
                battleManager = null;
            }
        }

        /// <summary>
        /// Must be paired with RemoveEventListener on the same manager instance. Otherwise a
        /// cleared manager keeps calling back into this state.
        /// </summary>
        private void AddEventListener()
        {
            battleManager.OnStart += this.OnStart;
            battleManager.OnFinish += this.OnFinish;
            battleManager.OnJumpToEnd += this.OnJumpToEnd;
            battleManager.OnAddWarrior += this.OnAddWarrior;
            battleManager.OnFreezingStart += this.OnFreezingStart;
            battleManager.OnFreezingEnd += this.OnFreezingEnd;
        }

        private void RemoveEventListener()
        {
            battleManager.OnStart -= this.OnStart;
            battleManager.OnFinish -= this.OnFinish;
            battleManager.OnJumpToEnd -= this.OnJumpToEnd;
            battleManager.OnAddWarrior -= this.OnAddWarrior;
            battleManager.OnFreezingStart -= this.OnFreezingStart;
            battleManager.OnFreezingEnd -= this.OnFreezingEnd;
        }

        private void OnFreezingStart()
        {
            NotifyFreezing(true);
        }

        private void OnFreezingEnd()
        {
            NotifyFreezing(false);
        }

        /// <summary>
        /// Sets the time scale through IsFreezing, then freezes global effects and each warrior's
        /// effects. Warriors without an effect component are skipped.
        /// </summary>
        private void NotifyFreezing(bool freeze)
        {
            IsFreezing = freeze;
            App.Game.EffectMgr.FreezingAll(freeze);
            List<LogicObj> warriors =
                App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_WARRIOR);
            foreach (LogicObj warrior in warriors)
            {
                EffectComp effect = (EffectComp)warrior.GetComp(LogicObjCompID.COMPID_EFFECT);
                if (null != effect)
                {
                    effect.FreezingInvoke(freeze);
                }
            }
        }

        private void ClearAllTempWarriors()
        {
            App.Game.LogicSceneMgr.DestroyLogicObjsByType(LogicObjTypeID.OT_TEMP_WARRIOR);
        }

        /// <summary>
        /// When the fight starts, embattle placeholders are removed, input switches to observing,
        /// and the engine is marked as running.
        /// </summary>
        private void OnStart()
        {
            IsSequencePveTranslating = false;
            ClearAllTempWarriors();

            App.Game.LogicSceneMgr.OperationMgr = new BattleObserveOperationMgr();

            IsBattleEngineRunning = true;
            IsSurrender = false;
        }

        private bool HaveNextPlayBack() {
            // Example: with three waves, this is true at indexes 0 and 1.
            return playingPlayBackIndex + 1 < playbackDataList.Count;
        }

        /// <summary>
        /// Moves to the next wave without loading a new scene. StartFightAfterResReady rebuilds the
        /// engine for it because the index is now above 0.
        /// </summary>
        private void PrepareNextPlayBack()
        {
            playingPlayBackIndex++;
            battleSceneController.Reset();
            App.Game.LogicSceneMgr.Clear();
            StartFightAfterResReady();
            BattleMainFrame.Instance.CallWapperFunction("StartBattle", null);
            BattleMainFrame.Instance.CallWapperFunction("RefreshUserInfo", null);
        }

        public bool IsLastBattle() {
            // Only a sequence with waves still to come counts as not last. Single and non-sequence
            // battles are always last.
            if (isSequencePve && HaveNextPlayBack())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// For PvP types, the result frame's summary winner is compared with the local engine's.
        /// When they differ, an error report is sent with the battle type's name.
        /// </summary>
        private void CheckPvpReult() {
            if (IsPvPState()) {
                if (BattleResultFrame.Summary != null && battleManager.Result.IsLeftWin != BattleResultFrame.Summary.leftWin)
                {
                    HttpBattleSender.PBBattleErrorLogMessage(CurrentBattleType.ToString());
                }
            }
        }

        private void OnFinish()
        {
            if (IsSkippingBattle)
            {
                ClearWeapons();
                TryCancelLaunchedStartEffects();
            }

            // A multi-wave battle moves on here. A non-sequence battle continues whoever won, but
            // a sequence continues only after a left win. A lost sequence wave falls through to
            // the final result.
            if (HaveNextPlayBack()) {
                if (!isSequencePve || battleManager.Result.IsLeftWin) {
                    // In a live sequence, the wave is recorded, the index advanced and the next
                    // wave queued as a new level. The scene controller then loads it and starts it
                    // automatically.
                    if (isSequencePve && !IsPlayingPlayBack) {
                        // 序列pve只有当前战斗胜利才会发送3XXX
                        lastBattleResult = battleManager.Result;
                        lastBattleLeftArmy = battleManager.LeftArmy;
                        pvePlaybackDataList.Add(SavePlayBack());

                        playingPlayBackIndex++;
                        DataSysPlayBackData.NextLevelData = new InstanceLevelData(playbackDataList[playingPlayBackIndex], CurrInstanceLevelConfig.LevelID, false, null);
                        TryLoadNextBattle(true);
                        GUIFrame battleControlFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BattleFrame);
                        battleControlFrame.CallWapperFunction("FinishBattle", true);

                        // Only heroes are tracked as dead. Dead soldiers are not carried over into
                        // later waves.
                        foreach (WarriorInfo deadWarrior in lastBattleLeftArmy.DeadWarriors) {
                            if (deadWarrior.IsHero) {
                                leftDeadWarriorsInSequenceBattle.Add(deadWarrior.Type);
                            }
                        }

                        IsSequencePveTranslating = true;
                    }
                    else {
                        // Replays and non-sequence waves snap the camera to the center view and
                        // fight the next wave in the same scene.
                        if (null != MainCamera)
                        {
                            MainCamera.position = CenterCameraPosition;
                            MainCamera.LookAt(new Vector3(0, 0, battleManager.WorldCenterZ));
                        }
                        PrepareNextPlayBack();
                    }

                    // Returning early keeps the state out of eResult, so the result timers in
                    // Update do not start between waves.
                    IsSkippingBattle = false;
                    return;
                }
            }
            
            // From here on, the battle is over. The index and the sequence carry-over are reset
            // before the result is handled.
            playingPlayBackIndex = 0;
            lastBattleResult = null;
            lastBattleLeftArmy = null;

            ShowWallExplosion();
            IsSkippingBattle = false;

            wallEffectPlayed = false;
            // Encodes the finished fight and also stores it as resultPlaybackData for Replay.
            PlaybackData playback = SavePlayBack();

            // The last live sequence wave is added too, so the request carries every wave fought.
            if (isSequencePve && !IsPlayingPlayBack) {
                pvePlaybackDataList.Add(playback);
            }

            GUIFrame battleControlFrame2 = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BattleFrame);
            battleControlFrame2.CallWapperFunction("FinishBattle", false);

            if (firstFight && !IsSurrender)
            {
                // Types that need no result request mark the reply as already back. Every request
                // type marks it false until its reply arrives.
                switch (CurrentBattleType)
                {
                    case EBattle3DType.eAllianceEmbattle:
                    case EBattle3DType.eAllianceBattle:
                    case EBattle3DType.eArena:
                    case EBattle3DType.eLoot:
                    case EBattle3DType.eChickRunEmbattle:
                    case EBattle3DType.eChickRunHelpFriendEmbattle:
                    case EBattle3DType.eChickRunFight:
                    case EBattle3DType.eCityDefense:
                    case EBattle3DType.eHelpCityDefense:
                    case EBattle3DType.eRobSlave:
                    case EBattle3DType.eRescueSlave:
                    case EBattle3DType.eArenaLayOut:
                    case EBattle3DType.eCrossArena:
                        BattleResultMessageBack = true;
                        break;
                    case EBattle3DType.eExpand:
                        Http_Building_Sender.ExpandTerrainFightRequest(playback, battleManager.Result.IsLeftWin);
                        BattleResultMessageBack = false;
                        break;
                    case EBattle3DType.eInstance:
                        // A sequence sends all recorded waves and the number of heroes lost in
                        // earlier waves. A single battle sends its one playback and 0.
                        if (isSequencePve) {
                            HttpBattleSender.InstanceFightRequest(pvePlaybackDataList.ToArray(), battleManager.Result, leftDeadWarriorsInSequenceBattle.Count);
                        }
                        else {
                            HttpBattleSender.InstanceFightRequest(new PlaybackData[] { playback }, battleManager.Result, 0);
                        }
                        BattleResultMessageBack = false;
                        break;
                    case EBattle3DType.eAbyss:
                        BattleResultMessageBack = false;
                        // The reply fills the result frame's static summary, stars, rewards and
                        // record flag, then marks the result as back so Update can leave eResult.
                        HttpAbyssSender.SendFightRequest(CurrAbyssConfig.InstanceID, playback, battleManager.Result, (req, resp) =>
                            {
                                PBAbyssInstanceFightMessage.PBResponse summary = resp.abyssInstanceFight.response;
                                if (summary.summary != null) {
                                    BattleResultFrame.Summary.leftWin = summary.summary.leftWin;
                                    BattleResultFrame.Summary.leftWarriorDead.Clear();
                                    BattleResultFrame.Summary.leftWarriorDead.AddRange(summary.summary.leftWarriorDead);
                                    BattleResultFrame.Summary.rightWarriorDead.Clear();
                                    BattleResultFrame.Summary.rightWarriorDead.AddRange(summary.summary.rightWarriorDead);
                                } else {
                                    Logger.LogError("No Summary");
                                }
                                BattleResultFrame.starNum = summary.star;
                                BattleResultFrame.rewards.Clear();
                                // Rewards are flattened as type, count, level. Example: two
                                // rewards give six ints.
                                foreach (PBViewReward reward in summary.reward) {
                                    BattleResultFrame.rewards.Add(reward.type);
                                    BattleResultFrame.rewards.Add(reward.count);
                                    BattleResultFrame.rewards.Add(reward.level);
                                }
                                BattleResultFrame.newRecordType = summary.isChampion;
                                DataSysPlayBackData.NextLevelData = null;
                                BattleResultMessageBack = true;

                            });
                        break;
                    case EBattle3DType.eRandomAttack:
                        HttpActivitySender.RandomEventEnemyFightMessage(playback, battleManager.Result);
                        BattleResultMessageBack = false;
                        break;
                    case EBattle3DType.eAllianceInstance:
                        HttpBattleSender.AllianceInstFightRequest(playback, battleManager.Result);
                        BattleResultMessageBack = false;
                        break;
                    case EBattle3DType.eRaidInstance:
                        HttpBattleSender.RaidInstanceFightRequest(playback, battleManager.Result.IsLeftWin);
                        BattleResultMessageBack = false;
                        break;
                    case EBattle3DType.eEliteInstance:
                        HttpBattleSender.EliteInstanceFightRequest(playback, battleManager.Result.IsLeftWin, CurrEliteInstanceConfig.InstanceID);
                        BattleResultMessageBack = false;
                        break;
                    case EBattle3DType.eCrusade:
                        HttpCrusadeSender.SendPBCrusadeFightMessage(CrusadeChallengeFrame.Instance.opponent.index,
                            playback, battleManager.Result.IsLeftWin, (DataSysPlayBackData.fightHeros));
                        BattleResultMessageBack = false;
                        break;
                    case EBattle3DType.eBattleReport:
                            battleControlFrame2.CallWapperFunction("ShowPlayBackEndUI", null);
                        break;
                }
                // Runs for every live, non-surrender fight, but acts only for PvP types.
                CheckPvpReult();
            }
            else
            {
                // A surrender goes straight to idle and returns before eResult, so the result
                // delay and the server wait are skipped.
                if (IsSurrender) {
                    battleControlFrame2.CallWapperFunction("ShowPlayBackEndUI", null);
                    BattleResultMessageBack = false;
                    IsBattleEngineRunning = false;
                    eState = EBattle3DRunningState.eIdle;
                    return;
                }
                // Replays of these types show the playback end UI and do not wait for a server
                // result.
                switch (CurrentBattleType)
                {
                    case EBattle3DType.eAllianceBattle:
                    case EBattle3DType.eArena:
                    case EBattle3DType.eInstance:
                    case EBattle3DType.eExpand:
                    case EBattle3DType.eLoot:
                    case EBattle3DType.eBattleReport:
                    case EBattle3DType.eRaidInstance:
                    case EBattle3DType.eCrusade:
                    case EBattle3DType.eEliteInstance:
                    case EBattle3DType.eAllianceInstance:
                    case EBattle3DType.eChickRunFight:
                    case EBattle3DType.eRobSlave:
                    case EBattle3DType.eRescueSlave:
                    case EBattle3DType.eRandomAttack:
                    case EBattle3DType.eCrossArena:                        
                    case EBattle3DType.eAbyss:
                        battleControlFrame2.CallWapperFunction("ShowPlayBackEndUI", null);
                        BattleResultMessageBack = false;
                        break;
                }
            }
            // The camera move type is reset so that a later replay's move to eNormal is not
            // ignored.
            EmbattleOperation.cameraMoveType = EBattleCameraMoveType.eNone;
            eState = EBattle3DRunningState.eResult;
            // Instance levels with SoldierType 1 show the result after 1 s. They also skip the
            // wall explosion.
            if (CurrentBattleType == EBattle3DType.eInstance && CurrInstanceLevelConfig.SoldierType == 1)
            {
                resultShowDelayTime = 1;
            }
            else
            {
                resultShowDelayTime = 3;
            }
        }

        /// <summary>
        /// Explodes the losing side's wall at its edge, converted from engine to world X. Mirrored
        /// display swaps the visual side: a left loss with IsRevertShow explodes on the right.
        /// </summary>
        private void ShowWallExplosion()
        {
            if (CurrentBattleType == EBattle3DType.eInstance && CurrInstanceLevelConfig.SoldierType == 1)
            {
                return;
            }
            bool isLeftExplosion = battleManager.LeftArmy.IsLost;
            float wallEdge = (isLeftExplosion ? battleManager.LeftArmy : battleManager.RightArmy).WallEdge;
            wallEdge = battleManager.EngineToWorldX(wallEdge);
            battleSceneController.WallExplosion(isLeftExplosion ^ battleManager.IsRevertShow, wallEdge);
        }

        private void ClearWeapons()
        {
            App.Game.LogicSceneMgr.DestroyLogicObjsByType(LogicObjTypeID.OT_WEAPON);
        }

        /// <summary>
        /// Reuses the embattle placeholder on the same side and initial grid as the engine warrior.
        /// It returns false when there is none or its model is not loaded yet.
        /// </summary>
        private bool TryToCreateWarriorByOldRes(Warrior warrior)
        {
            if (warrior == null)
            {
                return false;
            }
            LogicObj obj = App.Game.LogicSceneMgr.FindLogicObj(LogicObjTypeID.OT_TEMP_WARRIOR,
            delegate(LogicObj logicObj)
            {
                CharacterDataComp data = (CharacterDataComp)logicObj.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA);
                return null != data && data.isLeftSide == warrior.IsShowingLeft
                    && data.LeftGrid == warrior.InitialLeftGrid && data.TopGrid == warrior.InitialTopGrid;
            });

            if (obj != null && obj.Go != null)
            {
                // The placeholder is detached from its parent before being turned into the real
                // warrior.
                obj.Go.transform.parent = null;
                LogicObjFactory.CreateWarroirByTempWarroir(obj, warrior);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the existing temp warrior at this side and grid, or creates one. A new one is
        /// posed and placed only after its model has loaded.
        /// </summary>
        private LogicObj CreateTempWarrior(LBE.Data.WarriorInfo info, bool isLeft)
        {
            LogicObj obj = App.Game.LogicSceneMgr.FindLogicObj(LogicObjTypeID.OT_TEMP_WARRIOR,
            delegate(LogicObj logicObj)
            {
                CharacterDataComp data = (CharacterDataComp)logicObj.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA);
                return null != data && info != null && data.isLeftSide == isLeft
                    && data.LeftGrid == info.leftGrid && data.TopGrid == info.topGrid;
            });

            if (obj == null)
            {
                PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(info.Config.type);

                obj = LogicObjFactory.CreateTempWarroir(SysUtil.GenId(), conf, isLeft);

                CharacterDataComp data = (CharacterDataComp)obj.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA);

                // Loot battles pass true as the sixth Initiate argument. All other types pass
                // false.
                if (CurrentBattleType == EBattle3DType.eLoot)
                {
                    data.Initiate(info.Type, info.source, info.level, info.leftGrid,
                    info.topGrid, true, isLeft);
                }
                else
                {
                    data.Initiate(info.Type, info.source, info.level, info.leftGrid,
                        info.topGrid, false, isLeft);
                }

                obj.AddOnLoaded(delegate(GameObject go)
                {
                    // Left warriors turn +90 degrees to face right, and right warriors turn -90
                    // degrees.
                    obj.Go.transform.Rotate(Vector3.up, isLeft ? 90 : -90);
                    obj.Go.transform.localScale *= conf.battleSize;
                    if (conf.mirror == 1 && !isLeft)
                    {
                        float s = obj.Go.transform.localScale.y;
                        // The scale is rebuilt from the Y value with X negated, so right-side
                        // mirrored models face the other way at the same size.
                        obj.Go.transform.localScale = new Vector3(-s, s, s);
                    }
                    // The position is the side's board origin plus the grid offset.
                    Vector3 pos = isLeft ? DataSysBattleGrid.boardZeroPosition : DataSysBattleGrid.enemyBoardZeroPosition;
                    pos += GetPositionOffset(info, isLeft);
                    obj.Go.transform.position = pos;
                });
            }

            return obj;
        }

        /// <summary>
        /// Example: a left warrior at leftGrid 0, topGrid 1, 2 wide and 1 high gives (-0.6, 0,
        /// -0.6) + (0.6, 0, -0.3) = (0, 0, -0.9). The same warrior on the right gives (0.6, 0,
        /// -0.9).
        /// </summary>
        public static Vector3 GetPositionOffset(LBE.Data.WarriorInfo info, bool isLeft)
        {
            if (isLeft)
            {
                return new Vector3(-info.leftGrid - 1, 0, -info.topGrid) * 0.6F + new Vector3(info.WidthGrid, 0, -info.HeightGrid) * 0.5F * 0.6F;
            }
            else
            {
                return new Vector3(info.leftGrid, 0, -info.topGrid) * 0.6F + new Vector3(info.WidthGrid, 0, -info.HeightGrid) * 0.5F * 0.6F;
            }
        }

        public bool WarriorIsLeftSide(Warrior warrior)
        {
            // True when exactly one of IsShowingLeft and !IsRevertShow holds. Example: showing
            // right on a mirrored display counts as left.
            if((!battleManager.IsRevertShow && warrior.IsShowingLeft)
                ||( battleManager.IsRevertShow && !warrior.IsShowingLeft))
            {
                return true;
            }

            return false;
        }

        private void OnAddWarrior(Warrior warrior)
        {
            // Walls get no view object here. Other warriors reuse a placeholder when possible,
            // otherwise a new view is created.
            if (!warrior.IsWall)
            {
                if (!TryToCreateWarriorByOldRes(warrior))
                {
                    LogicObjFactory.CreateWarroir(SysUtil.GenId(), warrior);
                }
            }
        }

        private void UpdateBattleEngine()
        {
            battleManager.Update(Time.deltaTime);
            // The automatic check fires only after 4500 engine frames. ShowSkip's own 1500-frame
            // threshold lets other callers show the button earlier.
            if (!isSkipToEnd && !skipShown && battleManager.FrameCount > 4500)
            {
                ShowSkip();
            }
        }

        public void ShowSkip() {
            if (!isSkipToEnd && !skipShown && battleManager.FrameCount > 1500) {
                App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BattleFrame).CallWapperFunction("ShowSkipButton", null);
                skipShown = true;
            }
        }

        private void OnJumpToEnd()
        {
            // Only single-wave battles are saved on a jump. Multi-wave battles save in OnFinish.
            if (playbackDataList.Count == 1)
            {
                SavePlayBack();
            }
        }

        private void TryCancelLaunchedStartEffects() {
            List<LogicObj> characters = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_WARRIOR);
            foreach (LogicObj character in characters)
            {
                EffectComp effectComp = (EffectComp)character.GetComp(LogicObjCompID.COMPID_EFFECT);
                effectComp.TryCancelLaunchedStartEffects();
            }
        }

        private void ClearAllBuffEffects() {
            List<LogicObj> characters = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_WARRIOR);
            foreach (LogicObj character in characters)
            {
                EffectComp effectComp = (EffectComp)character.GetComp(LogicObjCompID.COMPID_EFFECT);
                effectComp.DestroyAllEffectEffects();
            }
        }

        public void BattleSkip()
        {
            // The order matters. Effects are cleared and IsSkippingBattle set before UpdateToEnd,
            // so the OnFinish it triggers cleans up weapons and start effects.
            isSkipToEnd = true;
            ClearAllBuffEffects();
            IsSkippingBattle = true;
            // Reports are replays with no player input, so auto spell is not posted for them.
            if (CurrentBattleType != EBattle3DType.eBattleReport)
            {
                AutoSpellLeftSide(true);
            }
            
            battleManager.UpdateToEnd();
            OnJumpToEnd();
        }

        public void WarriorRunToTherePosition()
        {
            // The board is removed when the fight begins. The engine is then prepared from a
            // replay or from the armies built for a live fight.
            DestroyGameBoard();
            if(!IsPlayingPlayBack) {
                switch(CurrentBattleType) {
                    case EBattle3DType.eChickRunFight:
                    case EBattle3DType.eRobSlave:
                    case EBattle3DType.eRescueSlave:
				    case EBattle3DType.eCrossArena:
                    case EBattle3DType.eAllianceBattle:
                    case EBattle3DType.eArena:
                    case EBattle3DType.eLoot:
                    case EBattle3DType.eBattleReport:
                    // These types replay the current wave's playback. Other live types fight the
                    // armies built by StartInstanceFight.
                    PrepareReplay(playbackDataList[playingPlayBackIndex]);
                        break;
                    default:
                        PrepareBattle(leftArmyInfo, rightArmyInfo, BattleMode.Default);
                        break;
                }
            } else if (playingPlayBackIndex > 0){
                PrepareReplay(playbackDataList[playingPlayBackIndex]);
            }
        }

        private void StartFight()
        {
            // Does nothing until the engine has been prepared. The ready check lets several
            // callers try this in any order.
            if (!battleManager.IsReady)
            {
                return;
            }
            battleManager.LeftArmy.ArmyInfo.ConstrainChecker = constrains;
            battleManager.Fight();
            eState = EBattle3DRunningState.eFighting;
            skipShown = false;
            if (AutoSkipThisBattle)
            {
                BattleSkip();
            }
            else
            {
                BattleMainFrame.Instance.CallWapperFunction("StartBattle", null);
            }
            EliteInstanceInfoFrame.Instance.Reset();
        }

        /// <summary>
        /// Warms flag effects and the spell effects of both armies before the fight. Without an
        /// engine, nothing is warmed.
        /// </summary>
        public void PreWarm(ArmyInfo leftArmy, ArmyInfo rightArmy)
        {
            if(battleManager == null) {
                return;
            }
            var ic = App.Game.ConfigureMgr.GetFlagEffectConfs();
            foreach(PBFlagEffectConf conf in ic) {
                App.Game.LogicSceneMgr.SpawnWarm(conf.effectName);
            }
            PreWarm(leftArmy);
            PreWarm(rightArmy);
        }

        private void PreWarm(ArmyInfo armyInfo) {
            if (armyInfo == null) {
                return;
            }
            // The set makes sure a spell shared by several warriors is warmed only once.
            HashSet<int> spellTypes = new HashSet<int>();
            foreach(WarriorInfo warrior in armyInfo.AllWarriors) {
                SpellConfig[] spells = warrior.GetSpells();
                foreach(SpellConfig spell in spells) {
                    spellTypes.Add(spell.type);                    
                }
            }
            foreach(int spellType in spellTypes) {
                PrewarmEffects(spellType);
            }
        }

        private void PrewarmEffects(int spellType) {

            var skillConf = App.Game.ConfigureMgr.GetSkillConf(spellType);
            foreach(PBSkillEffectDetailConf conf in skillConf.effectDetailList) {
                App.Game.LogicSceneMgr.SpawnWarm(conf.startEffectName); 
            }
            App.Game.LogicSceneMgr.SpawnWarm(skillConf.deadEffect);
            App.Game.LogicSceneMgr.SpawnWarm(skillConf.flyEffect);
            App.Game.LogicSceneMgr.SpawnWarm(skillConf.hitEffect);
            App.Game.LogicSceneMgr.SpawnWarm(skillConf.endEffect);

            // Sounds are warmed only when a name is set. The effect names are passed on as they
            // are.
            if(!String.IsNullOrEmpty(skillConf.hitSound)) {
                App.SoundMgr.Warm(skillConf.hitSound);
            }

            if (!String.IsNullOrEmpty(skillConf.starSound)) {
                App.SoundMgr.Warm(skillConf.starSound);
            }
        }

        public void FinishBattle(bool leftWin)
        {
            battleManager.Finish(leftWin, false);
        }

        public void PrepareBattle(ArmyInfo left, ArmyInfo right, BattleMode mode = BattleMode.Default)
        {
            battleManager.PrepareFight(left, right, mode);
        }

        public void PrepareReplay(Playback playback, bool revertShow)
        {
            battleManager.PrepareReplay(playback, revertShow);
        }

        static void PrintLog()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("All " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object)).Length);
            sb.AppendLine("Componens " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Component)).Length);
            sb.AppendLine("Behaviours " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Behaviour)).Length);
            sb.AppendLine("AssetBundles " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.AssetBundle)).Length);
            sb.AppendLine("Fonts " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Font)).Length);
            sb.AppendLine("Textures " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Texture)).Length);
            sb.AppendLine("AudioClips " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.AudioClip)).Length);
            sb.AppendLine("Meshes " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Mesh)).Length);
            sb.AppendLine("Materials " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Material)).Length);
            sb.AppendLine("Shaders " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Shader)).Length);
            sb.AppendLine("GameObjects " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.GameObject)).Length);
            sb.AppendLine("Rigidbodys " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Rigidbody)).Length);
            sb.AppendLine("Renderers " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Renderer)).Length);
            sb.AppendLine("Colliders " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Collider)).Length);
            sb.AppendLine("ParticleEmitters " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.ParticleEmitter)).Length);
            sb.AppendLine("TextAssets " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.TextAsset)).Length);
            Logger.LogWarning(sb);
        }

        public void PrepareReplay(PlaybackData playbackData, bool revertShow = false)
        {
            if (playbackData != null)
            {
                Playback playback = PlaybackUtils.Decode(playbackData);
                PrepareReplay(playback, revertShow);
            }
        }

        /// <summary>
        /// Returns one enemy tech segment built from the level's attack and hp revisions, or null
        /// when both are 0. Example: RevisionAtk 0.2 adds 0.2 to both enemy attack abilities.
        /// </summary>
        public TechSegment[] GetCurrInstanceEnemySegments()
        {
            //匹配信息
            TechSegment segment = null;
            float atkRevision = CurrInstanceLevelConfig.RevisionAtk;
            float hpRevision = CurrInstanceLevelConfig.RevisionHP;
            if (atkRevision != 0 || hpRevision != 0)
            {
                TechInfo info = new TechInfo();
                segment = new TechSegment(info);

                if (atkRevision != 0)
                {
                    info.Delta(new TechItem(TechTarget.Enemy, AbilityType.phyAtkPer, atkRevision));
                    info.Delta(new TechItem(TechTarget.Enemy, AbilityType.magAtkPer, atkRevision));
                }
                if (hpRevision != 0)
                {
                    info.Delta(new TechItem(TechTarget.Enemy, AbilityType.hpMaxPer, hpRevision));
                }

                return new TechSegment[] { segment };
            }

            return null;
        }

        public TechSegment[] GetCurrRaidInstanceEnemySegments()
        {
            TechSegment segment = null;
            float atkRevision = CurrRaidInstanceLevelConfig.RevisionAtk;
            float hpRevision = CurrRaidInstanceLevelConfig.RevisionHp;
            if (atkRevision != 0 || hpRevision != 0 || hpRevision != 0)
            {
                TechInfo info = new TechInfo();
                segment = new TechSegment(info);

                if (atkRevision != 0)
                {
                    info.Delta(new TechItem(TechTarget.Enemy, AbilityType.phyAtkPer, atkRevision));
                    info.Delta(new TechItem(TechTarget.Enemy, AbilityType.magAtkPer, atkRevision));
                }
                if (hpRevision != 0)
                {
                    info.Delta(new TechItem(TechTarget.Enemy, AbilityType.hpMaxPer, hpRevision));
                }

                return new TechSegment[] { segment };
            }

            return null;
        }

        public TechSegment[] GetCurrEliteInstanceEnemySegments()
        {
            //匹配信息
            TechSegment segment = null;
            float atkRevision = CurrEliteInstanceConfig.RevisionAtk;
            float hpRevision = CurrEliteInstanceConfig.RevisionHP;
            if (atkRevision != 0 || hpRevision != 0 || hpRevision != 0)
            {
                TechInfo info = new TechInfo();
                segment = new TechSegment(info);

                if (atkRevision != 0)
                {
                    info.Delta(new TechItem(TechTarget.Enemy, AbilityType.phyAtkPer, atkRevision));
                    info.Delta(new TechItem(TechTarget.Enemy, AbilityType.magAtkPer, atkRevision));
                }
                if (hpRevision != 0)
                {
                    info.Delta(new TechItem(TechTarget.Enemy, AbilityType.hpMaxPer, hpRevision));
                }

                return new TechSegment[] { segment };
            }

            return null;
        }

        /// <summary>
        /// Estimates the player's power from the left-side temp warriors' server heroes, with all
        /// tech segments applied. The building power ranks go in through ExtraData.
        /// </summary>
        public int GetMyCurrentFightCap()
        {
            DataSysWarrior dataSys = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);

            ArmyInfo army = GameLogicUtil.GetEmptyArmyInfoWithAllTechSegments();

            List<LogicObj> Warriors =
                App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_TEMP_WARRIOR);

            foreach (LogicObj warrior in Warriors)
            {
                CharacterDataComp ccdata =
                    (CharacterDataComp)warrior.GetComp(
                    LogicObjCompID.COMPID_CHARACTER_DATA);
                if (null != ccdata && ccdata.isLeftSide)
                {
                    PBViewHero hero = dataSys.GetHero(ccdata.ServerId);
                    if (hero != null)
                    {
                        HeroInfo info = GameLogicUtil.CreateHeroInfo(hero);
                        PlaybackUtils.AddHeroGroup(army, info, hero.soldierLevel, true);
                    }
                }
            }

            int distrectRank = 0;
            //Building
            DataSysBuildings dBuildings = (DataSysBuildings)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS);
            foreach (view.PBViewBuilding building in dBuildings.BuildList)
            {
                config.PBBuildingConf buildingConf = App.Game.ConfigureMgr.GetBuildingConf(building.type);
                // A building adds its rank only when its config has more battle entries than its
                // level.
                if (buildingConf != null && buildingConf.decoBattleConfs.Count > building.level) {
                    distrectRank += PowerRankManager.Instance.Conf.GetBuildingPowerRank(building.type, building.level);
                }
            }

            army.ExtraData = new int[] { distrectRank };
            return (int)PowerRankManager.Instance.Compute(army);
        }

        public int GetEnemyFightCap()
        {
            PlaybackData playback = playbackDataList[playingPlayBackIndex];
            if (playback != null && playback.rightArmyData != null)
            {
                LBE.Data.ArmyInfo army = new ArmyInfo();
                army.Initiate(PlaybackElem.ToIntsInts(playback.rightArmyData.ToArray()), playback.versionId);

                if (CurrentBattleType == EBattle3DType.eInstance)
                {
                    // Example: a base power of 1000 with RevisionAtk 0.2 and RevisionHP 0.44 gives
                    // 1000 * 1.2 * sqrt(1.44) = 1440.
                    return (int)((PowerRankManager.Instance.Compute(army) * (1.0F + CurrInstanceLevelConfig.RevisionAtk)) * Math.Sqrt(1.0F + CurrInstanceLevelConfig.RevisionHP));
                }
                else
                {
                    return (int)PowerRankManager.Instance.Compute(army);
                }
            }
            // Returns 0 when the current wave has no playback or no enemy data.
            return 0;
        }

        /// <summary>
        /// Builds both armies for the current wave. The enemy comes from the playback plus level
        /// revisions and buffs. The player's side comes from the placed temp warriors, with level
        /// buffs, carried-over hp and crusade friends. Then the fight begins through the camera
        /// move.
        /// </summary>
        public void StartInstanceFight()
        {
            PlaybackData playback = playbackDataList[playingPlayBackIndex];


            rightArmyInfo = new ArmyInfo();
            rightArmyInfo.Initiate(PlaybackElem.ToIntsInts(playback.rightArmyData.ToArray()), playback.versionId);
            
            DataSysWarrior dWarrior = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
            DataSysUser dUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

            leftArmyInfo = new ArmyInfo();
            leftArmyInfo.Initiate(PlaybackElem.ToIntsInts(playback.leftArmyData.ToArray()), playback.versionId);
            // The left army starts from the playback's left data with all tech segments applied.
            // The placed heroes are appended below.
            GameLogicUtil.SetArmyInfoWithAllTechSegments(ref leftArmyInfo);

            // Instance Buff
            int[] instanceBuff = null;

            switch (CurrentBattleType)
            {
                case EBattle3DType.eInstance:
                    rightArmyInfo.TechSegments = GetCurrInstanceEnemySegments();
                    InstanceLevelConfig curInstanceConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(CurrInstanceLevelConfig.LevelID);
                    // The level's special effect is given to the player's heroes only when the
                    // level id was specified on entry.
                    if (curInstanceConfig.SpecialEffectID != 0 && NeedInstanceBuff) {
                        instanceBuff = new int[] { curInstanceConfig.SpecialEffectID, curInstanceConfig.SpecialEffectLevel };
                    }
                    break;
                case EBattle3DType.eRaidInstance:
                    rightArmyInfo.TechSegments = GetCurrRaidInstanceEnemySegments();
                    if (CurrRaidInstanceLevelConfig.SpecialEffectID != 0)
                    {
                        instanceBuff = new int[] { CurrRaidInstanceLevelConfig.SpecialEffectID, CurrRaidInstanceLevelConfig.SpecialEffectLevel };
                        // In raids, the special effect goes to the enemy's heroes.
                        foreach(WarriorInfo warrior in rightArmyInfo.AllWarriors) {
                            if(warrior.IsHero) {
                                AddBuff((HeroInfo)warrior, instanceBuff);
                            }
                        }
                    }
                    break;
                case EBattle3DType.eEliteInstance:
                    rightArmyInfo.TechSegments = GetCurrEliteInstanceEnemySegments();
                    break;
                case EBattle3DType.eCrusade:
                    CrusadeFrame.RebuildCrusadeInvolvedHeroData();
                    break;
            }

            // keep alive hero
            if (CurrentBattleType != EBattle3DType.eInstance || !IsSequencePveAndFirstBattlePassed()) {
                DataSysPlayBackData.fightHeros.Clear();
            }
            BattleResultFrame.carriedHeros.Clear();
            DataSysPlayBackData.CruadeFriendIds.Clear();
            DataSysPlayBackData.CruadeFriendHeroGids.Clear();

            var Warriors =
                App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_TEMP_WARRIOR);


            foreach (LogicObj warrior in Warriors)
            {
                var data = (CharacterDataComp)warrior.GetComp(
                    LogicObjCompID.COMPID_CHARACTER_DATA);
                if (null != data && data.isMyArmy)
                {
                    // A crusade friend hero is recognized when it is in the carried friends and
                    // its quick-find gid matches this warrior's type.
                    if (CurrentBattleType == EBattle3DType.eCrusade
                        && BattleMainFrame.CarryedFriendHeros.ContainsKey(data.ServerId) && BattleMainFrame.CarryedFriendHerosQuickFindGiddHeros[data.ServerId] == data.Type)
                    {
                        PBViewCrusade crusade = dUser.ViewUser.crusade;
                        var index = crusade.friendHeros.FindIndex(e=>e.user.id == data.ServerId); 
                        PBViewCrusade.PBFriendHero hero =crusade.friendHeros[index];

                        Int32[][] buf = PlaybackElem.ToIntsInts(hero.heroinfo.ToArray());
                        int fNum =0;
                        // The hero record is decoded from its int arrays, starting at offset 0.
                        HeroInfo heroInfo = (HeroInfo)WarriorInfo.Create(buf, ref fNum  , WarriorInfo.INFO_TYPE_HERO);

                        heroInfo.leftGrid = data.LeftGrid;
                        heroInfo.topGrid = data.TopGrid;
						
                        // Saved hp and energy are used only when the friend hero's status is 1.
                        if (hero.status == 1) {
                            heroInfo.serverHp = hero.hp;
                            heroInfo.serverEnergy = hero.energy;
                        }
                        
                        AddCrusadeBuff(data, heroInfo, dUser);

                        PlaybackUtils.AddHeroGroup(leftArmyInfo, heroInfo, hero.soldierLevel, true);
                        DataSysPlayBackData.CruadeFriendIds.Add(data.ServerId);
                        DataSysPlayBackData.CruadeFriendHeroGids.Add(data.Type);
                    }
                    else
                    {
                        view.PBViewHero hero = dWarrior.GetHero(data.ServerId);
                        if (hero != null)
                        {
                            // Heroes who died in the previous sequence wave are not fielded.
                            if (CurrentBattleType == EBattle3DType.eInstance
                                && lastBattleResult != null 
                                && lastBattleResult.LeftDeadWarriors.Find(e=>e.Config.type == data.Type) != null)
                            {
                                continue;
                            }

                            // Four entries per hero: server id, type, left grid, top grid. They
                            // are added only for the first wave.
                            if (!IsSequencePveAndFirstBattlePassed()) {
                                DataSysPlayBackData.fightHeros.Add(data.ServerId);
                                DataSysPlayBackData.fightHeros.Add(data.Type);
                                DataSysPlayBackData.fightHeros.Add((long)data.LeftGrid);
                                DataSysPlayBackData.fightHeros.Add((long)data.TopGrid);    
                            }
                            

                            HeroInfo info = GameLogicUtil.CreateHeroInfo(hero, (int)data.LeftGrid, (int)data.TopGrid);

                            switch (CurrentBattleType)
                            {
                                case EBattle3DType.eInstance:
                                    if (instanceBuff != null) {
                                        AddBuff(info, instanceBuff);
                                    }
                                    if (lastBattleLeftArmy != null)
                                    {
                                        List<Hero> leftHeroes = new List<Hero>();
                                        leftHeroes.AddRange(lastBattleLeftArmy.Heros.ToArray());
                                        Hero oldHeroInfo = leftHeroes.Find(e => e.Type == data.Type);
                                        if (oldHeroInfo != null)
                                        {
                                            // 总生命*万分比回血，补血不超过总生命，第一场战斗结束后服务器直接把恢复到上场结束
                                            info.serverHp = (int)Math.Min(oldHeroInfo.CurrentHp + oldHeroInfo.MaxHp * App.Game.ConfigureMgr.Cfg.globalConf.hpRecoverRate, oldHeroInfo.MaxHp);
                                            info.serverEnergy = (int)Math.Min(oldHeroInfo.Energy + oldHeroInfo.Config.maxEnergy * App.Game.ConfigureMgr.Cfg.globalConf.energyRecoverRate, oldHeroInfo.Config.maxEnergy);
                                        }
                                    }
                                    break;
                                case EBattle3DType.eCrusade:
                                    PBViewCrusade.PBHero crusadeHero = CrusadeFrame.GetInCrusadeHero(data.Type);
                                    if (crusadeHero != null)
                                    {
                                        info.serverHp = CrusadeFrame.InvolvedHeroHpDic[data.Type];
                                        info.serverEnergy = CrusadeFrame.InvolvedHeroEnergyDic[data.Type];
                                    }
                                    AddCrusadeBuff(data, info, dUser);
                                    break;
                                case EBattle3DType.eAbyss:
                                    DataSysAbyss dabyss = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
                                    PBViewCrusade.PBHero abyssHero = dabyss.GetAbyssHeroData(data.Type);
                                    if (null != abyssHero) {
                                        info.serverHp = abyssHero.level;
                                        info.serverEnergy = abyssHero.star;
                                    }
                                    break;
                            }

                            PlaybackUtils.AddHeroGroup(leftArmyInfo, info, hero.soldierLevel, true);

                            BattleResultFrame.carriedHeros.Add(data.ServerId);
                        }
                    }
                }
            }

            if (leftArmyInfo != null && rightArmyInfo != null)
            {
                // With NeedCg, the fight starts at once. Otherwise the camera moves to the center
                // view, and completing that move prepares and starts it.
                if (App.Game.NeedCg) {
                    WarriorRunToTherePosition();
                    StartFight();
                } else {
                    CameraMoveTo(EBattleCameraMoveType.eNormal, true);
                }
            }

            // Sequence battles show the round number, starting from 1.
            if(isSequencePve) {
                FightRoundFrame.Instance.Round = playingPlayBackIndex + 1;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.FightRoundFrame);
            }
        }

        /// <summary>
        /// True only in a sequence instance for heroes of that type who died in the previous wave.
        /// </summary>
        public bool IsHeroDeadInSequenceBattle(int gid) {
            if (CurrentBattleType == EBattle3DType.eInstance && isSequencePve && lastBattleResult != null && lastBattleResult.LeftDeadWarriors.Find(e=>e.Config.type == gid) != null) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only even entries of the crusade bonuses are read, as bonus config ids. Example: [a, x,
        /// b, y] uses a and b, each adding its spell id and level.
        /// </summary>
        private static void AddCrusadeBuff(CharacterDataComp data, HeroInfo heroinfo, DataSysUser dataUser)
        {
            
            PBViewCrusade crusade = dataUser.ViewUser.crusade;  

            List<int> buff = new List<int>();
            for(int i=0;i<crusade.bonuses.Count;i+= 2)
            {
                PBCrusadeBonus bonus = App.Game.ConfigureMgr.GetCrusadeBonusConf(crusade.bonuses[i]);
                buff.Add(bonus.spellId);
                buff.Add(bonus.spellLevel);
            }
            AddBuff(heroinfo, buff.ToArray());
        }

        /// <summary>
        /// Appends the id and level pairs to the end of the hero's existing spell list.
        /// </summary>
        private static void AddBuff(HeroInfo heroinfo, int[] buff)
        {
            List<int> spells = new List<int>();
            spells.AddRange(heroinfo.SpellsInfo);
            spells.AddRange(buff);
            heroinfo.SpellsInfo = spells.ToArray();
        }

        private void CreateCacher(HashSet<PBWarriorItemConf> confs)
        {
            // Battle UI is hidden while loading, except for later sequence waves.
            if (!IsSequencePveAndFirstBattlePassed()) {
                BattleMainFrame.Instance.CallWapperFunction("SetVisible", false);
            }

            // Each config is expected to produce two cached-asset events. Example: 5 configs need
            // 10 events.
            totalNeededCacheNum = confs.Count * 2;
            if (totalNeededCacheNum == 0)
            {
                // With no configs, a single direct call reaches the target of 0 and starts the
                // fight.
                CacheOneAsset(null);
            }
            else
            {
                foreach (PBWarriorItemConf warrior in confs)
                {
                    new CharacterCacher(warrior.model, warrior.texture);
                }
            }
            // Pools are cleared and unused assets unloaded after the cachers have been created.
            Prewarm();
        }

        public void Replay()
        {
            // After a live sequence, the recorded waves are replayed instead of the level's input
            // playbacks.
            if (pvePlaybackDataList.Count > 0) {
                playbackDataList.Clear();
                playbackDataList.AddRange(pvePlaybackDataList);
            }

            // Multi-wave battles replay from the first wave. Single battles replay the last saved
            // or played playback.
            if (playbackDataList.Count > 1)
            {
                playingPlayBackIndex = 0;
                PlayPlayback(playbackDataList[playingPlayBackIndex], isRevertShow);
            }
            else
            {
                PlayPlayback(resultPlaybackData, isRevertShow);
            }
        }

        /// <summary>
        /// Prepares a replay in the reset scene and marks it as a replay. It either starts playing,
        /// or shows only the playback end UI for reports that are opened first.
        /// </summary>
        private void PlayPlayback(PlaybackData playback, bool revertShow = false, bool startPlay = true)
        {
            GUIFrame battleControlFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BattleFrame);
            if (!App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BattleFrame))
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.BattleFrame);
            }
            battleSceneController.Reset();
            firstFight = false;
            IsPlayingPlayBack = true;
            resultPlaybackData = playback;
            App.Game.LogicSceneMgr.Clear();
            PrepareReplay(resultPlaybackData, revertShow);
            if (startPlay)
            {
                App.SoundMgr.PlayBkMusic(MusicResources.fight);
                CameraMoveTo(EBattleCameraMoveType.eNormal, true);
            }
            else
            {
                battleControlFrame.CallWapperFunction("HideUI", null);
                battleControlFrame.CallWapperFunction("ShowPlayBackEndUI", null);
            }
        }

        public void CachePlaybackAsset(PlaybackData[] playbackData)
        {
            LoadPlayback(playbackData);
            HashSet<PBWarriorItemConf> confs = new HashSet<PBWarriorItemConf>();
            foreach (PlaybackData pd in playbackData)
            {
                CacheArmy(playbackData, confs);
            }
            CreateCacher(confs);
        }

        /// <summary>
        /// The wave list is loaded first, then the configs for carried heroes and every wave's
        /// armies are collected, and then caching starts.
        /// </summary>
        public void CacheCharacterAsset(PlaybackData[] playbackData)
        {
            LoadPlayback(playbackData);
            HashSet<PBWarriorItemConf> confs = new HashSet<PBWarriorItemConf>();
            CacheAvailableWarriors(confs);
            CacheArmy(playbackData, confs);
            CreateCacher(confs);
        }

        /// <summary>
        /// Rebuilds the battle limits for the current type. Elite and raid levels read theirs from
        /// the level config. The rest get a single time limit, and sequence instances use
        /// newBattleFightTime.
        /// </summary>
        public void ResetConstrains() {
            if (CurrentBattleType == EBattle3DType.eEliteInstance)
            {
                constrains = new BattleConstrains(PlaybackElem.ToIntsInts(CurrEliteInstanceConfig.constrainData.ToArray()));
            }
            else if (CurrentBattleType == EBattle3DType.eRaidInstance)
            {
                constrains = new BattleConstrains(PlaybackElem.ToIntsInts(CurrRaidInstanceLevelConfig.ConstrainData.ToArray()));
            }
            else if (CurrentBattleType == EBattle3DType.eAllianceInstance)
            {
                int fightTime = App.Game.ConfigureMgr.Cfg.globalConf.guildBattleFightTime;
                BattleConstrain[] cs = new BattleConstrain[] { new BattleConstrain(BattleConstrain.Type.eFightTime, fightTime) };
                constrains = new BattleConstrains(cs);
            } else if(CurrentBattleType == EBattle3DType.eInstance) {
                int fightTime = isSequencePve ? App.Game.ConfigureMgr.Cfg.globalConf.newBattleFightTime : App.Game.ConfigureMgr.Cfg.globalConf.battleFightTime;
                BattleConstrain[] cs = new BattleConstrain[] { new BattleConstrain(BattleConstrain.Type.eFightTime, fightTime) };
                constrains = new BattleConstrains(cs);
            }
            else
            {
                int fightTime = App.Game.ConfigureMgr.Cfg.globalConf.battleFightTime;
                BattleConstrain[] cs = new BattleConstrain[] { new BattleConstrain(BattleConstrain.Type.eFightTime, fightTime) };
                constrains = new BattleConstrains(cs);
            }
        }

        /// <summary>
        /// Later sequence waves keep the list and index already in place. Every call resets the
        /// cache counters and constraints before launching.
        /// </summary>
        private void LoadPlayback(PlaybackData[] playback)
        {
            if (!IsSequencePveAndFirstBattlePassed()) {
                playingPlayBackIndex = 0;
                playbackDataList.Clear();

                if (playback != null)
                {
                    playbackDataList.AddRange(playback);
                }
            }

            AllResReady = false;
            currentCacheNum = 0;
            ResetConstrains();
            if (playbackDataList.Count == 0)
            {
                // With no playback, an empty embattle is launched with no temp warriors.
                Launch(null);
                return;
            }
            switch (CurrentBattleType)
            {
                case EBattle3DType.eAllianceBattle:
                case EBattle3DType.eArena:
                case EBattle3DType.eLoot:
                case EBattle3DType.eChickRunFight:
                case EBattle3DType.eRobSlave:
                case EBattle3DType.eRescueSlave:
				case EBattle3DType.eCrossArena:
                    // These types create temp warriors for the left army only. The right army
                    // appears when the replay starts.
                    CreateArmys(playbackDataList[playingPlayBackIndex], false);
                    break;
                case EBattle3DType.eBattleReport:
                    // Reports are prepared without playing and show the playback end UI first.
                    PlayPlayback(playbackDataList[playingPlayBackIndex], isRevertShow, false);
                    break;
                case EBattle3DType.eInstance:
                    if(HasInstanceCg()) {
                        MainCamera.gameObject.SetActive(false);
                        GameObject prefb = UnityEngine.Object.Instantiate(App.ResourceMgr.LoadRes(string.Format("InstanceCg/{0}/{1}", "1-1", "CG")), Vector3.zero, Quaternion.identity) as GameObject;
                        GameObject mask = UnityEngine.Object.Instantiate(App.ResourceMgr.LoadRes("InstanceCg/CgMask"), Vector3.zero, Quaternion.identity) as GameObject;
                        InstanceCgController cgcontroller = prefb.GetComponent<InstanceCgController>();
                        cgcontroller.mask = mask.GetComponent<UIPanel>();
                        cgcontroller.OnFinshed = delegate () {
                            IsPlayingCG = false;
                            MainCamera.gameObject.SetActive(true);
                            Launch(playbackDataList[playingPlayBackIndex]);
                        };
                    } else {
                        Launch(playbackDataList[playingPlayBackIndex]);
                        // When the playback already has left army data, the formation is filled in
                        // automatically.
                        if(playbackDataList[playingPlayBackIndex].leftArmyData.Count > 0) {
                            AutoFormation();
                        }
                    }
                    break;
                case EBattle3DType.eEliteInstance:
                    Launch(playbackDataList[playingPlayBackIndex]);
                    break;
                default:
                    Launch(playbackDataList[playingPlayBackIndex]);
                    break;
            }
        }

        /// <summary>
        /// Adds configs for each carried hero and the soldiers it leads. Crusade battles also add
        /// each friend hero.
        /// </summary>
        private static void CacheAvailableWarriors(HashSet<PBWarriorItemConf> confs)
        {
            DataSysWarrior dWarrior = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
            DataSysUser dUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            foreach (long heroid in dWarrior.CarryedHeros)
            {
                view.PBViewHero hero = dUser.ViewUser.heroes.Find(e => e.id == heroid);
                if (hero != null)
                {
                    confs.Add(App.Game.ConfigureMgr.GetWarriorConf(hero.gid));
                    var soldierConfs = App.Game.ConfigureMgr.GetLeadSoldiers(hero.id);
                    if(soldierConfs != null) {
                        foreach(var sConf in soldierConfs) {
                            confs.Add(sConf);
                        }
                    }
                }
            }

            if (CurrentBattleType == EBattle3DType.eCrusade)
            {
                PBViewCrusade crusade = dUser.ViewUser.crusade;
                foreach (PBViewCrusade.PBFriendHero fHero in crusade.friendHeros)
                {
                    confs.Add(App.Game.ConfigureMgr.GetWarriorConf(fHero.heroGid));
                }
            }
        }

        private static void CacheArmy(PlaybackData[] playbackData, HashSet<PBWarriorItemConf> confs)
        {
            if (playbackData != null)
            {
                for (int i = 0; i < playbackData.Length; i++)
                {
                    CacheArmy(playbackData[i], true, confs);
                    CacheArmy(playbackData[i], false, confs);
                }
            }
        }

        private static void CacheArmy(PlaybackData playbackData, bool right, HashSet<PBWarriorItemConf> confs)
        {
            CacheArmy(right ? playbackData.rightArmyData : playbackData.leftArmyData, playbackData.versionId, confs);
        }

        // playback是向前兼容的代理不会crash崩溃
        private static void CacheArmy(List<int> armyData, int versionId, HashSet<PBWarriorItemConf> confs)
        {
            if (armyData.Count > 0)
            {
                ArmyInfo army = new ArmyInfo();
                army.Initiate(PlaybackElem.ToIntsInts(armyData.ToArray()), versionId);
                foreach (WarriorInfo info in army.AllWarriors)
                {
                    if (info.IsWall)
                    {
                        continue;
                    }
                    // A config is added only when no config with the same type is already in the
                    // set. Walls are never cached.
                    if (Radical.FindIndex(confs, e => e.type == info.Type) == -1)
                    {
                        var warriorConf = App.Game.ConfigureMgr.GetWarriorConf(info.Type);
                        confs.Add(warriorConf);
                    }
                }
            }
        }

        private static ArmyInfo FetchArmyInfo(PlaybackData playbackData, bool left)
        {
            if (playbackData == null)
            {
                return null;
            }

            ArmyInfo info = new ArmyInfo();
            if (left)
            {
                info.Initiate(PlaybackElem.ToIntsInts(playbackData.leftArmyData.ToArray()), playbackData.versionId);
            }
            else
            {
                info.Initiate(PlaybackElem.ToIntsInts(playbackData.rightArmyData.ToArray()), playbackData.versionId);
            }

            return info;
        }

        /// <summary>
        /// Clears sound, effect, weapon and battle pools, then unloads unused assets and forces a
        /// collection, before the fight.
        /// </summary>
        private void Prewarm()
        {
            App.SoundMgr.Clear();
            App.Game.EffectMgr.Clear();
            WeaponsPool.Instance.Clear();
            App.Game.LogicSceneMgr.ClearBattlePool();
            LogicSceneMgr.AvoidMemLeak();
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }

        public void CacheOneAsset(GameEvent.Event eve)
        {
            // Once everything is ready, further events are ignored, so late ones cannot start a
            // second fight.
            if (AllResReady)
            {
                return;
            }
            currentCacheNum++;
            // Example: with a target of 4, the fourth call sets AllResReady and starts the fight.
            if (currentCacheNum < totalNeededCacheNum)
            {
                return;
            }
            AllResReady = true;
            StartFightAfterResReady();

        }

        public void StartFightAfterResReady()
        {
            // Closes the switching screen, then shows the battle frame for non-PvP types unless a
            // scenario or result frame is up or a scenario is still pending.
            SwitchingState.CloseSwitchingManually();
            if (!IsPvPState())
            {
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BattleFrame)) {
                    if (!IsSequencePveAndFirstBattlePassed()) {
                        BattleMainFrame.Instance.CallWapperFunction("SetVisible", true);
                    }
                }
                else if(!App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ScenarioFrame) && !App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BattleResultFrame) && startScenarioConfig == null && endScenarioConfig == null){
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.BattleFrame);
                }
            }
            // While the controller is waiting for a scene transition, the fight start waits.
            if (battleSceneController.WaitingTransit())
            {
                return;
            }
            if (playbackDataList.Count > 0)
            {
                // Later waves rebuild the engine with the cached parameters and start fighting at
                // once.
                if (playingPlayBackIndex > 0)
                {
                    App.Game.LogicSceneMgr.Clear();
                    EliteInstanceInfoFrame.Instance.Reset();
                    DataSysBattleGrid dataSys = (DataSysBattleGrid)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLE);
                    dataSys.ClearAllGridData();
                    App.Game.LogicSceneMgr.OperationMgr = new EmbattleOperation();
                    RemoveBattleEngine();
                    InitBattleEngine(cachedParam);
                    PrepareReplay(playbackDataList[playingPlayBackIndex], isRevertShow);
                    StartFight();
                }
                else
                {
                    // On the first wave, instance and expansion battles wait for the player.
                    // Replay-based types move the camera, and completing that move starts the
                    // fight.
                    switch (CurrentBattleType)
                    {
                        case EBattle3DType.eInstance:
                            break;
                        case EBattle3DType.eExpand:
                            break;
                        case EBattle3DType.eChickRunFight:
                        case EBattle3DType.eRobSlave:
                        case EBattle3DType.eRescueSlave:
						case EBattle3DType.eCrossArena:
                        case EBattle3DType.eAllianceBattle:
                        case EBattle3DType.eArena:
                        case EBattle3DType.eLoot:
                        case EBattle3DType.eBattleReport:
                            if(playingPlayBackIndex > 0) {
                                EmbattleOperation.cameraMoveType = EBattleCameraMoveType.eNone;
                            }
                            CameraMoveTo(EBattleCameraMoveType.eNormal);
                            break;
                    }
                }
            }
        }

        public bool HasInstanceCg() {

            return false;
        }

        PlaybackData SavePlayBack()
        {
            Playback cp = battleManager.GetPlayback();

            PlaybackData info = PlaybackUtils.Encode(cp);
            // The config version is stamped so the playback records which configs it was made
            // with.
            info.configVersionId = ConfigsManager.Instance.VersionId;
            resultPlaybackData = info;
            return resultPlaybackData;
        }

        private void CreateArmys(PlaybackData playback, bool createRight = true)
        {
            if (playback != null)
            {
                CreateArmy(playback.leftArmyData, playback.versionId, true, true);
                // The right army's temp warriors are skipped when createRight is false.
                CreateArmy(playback.rightArmyData, playback.versionId, false, createRight);
            }
        }

        private void CreateArmy(List<int> data, int versionId, bool isLeft, bool createTempWarrior = true)
        {
            if(data.Count > 0)
            {
                ArmyInfo army = new ArmyInfo();
                army.Initiate(PlaybackElem.ToIntsInts(data.ToArray()), versionId);

                // Without temp warriors, the army is decoded but nothing is created. Walls never
                // get one.
                if (createTempWarrior)
                {
                    foreach (WarriorInfo info in army.AllWarriors)
                    {
                        if (info.IsWall)
                        {
                            continue;
                        }
                        CreateTempWarrior(info, isLeft);
                    }
                }
            }
        }

        /// <summary>
        /// True when any temp warrior is on the left side.
        /// </summary>
        public bool HaveMyWarriorInBattleField()
        {
            return App.Game.LogicSceneMgr.FindLogicObj(LogicObjTypeID.OT_TEMP_WARRIOR,
                delegate(LogicObj logicObj)
                {
                    CharacterDataComp data = (CharacterDataComp)logicObj.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA);
                    return data.isLeftSide;
                }) != null;
        }

        public void AutoFormation() {
            // Auto formation runs only while embattle input is active.
            if(App.Game.LogicSceneMgr.OperationMgr is EmbattleOperation) {
                ((EmbattleOperation)App.Game.LogicSceneMgr.OperationMgr).AutoFormation();
            }
        }

        /// <summary>
        /// Values of eState. Update handles only eResult and eShowUpgradeFrame.
        /// </summary>
        public enum EBattle3DRunningState
        {
            ePreparePVE = 0,
            ePrepareBattle,
            eFighting,
            eResult,
            eIdle,
            eShowUpgradeFrame,
        }

        /// <summary>
        /// eNone means no move has been recorded, so the next CameraMoveTo of any type runs.
        /// </summary>
        public enum EBattleCameraMoveType
        {
            eNone = 0,
            eNormal,
            eViewEnemy,
            eViewMyArmy,
            eBossPreview,
        }
        #endregion
    }
}
