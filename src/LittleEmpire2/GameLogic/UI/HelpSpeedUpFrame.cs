/*
 * Sends a help-speed-up request for the scene object held in SelectObj, which a caller must set
 * before HelpSpeedUpMsg arrives. With SelectObj null the message does nothing.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class HelpSpeedUpFrame : GUIFrame
    {
        /// <summary>
        /// It is not cleared after a request, so a repeated message acts on the same object again.
        /// </summary>
        public LogicObj SelectObj;

        public HelpSpeedUpFrame(int id)
            : base(id)
        {
            Instance = this;
        }

        public static HelpSpeedUpFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("HelpSpeedUpMsg"), HandleHelpSpeedUpMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HelpSpeedUpMsg"), HandleHelpSpeedUpMsg);
        }

        private void HandleHelpSpeedUpMsg(GUIMsg msg)
        {
            Logger.Log("HandleHelpSpeedUpMsgHandleHelpSpeedUpMsg");
            if (SelectObj != null)
            {
                // The object is moved to the building-countdown state locally first. The request
                // then carries the current user's id and the object's ServerId.
                SelectObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_BUILDING_COUNTDOWN);
                DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

                long serverId = SelectObj.ServerId;
                HttpSocialSender.SendHelpSpeedUpRequset(dataSys.ViewUser.userInfo.id, serverId);
            }
        }
    }

}
