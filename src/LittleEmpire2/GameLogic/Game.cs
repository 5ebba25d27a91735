/*
 * Holds the game-wide managers and drives their lifecycle from outside calls. Most managers are
 * created with the object, but the state and scene managers are only created in Start, so Start
 * must run before Update, LateUpdate or OnGUI, which use them without null checks. Start ends by
 * building the state set and entering the bundle-download state. Update forwards the frame to each
 * manager in a fixed order, ShutDown stops the managers that exist, and OnBackToLogin clears
 * player-specific data so that the next login starts from a reset state.
 */
#pragma warning disable 648
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.Chat;

namespace LittleEmpire2.GameLogic {
    public class Game {
        /// <summary>
        /// Stays null until Start, so the GameStateMgr getter returns null before then; the same
        /// holds for logicSceneMgr below.
        /// </summary>
        private GameState.GameStateMgr gameStMgr = null;
        private LogicObjs.LogicSceneMgr logicSceneMgr = null;
        private UI.GUIFrameMgr guiFrameMgr = new UI.GUIFrameMgr();
        private DataSystem.DataSysMgr dataMgr = new DataSystem.DataSysMgr();
        private GameEvent.EventMgr eventMgr = new GameEvent.EventMgr();
        private ConfigureMgr configMgr = new ConfigureMgr();
        private NewbieGuideManager.NewbieGuideMgr newbieguideMgr = new NewbieGuideManager.NewbieGuideMgr(); // 新手教程
        private EffectMgr effectMgr = new EffectMgr();
        private UserName.UserNameMgr nameMgr = new UserName.UserNameMgr();
        public bool NeedCg = false;
        private Controller.IndicatorMgr indicatorMgr = new Controller.IndicatorMgr();
        public LogicObjs.LogicSceneMgr LogicSceneMgr {
            get { return logicSceneMgr; }
        }

        public Game() {
        }

        public GameState.GameStateMgr GameStateMgr {
            get { return gameStMgr; }
        }

        public UI.GUIFrameMgr GUIFrameMgr {
            get { return guiFrameMgr; }
        }

        public DataSystem.DataSysMgr DataSysMgr {
            get { return dataMgr; }
        }

        public GameEvent.EventMgr EventMgr {
            get { return eventMgr; }
        }

        public ConfigureMgr ConfigureMgr {
            get { return configMgr; }
            set { configMgr = value; }
        }

        public NewbieGuideManager.NewbieGuideMgr NewbieGuideMgr {
            get { return newbieguideMgr; }
        }

        public EffectMgr EffectMgr {
            get { return effectMgr; }
        }

        public UserName.UserNameMgr NameMgr {
            get { return nameMgr; }
        }

        public Controller.IndicatorMgr IndicatorMgr {
            get { return indicatorMgr; }
        }

        /// <summary>
        /// InitState runs last, after every manager has been started, so the first state it enters
        /// finds the managers already started.
        /// </summary>
        public void Start() {
            Logger.Log("Game Start...");
            gameStMgr = new GameState.GameStateMgr();
            gameStMgr.Start();

            logicSceneMgr = new LogicObjs.LogicSceneMgr();
            logicSceneMgr.Start();

            guiFrameMgr.Start();
            dataMgr.Start();
            configMgr.Start();

            indicatorMgr.Init();

            InitState();
        }

        /// <summary>
        /// The event manager runs after the GUI, state, effect, scene and data managers, so events
        /// those managers send this frame without a delay are dispatched in the same frame.
        /// </summary>
        public void Update() {
            guiFrameMgr.Update();
            gameStMgr.Update();
            effectMgr.Update();
            logicSceneMgr.Update();
            dataMgr.Update();
            eventMgr.Update();
            newbieguideMgr.Update();
        }

        public void LateUpdate() {
            logicSceneMgr.LateUpdate();
        }

        public void OnGUI() {
            gameStMgr.OnGUI();
        }

        /// <summary>
        /// The null checks let ShutDown run even if Start never ran, when the state and scene
        /// managers are still null.
        /// </summary>
        public void ShutDown() {
            if(indicatorMgr != null) {
                indicatorMgr.Shutdown();
            }
            if(gameStMgr != null) {
                gameStMgr.ShutDown();
            }
            if(logicSceneMgr != null) {
                logicSceneMgr.ShutDown();
            }
            if(guiFrameMgr != null) {
                guiFrameMgr.Shutdown();
            }
            if(eventMgr != null) {
                eventMgr.Shutdown();
            }
            if(dataMgr != null) {
                dataMgr.Shutdown();
            }
            if(configMgr != null) {
                configMgr.Shutdown();
            }
            if (newbieguideMgr != null) {
                newbieguideMgr.Shutdown();
            }
        }

        /// <summary>
        /// The factory registers the states into gameStMgr, so the switch to ST_BUNDLEDOWNLOAD only
        /// works after Build has run.
        /// </summary>
        void InitState() {
            LittleEmpire2.GameLogic.GameState.GameStateFactory.Build(gameStMgr);
            gameStMgr.SwitchTo(LittleEmpire2.GameLogic.GameState.GameStateID.ST_BUNDLEDOWNLOAD, new GameState.BundleDownLoadStateParam(), true);
        }

        /// <summary>
        /// Resets per-player state on returning to login: the frame restore stack, the newbie
        /// guide, chat, user level markers, camera pinch and surround flags, friends data and
        /// recruitment units. The data-system casts throw InvalidCastException if a data system ID
        /// maps to another type.
        /// </summary>
        public void OnBackToLogin()
        {
            App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack(); // 清除界面回退栈
            newbieguideMgr.Shutdown();
            // 聊天系统回到登录后需要清理的数据(只会滞留之前玩家的信息在界面)//
            ChatManager.Instance.OnGameLogout();
            DataSysUser duser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            // The level fields are set back to -1 and false so the next player's level data is not
            // taken as already set up.
            duser.OriCityLevel = -1;
            duser.LevelInit = false;

            NormalCamAI cd = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            // The 'as' cast yields null when another camera AI is active, so the pinch and
            // surround reset only applies to NormalCamAI.
            if (cd != null)
            {
                cd.PinchBackFlag = true;
                cd.CameraSurroundState = NormalCamAI.SurroundState.NotSurrounding;
            }

            // 清除好友数据:
            // 重新登录之后，必须重新调用协议请求登录推荐好友，不然将会一直保留
            DataSysFriends dsfriends = (DataSysFriends)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS);
            dsfriends.Clear();

            // 重新登录之后，重设招募界面的数据
			DataSysSoldierRecruitment sr = (DataSysSoldierRecruitment)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT);
            sr.Units.Clear();
        }
    }
}
