/*
 * Shows the modal alliance instance reward frame. RefreshUI sends IsAlloc to the wrapper's
 * "InitUI" both on activation and whenever a caller wants a redraw. DeActive sets IsAlloc back to
 * false, so each opening starts in the non-allocation mode unless a caller sets the flag before
 * activating.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceInstanceRewardFrame : GUIFrame
    {
        public static AllianceInstanceRewardFrame Instance = null;
        /// <summary>
        /// Read by RefreshUI and cleared on DeActive, so it lasts only for one opening.
        /// </summary>
        public bool IsAlloc = false;
        public AllianceInstanceRewardFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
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
            RefreshUI();
        }

        public void RefreshUI()
        {
            CallWapperFunction("InitUI", IsAlloc);
        }

        public override void DeActive()
        {
            base.DeActive();
            // Reset after base.DeActive, so the next Active sees false unless a caller sets it
            // again first.
            IsAlloc = false;
        }
    }
}
