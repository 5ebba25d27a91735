/*
 * Shows a modal list of buttons that callers build. Callers queue title and callback pairs with
 * AddButton before activation; Active passes the queued list to the wrapper's InitButtons, and
 * DeActive empties it so the next opening starts fresh.
 */
using UnityEngine;

using LittleEmpire2.Base.Util;
using System.Collections;

namespace LittleEmpire2.GameLogic.UI{
    class CommonBtnListFrame : GUIFrame {
        public static CommonBtnListFrame Instance = null;

        /// <summary>
        /// Each entry is itself a two-element ArrayList: the title at index 0 and the callback at
        /// index 1.
        /// </summary>
        ArrayList buttons = new ArrayList();

        public CommonBtnListFrame(int id)
            : base(id) {
            Instance = this;
            isModal = true;
            needBlurScene = false;
            needResBarType = ENeedResBarType.eIgnore;
        }

        public override void Active() {
            base.Active();
            CallWapperFunction("InitButtons", buttons);
        }
        public override void DeActive() {
            base.DeActive();
            buttons.Clear();
        }

        public void AddButton(string  title ,EventDelegate.Callback callback) {
            ArrayList item = new ArrayList();
            item.Add(title);
            item.Add(callback);
            buttons.Add(item);
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr) {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseBtnList"), HandleCloseMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr) {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseBtnList"), HandleCloseMsg);
        }

        void HandleCloseMsg(GUIMsg msg) {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonBtnListFrame, false);
        }



    }

}
