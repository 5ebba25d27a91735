/*
 * Shows the list of applications to join the alliance and asks the wrapper to run "InitApplyList"
 * on activation. The "CloseAllianceApplyList" GUI message closes the frame, and
 * "DeleteAllApplysForAlliance" is routed to HandleDeleteAll, which walks the shared applyList.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using System.Collections.Generic;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceApplyListFrame : GUIFrame
    {
        public static AllianceApplyListFrame Instance = null;
        /// <summary>
        /// Static and created empty, so one list is shared by every instance and by any code that
        /// fills it, and it outlives the frame's activations.
        /// </summary>
        public static List<PBViewUserSimple> applyList = new List<PBViewUserSimple>();
        public AllianceApplyListFrame(int id)
            : base(id)
        {
            Instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseAllianceApplyList"), HandleClose);
            mgr.RegisterHandler(SysUtil.StringToHash("DeleteAllApplysForAlliance"), HandleDeleteAll);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseAllianceApplyList"), HandleClose);
            mgr.UnRegisterHandler(SysUtil.StringToHash("DeleteAllApplysForAlliance"), HandleDeleteAll);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitApplyList", null);
        }

        void HandleClose(GUIMsg msg)
        {
            // Closes by the fixed GameFrameID value rather than by this instance's ID.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceApplyListFrame, false);
        }

        void HandleDeleteAll(GUIMsg msg)
        {
            foreach (var p in applyList)
            { 
            
            }
        }
    }
}
