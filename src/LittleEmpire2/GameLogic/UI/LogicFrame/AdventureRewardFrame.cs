/*
 * Modal reward panel for an adventure instance. The caller sets InstanceID, Active passes it to
 * the wrapper's SetInstanceID, and the close message deactivates the frame.
 */
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI.LogicFrame {
    public class AdventureRewardFrame : GUIFrame {
        /// <summary>
        /// Not reset on close, so it keeps the last id until set again.
        /// </summary>
        public int InstanceID;

        public AdventureRewardFrame(int id) : base(id) {
            isModal = true;
        }
        internal override void RegisterHandlers(GUIMsgMgr mgr) {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("OnAdventureRewardCloseBtn"), OnAdventureRewardCloseBtn);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr) {
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnAdventureRewardCloseBtn"), OnAdventureRewardCloseBtn);
            base.UnRegisterHandlers(mgr);
        }
        private void OnAdventureRewardCloseBtn(GUIMsg msg) {
            App.Game.GUIFrameMgr.DeActive(ID);
        }

        public override void Active() {
            base.Active();
            CallWapperFunction("SetInstanceID", InstanceID);
        }
    }
}
