/*
 * Runs the modal name-creation dialog: it offers names from RandomNames in turn, forwards
 * confirmation to the UI wrapper, and reacts to the result with an error toast or by closing. Each
 * random pick and each confirm is reported to GameTracker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.Log;

namespace LittleEmpire2.GameLogic.UI{
    class CreateNameFrame : GUIFrame {
        public static CreateNameFrame Instance = null;

        public bool UserMojo = false;
        public int randomCount = 0;
        public int Index = 0;

        public List<string> RandomNames = new List<string>();

        public CreateNameFrame( int id) : base(id) {
            needBlurScene = false;
            Instance = this;
            isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr) {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("RandomNameMsg"), HandleRandomName);
            mgr.RegisterHandler(SysUtil.StringToHash("ConfirmCreateMsg"), HandleConfirmCreateName);
            
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr) {
            base.UnRegisterHandlers(mgr);          
            mgr.UnRegisterHandler(SysUtil.StringToHash("RandomNameMsg"), HandleRandomName);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ConfirmCreateMsg"), HandleConfirmCreateName);
           
        }

        /// <summary>
        /// Index cycles through RandomNames: with three names and Index 3, it wraps to 0, shows
        /// name 0 and leaves Index at 1. An empty list shows an empty name and hides the random
        /// button.
        /// </summary>
        void HandleRandomName(GUIMsg msg) {
            if (Index >= RandomNames.Count)
            {
                Index = 0;
            }
           
            if (RandomNames.Count > 0)
            {
                string name = RandomNames[Index];
                CallWapperFunction("RandomNewName", name);
                Index++;
                GameTracker.Instance.Track("RandomName", name);
            }
            else
            {
                CallWapperFunction("RandomNewName", string.Empty);
                CallWapperFunction("HideRandom", null);
            }
        }

        void HandleConfirmCreateName(GUIMsg msg) {
            CallWapperFunction("OnConfirmCreate", null);
            GameTracker.Instance.Track("ConfirmName", string.Empty);
        }

        /// <summary>
        /// Each opening resets randomCount and shows a name at once, continuing from the current
        /// Index.
        /// </summary>
        public override void Active() {
            base.Active();
            randomCount = 0;
            HandleRandomName(null);
        }

        /// <summary>
        /// Returns true without calling the base handler or closing the frame.
        /// </summary>
        public override bool OnAndroidBackButton() {
            return true;
        }

       /// <summary>
       /// The error code picks a localized string key, so an errorCode of 7 gives error_7; a
       /// non-empty suggestName is then passed to the wrapper's SetSuggestName.
       /// </summary>
       public void HandleCreateNameFailed(int errorCode, string suggestName)
        {
            string msg = MultilanguageMgr.GetMutiText("error_" + errorCode.ToString());
            UICommon.ShowToast(msg, 0f);

            if (!string.IsNullOrEmpty(suggestName))
            {
                CallWapperFunction("SetSuggestName", suggestName);
            }
        }
       public void HandleCreateNameSuccess()
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CreateNameFrame, false);    
            this.UserMojo = false;
        }

    }

}
