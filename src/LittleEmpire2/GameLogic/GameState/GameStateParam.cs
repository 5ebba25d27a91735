/*
 * Parameter objects handed to a state when switching to it. Each constructor fixes or receives the
 * Scene name and stores whatever extra data the target state reads on Enter.
 */
using System;

namespace LittleEmpire2.GameLogic.GameState
{
    class LoginStateParam : GameStateParam
    {
        public LoginStateParam()
        {
            Scene = "Login";
        }
    }

    class BridgeStateParam : GameStateParam
    {
        public BridgeState.EUsefulType usefulType;
        public BridgeStateParam(string scene, BridgeState.EUsefulType usefulType)
        {
            Scene = scene;
            this.usefulType = usefulType;
        }
    }

    class BuildingStateParam : GameStateParam
    {
        public bool ToRescrue;
        public Action ExecuteOnEnter;
        /// <summary>
        /// Every argument is optional and the scene is always "zhucheng"; FromBattle and
        /// TargetInstanceLevelID can only be set through this constructor.
        /// </summary>
        public BuildingStateParam(EBattle3DType fromBattle = EBattle3DType.eNormal,bool Rescrue= false, int targetInstanceLevelID = 0)
        {
            Scene = "zhucheng";
            FromBattle = fromBattle;
            ToRescrue = Rescrue;
            TargetInstanceLevelID = targetInstanceLevelID;
        }
        public EBattle3DType FromBattle { get; private set; }
        public Action GotoSummonCallback { get; set; }
        public int TargetInstanceLevelID { get; private set; }
    }

    class Battle3DStateParam : GameStateParam
    {
        public EBattle3DType battleType;
        public LBE.Data.PlaybackData[] playbackDatas;
        public Battle3DStateParam(EBattle3DType battleType, string scene, LBE.Data.PlaybackData playbackData)
        {
            this.battleType = battleType;
            Scene = scene;
            // A single playback is wrapped in a one-element array, so the state always reads
            // playbackDatas as an array.
            playbackDatas = new LBE.Data.PlaybackData[] { playbackData };
        }
        public Battle3DStateParam(EBattle3DType battleType, string scene, LBE.Data.PlaybackData[] playbackDatas)
        {
            this.battleType = battleType;
            Scene = scene;
            this.playbackDatas = playbackDatas;
        }

        // TestOnly: for stage testing
        public int gridRows = 6;
        public int gridColumns = 6;
        public int gridCenterGap = 2;
        public float marginTop = 1.95f;
        public float marginLeft = -4.2000003f;
    }

    class BundleDownLoadStateParam : GameStateParam
    {
        /// <summary>
        /// Sets nothing, so Scene stays null.
        /// </summary>
        public BundleDownLoadStateParam()
        {
        }
    }

    class AdventureChapterStateParam : GameStateParam
    {
        /// <summary>
        /// Every construction records the new instance in CurrentParam, so the most recently built
        /// parameter stays reachable statically until ResetCurrentParam clears it.
        /// </summary>
        public AdventureChapterStateParam(int levelID, bool openFrame = false, int difficultMask = -1, AdventureChapterState.AdventureMode mode = AdventureChapterState.AdventureMode.Normal)
        {
            Scene = "InstanceChapterSelectScene";
            LevelID = levelID;
            OpenLevelInfoFrame = openFrame;
            DifficultMask = difficultMask;
            Mode = mode;
            CurrentParam = this;
        }
        public int LevelID { get; private set; }
        public bool OpenLevelInfoFrame;
        /// <summary>
        /// The default of -1 matches the constructor default; the constructor overwrites it in any
        /// case.
        /// </summary>
        public int DifficultMask = -1;
        public AdventureChapterState.AdventureMode Mode;
        public static AdventureChapterStateParam CurrentParam { get; private set; }

        public static void ResetCurrentParam()
        {
            CurrentParam = null;
        }
    }

}
