/*
 * Shows a modal network-error dialog with just a message and a middle button. SetInfo stores the
 * text, label and confirm handler, and Active sends them to the UI wrapper. Sure and cancel call
 * the handler with true or false and then close the frame, and DeActive clears the label and
 * handler.
 */
using UnityEngine;

using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI{
    class NetErrorDialogFrame : GUIFrame
    {
        public string ShowText;
        public string BtnLabel3 = string.Empty;
        /// <summary>
        /// SetInfo adds with +=, so two calls before DeActive chain both handlers.
        /// </summary>
        public event DialogEventHandler OnDialogConfirm;

        public NetErrorDialogFrame(int id)
            : base(id) {
            isModal = true;
            needBlurScene = false;
            needResBarType = ENeedResBarType.eIgnore;
        }
        public void SetInfo(string text, string btnMidText, DialogEventHandler OnConfirm) {
            ShowText = text;
            BtnLabel3 = btnMidText;
            OnDialogConfirm += OnConfirm;
        }

        public override void Active() {
            base.Active();
            CallWapperFunction("FillContent", ShowText);
            // The show type is fixed to true; an empty or null label falls back to the localized
            // text_13 string.
            CallWapperFunction("ShowType", true);
            CallWapperFunction("SetLabel3",string.IsNullOrEmpty(BtnLabel3) ? MultilanguageMgr.GetMutiText("text_13"): BtnLabel3);
        }
        public override void DeActive() {
            base.DeActive();
            BtnLabel3 = string.Empty;
            OnDialogConfirm = null;
        }
        internal override void RegisterHandlers(GUIMsgMgr mgr) {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CommonDialogSure"), HandleCommonDialogSure);
            mgr.RegisterHandler(SysUtil.StringToHash("CommonDialogCancel"), HandleCommonDialogCancel);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr) {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CommonDialogSure"), HandleCommonDialogSure);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CommonDialogCancel"), HandleCommonDialogCancel);
        }

       

        void HandleCommonDialogSure(GUIMsg msg) {
            if (OnDialogConfirm != null) {
                OnDialogConfirm(true);
            }
            // Closes with true as the second argument, where CommonDialogFrame passes false.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.NetErrorDialogFrame, true);
        }

        void HandleCommonDialogCancel(GUIMsg msg) {
            if (OnDialogConfirm != null) {
                OnDialogConfirm(false);
            }
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.NetErrorDialogFrame, true);
        }

        /// <summary>
        /// The Android back key acts as Cancel, so the handler receives false before the base
        /// result is returned.
        /// </summary>
        public override bool OnAndroidBackButton() {
            this.HandleCommonDialogCancel(null);
            return base.OnAndroidBackButton();
        }

       
    }

}
