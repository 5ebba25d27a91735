using LittleEmpire2.GameLogic.UI;
using UnityEngine;

namespace LittleEmpire2.GameLogic.GameState
{
    /// <summary>
    /// Active while the next state's scene loads: the loading screen covers the switch, the logic
    /// scene is cleared and the scene is loaded, and on the next frame the target state is entered.
    /// The loading screen then closes, except for a battle, which closes it itself (CloseSwitchingManually) once its
    /// resources are ready.
    /// </summary>
    public class SwitchingState : GameState
    {
        static bool maskActive = false;

        private GameStateMgr mgr;
        private GameState target;
        private GameStateParam targetParam;

        public SwitchingState(int id) : base(id) { }

        public static bool IsMaskActive()
        {
            return maskActive;
        }

        public static void CloseSwitchingManually()
        {
            if (maskActive)
            {
                maskActive = false;
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.LevelLoadScreen, false);
            }
        }

        internal void Begin(GameStateMgr mgr, GameState target, GameStateParam param)
        {
            this.mgr = mgr;
            this.target = target;
            this.targetParam = param;

            maskActive = true;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.LevelLoadScreen);
            Logger.Log("Switching: load scene " + param.Scene);
            // The logic objects of the scene left go with it: a reload of the same state builds its own again.
            App.Game.LogicSceneMgr.Clear();
            Application.LoadLevel(param.Scene);
        }

        /// <summary>
        /// The scene is there from the frame after the load was asked for.
        /// </summary>
        public override void Update()
        {
            if (target == null)
            {
                return;
            }
            GameState next = target;
            GameStateParam param = targetParam;
            target = null;
            targetParam = null;

            mgr.EnterState(next, param);
            if (next.ID != GameStateID.ST_BATTLE3D)
            {
                CloseSwitchingManually();
            }
        }
    }
}
