/*
 * Plays a scenario described by Config in a non-modal frame with no show animation. Active hands
 * Config to the wrapper's StartScenario, and the skip button is forwarded to the wrapper. Closing
 * tells an active Battle3DState that its start or end movie is over, reopens MainUIFrame when in
 * BuildingState, and then deactivates.
 */
namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    using LittleEmpire2.Base.Util;
    using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.GameState;

    public class ScenarioFrame : GUIFrame
    {
        /// <summary>
        /// Must be set before activation; Active and OnCloseBtn both read it.
        /// </summary>
        public ScenarioConfig Config;

        public ScenarioFrame(int id) : base(id)
        {
            this.isModal = false;
            this.needBlurScene = false;
            this.haveShowAnimation = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("OnScenarioCloseBtn"), this.OnCloseBtn);
            mgr.RegisterHandler(SysUtil.StringToHash("OnScenarioSkipBtn"), this.OnSkipBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnScenarioCloseBtn"), this.OnCloseBtn);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnScenarioSkipBtn"), this.OnSkipBtn);
            base.UnRegisterHandlers(mgr);
        }

        /// <summary>
        /// Any TimePointType other than eBeginTime counts as the end movie. Outside Battle3DState
        /// and BuildingState the handler only deactivates the frame.
        /// </summary>
        public void OnCloseBtn(GUIMsg msg)
        {
            if (App.Game.GameStateMgr.ActiveState is Battle3DState)
            {
                Battle3DState battle = (Battle3DState) App.Game.GameStateMgr.ActiveState;
                if (this.Config.TimePointType == ScenarioConfig.ScenarioTimePointType.eBeginTime)
                {
                    battle.OnStartMovieOver();
                }
                else
                {
                    battle.OnEndMovieOver();
                }
            }

            if(App.Game.GameStateMgr.ActiveState is BuildingState)
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.MainUIFrame);
            }
            App.Game.GUIFrameMgr.DeActive(this.ID, false);
        }

        public void OnSkipBtn(GUIMsg msg)
        {
            CallWapperFunction("OnSkipBtn");
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("StartScenario", this.Config);
        }
    }
}
