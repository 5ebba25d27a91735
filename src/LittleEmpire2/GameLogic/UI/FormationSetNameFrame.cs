/*
 * A modal naming popup for a formation slot. Callers set the static Index, and can set
 * CurrentFormationName, before opening. FormationSetName then saves the formation at Index under
 * the given name and closes both this frame and the formation frame.
 */
using System;
using UnityEngine;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    class FormationSetNameFrame : GUIFrame
    {
        public FormationSetNameFrame(int id)
            : base(id)
        {
            FormationSetNameFrame.Instance = this;
            isModal = true;
            needBlurScene = false;
        }

        public static FormationSetNameFrame Instance = null;
        public static string CurrentFormationName = string.Empty;
        /// <summary>
        /// Static, so it keeps the last slot between openings; it must be set before each
        /// FormationSetName call.
        /// </summary>
        public static int Index = 0;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseSetFormationNameUI"), HandleCloseMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseSetFormationNameUI"), HandleCloseMessage);
        }

        void HandleCloseMessage(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FormationSetNameFrame, false);
        }
        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI", null);
        }

        /// <summary>
        /// Saves before closing anything. The formation frame closes first and this frame second,
        /// so neither stays open.
        /// </summary>
        public void FormationSetName(string name)
        {
            DataSysFormantion mDataSysFormantion = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FORMATION) as DataSysFormantion;
            mDataSysFormantion.SaveFormationToDisk(Index, false, null, name);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FormationFrame, false);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FormationSetNameFrame, false);
        }
    }
}
