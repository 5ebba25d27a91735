using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.GameState
{
    /// <summary>
    /// Holds the states by GameStateID and runs the active one. A switch that loads a scene goes
    /// through SwitchingState, which enters the target once the scene is there.
    /// </summary>
    public class GameStateMgr
    {
        public const int GAME_STATE_BUILDING = GameStateID.ST_BUILDING;
        public const int GAME_STATE_BATTLE3D = GameStateID.ST_BATTLE3D;

        private Dictionary<int, GameState> states = new Dictionary<int, GameState>();
        private GameState activeState = null;

        public GameState ActiveState
        {
            get { return activeState; }
        }

        public void Start()
        {
        }

        public void Register(GameState state)
        {
            states[state.ID] = state;
        }

        public GameState GetState(int id)
        {
            GameState state;
            states.TryGetValue(id, out state);
            return state;
        }

        /// <summary>
        /// Leaves the active state and enters the one with the id. With switchScene, the scene
        /// named by param is loaded first, unless the state says its scene is still there.
        /// Without switchScene, the active state stays as it runs, its data kept: a battle's next
        /// wave or level goes on in the running Battle3DState.
        /// </summary>
        public void SwitchTo(int id, GameStateParam param, bool switchScene = false)
        {
            GameState target = GetState(id);
            if (target == null)
            {
                Logger.LogError("GameStateMgr.SwitchTo: no state " + id);
                return;
            }
            if (target == activeState && !switchScene)
            {
                return;
            }
            Switch(target, param, switchScene && target.NeedSwitchingScene);
        }

        /// <summary>
        /// Like SwitchTo with a scene, but the scene is loaded again even when the state is the
        /// active one or says its scene is still there.
        /// </summary>
        public void ForceSwitch(int id, GameStateParam param)
        {
            GameState target = GetState(id);
            if (target == null)
            {
                Logger.LogError("GameStateMgr.ForceSwitch: no state " + id);
                return;
            }
            Switch(target, param, true);
        }

        /// <summary>
        /// Called by SwitchingState when the scene has loaded.
        /// </summary>
        internal void EnterState(GameState target, GameStateParam param)
        {
            activeState = target;
            Logger.Log("GameStateMgr: enter state " + target.ID);
            target.Enter(param);
        }

        void Switch(GameState target, GameStateParam param, bool loadScene)
        {
            if (activeState != null)
            {
                activeState.Exit();
                activeState = null;
            }

            SwitchingState switching = GetState(GameStateID.ST_SWITCHING) as SwitchingState;
            if (loadScene && switching != null && param != null && !string.IsNullOrEmpty(param.Scene))
            {
                activeState = switching;
                switching.Begin(this, target, param);
            }
            else
            {
                EnterState(target, param);
            }
        }

        public void Update()
        {
            if (activeState != null)
            {
                activeState.Update();
            }
        }

        public void OnGUI()
        {
            if (activeState != null)
            {
                activeState.OnGUI();
            }
        }

        public void ShutDown()
        {
            if (activeState != null)
            {
                activeState.Exit();
                activeState = null;
            }
            states.Clear();
        }
    }
}
