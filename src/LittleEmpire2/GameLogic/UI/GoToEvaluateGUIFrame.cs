/*
 * Puts an optional evaluation panel in front of two actions: opening the rune activation frame and
 * leaving a battle. Each Try method either runs its action at once or, when ShowPanel has set
 * showPanel, marks which action is waiting and activates this frame. DeActive then runs the marked
 * action before Clean resets all three flags. Because Clean clears showPanel, the panel appears
 * once for each time ShowPanel is set to true.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;


namespace LittleEmpire2.GameLogic.UI
{
    public class GoToEvaluateGUIFrame : GUIFrame
    {
        public static GoToEvaluateGUIFrame Instance;
        public string commentUrl = string.Empty;
        /// <summary>
        /// Write-only through ShowPanel; cleared by Clean.
        /// </summary>
        private bool showPanel = false;
        public bool isBreakRune;//是否从符文面板来到这
        public bool isBreakBattleOut;
        public GoToEvaluateGUIFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = false;
        }
        public bool ShowPanel
        {
            set { this.showPanel = value; }
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
        }

        public override void Active()
        {
            base.Active();
        }
        public override void DeActive()
        {
            // isBreakRune is checked first, so if both flags are set only the rune frame opens.
            // The flags are read here, before Clean clears them.
            if (isBreakRune)
            {
                RuneActiveFrame.Instance.TryActive();
            }
            else if (isBreakBattleOut)
            {
                BattleQuit();
            }
            Clean();
            base.DeActive();
        }

        private void Clean()
        {
            showPanel = false;
            isBreakRune = false;
            isBreakBattleOut = false;
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GoToEvaluateGUIFrame);
        }

        public void TryBreakRuneActive()
        {
            if(showPanel)
            {
                isBreakRune = true;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.GoToEvaluateGUIFrame);
            }
            else
            {
                RuneActiveFrame.Instance.TryActive();
            }
        }

        public void TryBreakBattleQuit()
        {
            if (showPanel)
            {
                isBreakBattleOut = true;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.GoToEvaluateGUIFrame);
            }
            else
            {
                BattleQuit();
            }
        }

        /// <summary>
        /// Leaves the battle only when no newbie guide is running and the user is at least level 2;
        /// otherwise it returns without touching the battle frame. Battle3DState.BattleQuit runs
        /// only when that is the active game state.
        /// </summary>
        void BattleQuit()
        {
            if (App.Game.NewbieGuideMgr.HasNewGuide)
            {
                return;
            }
            else
            {
                DataSysUser du = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                if (du.ViewUser.level < 2)
                {
                    return;
                }
            }
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BattleFrame);
            if (App.Game.GameStateMgr.ActiveState is Battle3DState)
            {
                (App.Game.GameStateMgr.ActiveState as Battle3DState).BattleQuit();
            }
        }
        
    }
}
