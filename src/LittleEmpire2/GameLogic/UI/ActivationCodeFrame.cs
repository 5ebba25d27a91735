/*
 * Modal dialog for entering an activation code. It listens for a close message and a confirm
 * message from the GUI message manager. On confirm it reads the text of the label found at
 * "Input/Label" under its root and passes a non-empty code to
 * HttpActivitySender.UseActivationCode. Handlers are added and removed by the same hashed names,
 * so RegisterHandlers and UnRegisterHandlers must stay in step.
 */
using System;
using LittleEmpire2.Base.Network.Http;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.Utils;
using rpc;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    internal class ActivationCodeFrame : GUIFrame
    {
        private bool Clicked;

        public ActivationCodeFrame(int id) : base(id)
        {
            needBlurScene = true;
            // Instance is set in the constructor, so other code reaches the most recently built
            // frame through this static field.
            Instance = this;
            isModal = true;
        }

        public static ActivationCodeFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("OnJHMCloseBtn"), OnChargeCloseBtn);
            mgr.RegisterHandler(SysUtil.StringToHash("JHMConfirmMsg"), HandleJHMConfirmdMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnJHMCloseBtn"), OnChargeCloseBtn);
            mgr.UnRegisterHandler(SysUtil.StringToHash("JHMConfirmMsg"), HandleJHMConfirmdMsg);
        }

        private void OnChargeCloseBtn(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ActivationCodeFrame);
        }

        private void HandleJHMConfirmdMsg(GUIMsg msg)
        {
            // Each lookup returns silently on failure. A missing root, label object, UILabel
            // component or an empty code sends no request and gives the player no feedback.
            if (root == null)
            {
                return;
            }
            var item = root.transform.Find("Input/Label");
            if (item == null)
            {
                return;
            }
            var input = item.gameObject.GetComponent<UILabel>();
            if (input == null)
            {
                return;
            }
            var code = input.text;
            if (String.IsNullOrEmpty(code))
            {
                return;
            }
            HttpActivitySender.UseActivationCode(code);
        }
        public override void Active()
        {
            base.Active();
        }

    }
}
