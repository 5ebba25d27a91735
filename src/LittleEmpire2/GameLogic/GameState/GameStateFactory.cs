/*
 * Registers one instance of each game state with GameStateMgr, each built with its own
 * GameStateID. Also defines those integer IDs and the base parameter type that carries a scene
 * name into a state's Enter.
 */
namespace LittleEmpire2.GameLogic.GameState
{
    class GameStateFactory
    {
        /// <summary>
        /// Each state object is created once here and handed to the manager, which later switches
        /// between them by ID.
        /// </summary>
        public static void Build(GameStateMgr gsm)
        {
            gsm.Register(new LoginState(GameStateID.ST_LOGIN));
            gsm.Register(new BuildingState(GameStateID.ST_BUILDING));
            gsm.Register(new BridgeState(GameStateID.ST_BRIDGE));
            gsm.Register(new ViewOtherState(GameStateID.ST_VIEWOTHERS));
            gsm.Register(new NewBattleState(GameStateID.ST_NEWBATTLE));
            gsm.Register(new Battle3DState(GameStateID.ST_BATTLE3D)); 
            gsm.Register(new BundleDownLoadState(GameStateID.ST_BUNDLEDOWNLOAD));
            gsm.Register(new AdventureLevelMapState(GameStateID.ST_ADVENTURE_LEVEL_MAP));
            gsm.Register(new AdventureChapterState(GameStateID.ST_ADVENTURE_CHAPTER_MAP));
            gsm.Register(new SwitchingState(GameStateID.ST_SWITCHING));
            
            gsm.Register(new UISandboxState(GameStateID.ST_UI_TEST));
        }
    }
    /// <summary>
    /// The IDs are int constants rather than an enum, so they pass straight to the state
    /// constructors and SwitchTo; Build registers no state for ST_NO.
    /// </summary>
    public class GameStateID
    {
        public const int ST_NO = 0;
        
        public const int ST_LOGIN = 3;
        public const int ST_BUILDING = 4;
        public const int ST_BRIDGE = 5;
        public const int ST_VIEWOTHERS = 6;
        public const int ST_NEWBATTLE = 7;
        public const int ST_BATTLE3D = 8;
        public const int ST_BUNDLEDOWNLOAD = 9;
        public const int ST_ADVENTURE_LEVEL_MAP = 10;
        public const int ST_ADVENTURE_CHAPTER_MAP = 11;
        public const int ST_SWITCHING = 12;
        public const int ST_UI_TEST = 1000;
    }
    public abstract class GameStateParam
    {
        /// <summary>
        /// Set by each subclass constructor, either fixed or taken from an argument.
        /// </summary>
        public string Scene;
    }
}
