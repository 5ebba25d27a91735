/*
 * Shows a modal confirm dialog whose text, icons, values, button labels and callbacks are set by
 * SetCommonDialogInfo before the frame is activated. Active pushes those fields to the UI wrapper.
 * The sure and cancel messages call the confirm handlers with true or false and then close the
 * frame, while the two feature messages call their handlers and leave it open. DeActive clears the
 * labels and every handler, so one dialog's callbacks never fire for the next.
 */
using UnityEngine;

using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI{
    class CommonDialogFrame : GUIFrame
    {
        public static CommonDialogFrame Instance = null;
        

        public string ShowText;
        /// <summary>
        /// When true, Active sends only the text, show type and middle label; when false, it also
        /// sends the icons, values and side labels.
        /// </summary>
        public bool NormalShow = true;
        public string Icon1 = string.Empty;
        public string Icon2 = string.Empty;
        public string Value1 = string.Empty;
        public string Value2 = string.Empty;
        public string BtnLabel1 = string.Empty;
        public string BtnLabel2 = string.Empty;
        public string BtnLabel3 = string.Empty;

        /// <summary>
        /// Handlers are added with += in SetCommonDialogInfo, so two calls before DeActive chain
        /// both callbacks.
        /// </summary>
        public event DialogEventHandler OnDialogConfirm;
        public event DialogFeature1EventHandler OnDialogFeature1;
        public event DialogFeature2EventHandler OnDialogFeature2;
        public CommonDialogFrame(int id)
            : base(id) {
            Instance = this;
            isModal = true;
            needBlurScene = false;
            needResBarType = ENeedResBarType.eIgnore;
        }
     
        internal override void RegisterHandlers(GUIMsgMgr mgr) {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CommonDialogSure"), HandleCommonDialogSure);
            mgr.RegisterHandler(SysUtil.StringToHash("CommonDialogCancel"), HandleCommonDialogCancel);
            mgr.RegisterHandler(SysUtil.StringToHash("CommonDialogFeature1"), HandleCommonDialogFeature1);
            mgr.RegisterHandler(SysUtil.StringToHash("CommonDialogFeature2"), HandleCommonDialogFeature2);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr) {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CommonDialogSure"), HandleCommonDialogSure);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CommonDialogCancel"), HandleCommonDialogCancel);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CommonDialogFeature1"), HandleCommonDialogFeature1);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CommonDialogFeature2"), HandleCommonDialogFeature2);
        }

        /// <summary>
        /// The confirm handler runs before the frame closes; it receives true here and false from
        /// the cancel path.
        /// </summary>
        void HandleCommonDialogSure(GUIMsg msg) {
            if (OnDialogConfirm != null) {
                OnDialogConfirm(true);
            }
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
        }

        void HandleCommonDialogCancel(GUIMsg msg) {
            if (OnDialogConfirm != null) {
                OnDialogConfirm(false);
            }
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
        }

        /// <summary>
        /// The Android back key behaves as Cancel: the confirm handler gets false and the frame
        /// closes before the base result is returned.
        /// </summary>
        public override bool OnAndroidBackButton() {
            this.HandleCommonDialogCancel(null);
            return base.OnAndroidBackButton();
        }

        void HandleCommonDialogFeature1(GUIMsg msg) {
            if (OnDialogFeature1 != null) {
                OnDialogFeature1();
            }
        }

        void HandleCommonDialogFeature2(GUIMsg msg) {
            if (OnDialogFeature2 != null) {
                OnDialogFeature2();
            }
        }

        /// <summary>
        /// An empty or null middle label falls back to the localized text_13 string.
        /// </summary>
        public override void Active() {
            base.Active();
            CallWapperFunction("FillContent", ShowText);
            CallWapperFunction("ShowType", NormalShow);

            CallWapperFunction("SetLabel3", string.IsNullOrEmpty(BtnLabel3) ? MultilanguageMgr.GetMutiText("text_13") : BtnLabel3);
            if (!NormalShow) {
                CallWapperFunction("SetIcon1", Icon1);
                CallWapperFunction("SetIcon2", Icon2);
                CallWapperFunction("SetValue1", Value1);
                CallWapperFunction("SetValue2", Value2);
                CallWapperFunction("SetLabel1", BtnLabel1);
                CallWapperFunction("SetLabel2", BtnLabel2);
            }
        }
        /// <summary>
        /// Only the three labels and the handlers are reset; the text, icons, values and NormalShow
        /// keep their last values until SetCommonDialogInfo overwrites them.
        /// </summary>
        public override void DeActive() {
            base.DeActive();
            BtnLabel1 = BtnLabel2 = BtnLabel3 = string.Empty;
            OnDialogConfirm = null;
            OnDialogFeature1 = null;
            OnDialogFeature2 = null;
        }

        /// <summary>
        /// Overwrites every display field and adds the three handlers; call it before activation,
        /// because Active reads these fields.
        /// </summary>
        public void SetCommonDialogInfo(string text,bool normalType,
            string iconLeft,string iconRight,
            string valueLeft, string valueRight,
            string btnLeftText,string btnRightText,string btnMidText,
            DialogEventHandler OnConfirm,
            DialogFeature1EventHandler OnDialogF1,
            DialogFeature2EventHandler OnDialogF2) {
            ShowText = text;
            NormalShow = normalType;
            Icon1 = iconLeft;
            Icon2 = iconRight;
            Value1 = valueLeft;
            Value2 = valueRight;
            BtnLabel1 = btnLeftText;
            BtnLabel2 = btnRightText;
            BtnLabel3 = btnMidText;
            OnDialogConfirm += OnConfirm;
            OnDialogFeature1 += OnDialogF1;
            OnDialogFeature2 += OnDialogF2;
        }
    }

}
