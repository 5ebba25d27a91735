/*
 * Modal alliance report frame that relies on GUIFrame for handler registration and activation. It
 * adds no handlers of its own and turns on scene blur in its constructor. The static Instance
 * tracks the most recently constructed frame.
 */
using config;
using LittleEmpire2;
using rpc;
using UnityEngine;

using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using UnityEngine.UI;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.HttpMsgSender;



namespace LittleEmpire2.GameLogic.UI
{
    public class AllianceReportFrame : GUIFrame
    {
        public AllianceReportFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = true;
        }

        public static AllianceReportFrame Instance = null;

        #region Message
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
        #endregion
    }
}
