/*
 * A modal sign-reward frame that keeps the last constructed instance in a static field and answers
 * three hashed GUI messages. Opening the frame and the plain show message both ask the wrapper to
 * run InitSignRewardItems. The VIP show message asks for InitVipSignRewardItems instead, and the
 * close message deactivates the frame through the frame manager. Handlers are keyed by the hash of
 * each message name, so registration and unregistration must pass the same names and delegates.
 */
#region

using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using UnityEngine;

#endregion

namespace LittleEmpire2.GameLogic.UI
{
    internal class SignRewardFrame : GUIFrame
    {
        public static SignRewardFrame Instance = null;

        #region Construction and Destruction

        public SignRewardFrame(int id) : base(id)
        {
            SignRewardFrame.Instance = this;
            isModal = true;
        }
        #endregion


        #region Override

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            // Each name is hashed with SysUtil.StringToHash, so a sender must hash the identical
            // string for its message to reach these handlers.
            mgr.RegisterHandler(SysUtil.StringToHash("CloseSignRewardFrmMsg"), HandleCloseSignRewardFrmMsg); 
            mgr.RegisterHandler(SysUtil.StringToHash("ShowSignRewardMsg"), HandleShowSignRewardMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ShowVipSignRewardMsg"), HandleShowVipSignRewardMsg);
            
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseSignRewardFrmMsg"), HandleCloseSignRewardFrmMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ShowSignRewardMsg"), HandleShowSignRewardMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ShowVipSignRewardMsg"), HandleShowVipSignRewardMsg);
     
        }

        void HandleShowSignRewardMsg(GUIMsg msg)
        {
            CallWapperFunction("InitSignRewardItems", null);
        }
        void HandleShowVipSignRewardMsg(GUIMsg msg)
        {
            CallWapperFunction("InitVipSignRewardItems", null);
        }
        void HandleCloseSignRewardFrmMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SignRewardFrame, false);
        }

        //初始化SignRewardFrame
        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitSignRewardItems", null);
        }


        #endregion
    }
}
