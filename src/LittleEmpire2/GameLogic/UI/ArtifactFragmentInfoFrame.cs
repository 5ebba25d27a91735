/*
 * Modal info window for one artifact fragment. ViewFragment and Gid are public fields on the
 * frame, activation asks the wrapper to RefreshUI, and one XMessage handler is registered and
 * unregistered as a pair.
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
    class ArtifactFragmentInfoFrame : GUIFrame
    {
        public view.PBViewArtifactFragment ViewFragment;
        public int Gid;

        public ArtifactFragmentInfoFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
        }

        public static ArtifactFragmentInfoFrame Instance = null;

        #region Msg

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            mgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        private void HandleXMessage(GUIMsg msg)
        {

            XGUIMsg xMsg = msg as XGUIMsg;
            // Only messages of type XGUIMsg get past this check; any other GUIMsg is ignored.
            if (null == xMsg)
            {
                return;
            }
        
        }
        #endregion

        public override void Active()
        {
            base.Active();
            // RefreshUI runs on every activation, after base.Active.
            CallWapperFunction("RefreshUI");
        }

    }
}
