/*
 * Modal info panel for an adventure level. The caller sets Config and optionally
 * DefaultDifficultMask, Active passes the mask and then the config to the wrapper, and the close
 * message deactivates the frame.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;

namespace LittleEmpire2.GameLogic.UI.LogicFrame {
    public class AdventureLevelInfoFrame : GUIFrame {
        public InstanceLevelConfig Config;
        /// <summary>
        /// -1 is restored on every close, so a mask set by a caller applies to one opening only.
        /// </summary>
        public int DefaultDifficultMask = -1;

        public AdventureLevelInfoFrame(int id) : base(id) {
            isModal = true;
            haveShowAnimation = false;
        }
        internal override void RegisterHandlers(GUIMsgMgr mgr) {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("OnAdventureLevelInfoCloseBtn"), OnAdventureLevelInfoCloseBtn);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr) {
            // Handlers are removed before the base cleanup, the reverse of the registration order.
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnAdventureLevelInfoCloseBtn"), OnAdventureLevelInfoCloseBtn);
            base.UnRegisterHandlers(mgr);
        }
        private void OnAdventureLevelInfoCloseBtn(GUIMsg msg) {
            App.Game.GUIFrameMgr.DeActive(ID);
        }
        public override void Active() {
            base.Active();
            CallWapperFunction("InitDefaultDifficult", DefaultDifficultMask);
            CallWapperFunction("SetConfig", Config);
        }
        public override void DeActive() {
            DefaultDifficultMask = -1;
            base.DeActive();
        }
    }
}
