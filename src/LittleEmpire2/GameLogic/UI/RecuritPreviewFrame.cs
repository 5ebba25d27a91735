/*
 * Modal preview frame that subscribes to the XMessage GUI message while its handlers are
 * registered. Activation adds nothing to the base class behaviour.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    internal class RecuritPreviewFrame : GUIFrame
    {
        public static RecuritPreviewFrame Instance = null;

        public RecuritPreviewFrame(int id):base(id)
        {
            Instance = this;
            this.isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            // The handler is registered and unregistered under the same hashed name, so it is only
            // live between those two calls.
            mgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);       
        }

        /// <summary>
        /// Messages that are not XGUIMsg are dropped by the early return.
        /// </summary>
        private void HandleXMessage(GUIMsg msg)
        {
            var m = msg as XGUIMsg;
            if (null == m)
            {
                return;
            }
        }

        public override void Active()
        {
            base.Active();
        }
    }
}
