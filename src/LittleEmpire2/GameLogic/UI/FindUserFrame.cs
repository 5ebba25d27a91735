/*
 * A modal, blurred popup that takes an account name typed into a label and sends an
 * account-recovery message through Http_Login_Sender. The close message deactivates the frame, and
 * the OK message runs the checks and the send.
 */
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    class FindUserFrame : GUIFrame
    {
        public FindUserFrame(int id)
            : base(id)
        {
            FindUserFrame.Instance = this;
            this.isModal = true;
            this.needBlurScene = true;
        }

        public static FindUserFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseFindUserMsg"), this.HandleCloseFindUserMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("FindAccountOkMsg"), this.HandleFindAccountOkMsg);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseFindUserMsg"), this.HandleCloseFindUserMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("FindAccountOkMsg"), this.HandleFindAccountOkMsg);
        }

        void HandleCloseFindUserMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FindUserFrame, false);
        }

        /// <summary>
        /// Reads the label text each time the message arrives, so the name sent is whatever the
        /// label shows at that moment.
        /// </summary>
        void HandleFindAccountOkMsg(GUIMsg msg)
        {
            Transform mInputNameTr = this.root.transform.Find("Anchor/Panel/InputName/i#text_304");
            UILabel mUILabel = mInputNameTr.gameObject.GetComponent<UILabel>();
            string name = mUILabel.text;
            // SysUtil.isValidAccount is checked before the empty-name test. When it fails, the
            // same localized toast as for an empty name is shown and nothing is sent.
            if (!SysUtil.isValidAccount(name))
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_118"), 0f);
                return;
            }
            if (string.IsNullOrEmpty(name))
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_118"), 0);
            }
            else
            {
                Http_Login_Sender.SendPBRecoverAccountMessage(name);
                return;
            }
        }
    }
}
