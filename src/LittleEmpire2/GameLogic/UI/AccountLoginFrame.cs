/*
 * Account login window that maps six view messages to login and navigation steps. A login caches
 * the entered account and password on the local account data system, then requests the server list
 * with them. Closing restores the last-login server as the selection and returns to quick login.
 * The other messages switch to the change-password, logged-in account list, registration or
 * find-user frames. Handlers are registered and unregistered under the same hashed names, so any
 * new message must be added to both lists.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// GUI 帐户登录窗口
    /// </summary>
    class AccountLoginFrame : GUIFrame
    {
        public AccountLoginFrame(int id)
            : base(id)
        {
            Instance = this;
            haveShowAnimation = false;
            isModal = false;
        }

        public static AccountLoginFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("AccountLogin"), HandleAccountLogin);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseAccountLogin"), HandleCloseAccountLogin);
            msgMgr.RegisterHandler(SysUtil.StringToHash("OpenChangePassword"), HandleOpenChangePassword);
            msgMgr.RegisterHandler(SysUtil.StringToHash("MoreAccounts"), HandleMoreAccounts);
            msgMgr.RegisterHandler(SysUtil.StringToHash("UserRegMsg"), HandleUserRegMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("FindAccountMsg"), HandleFindAccountMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("AccountLogin"), HandleAccountLogin);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseAccountLogin"), HandleCloseAccountLogin);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("OpenChangePassword"), HandleOpenChangePassword);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("MoreAccounts"), HandleMoreAccounts);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("UserRegMsg"), HandleUserRegMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("FindAccountMsg"), HandleFindAccountMsg);
        }

        private void HandleFindAccountMsg(GUIMsg msg)
        {
            // Find-user opens without this window being deactivated.
            App.Game.GUIFrameMgr.Active((int)GameFrameID.FindUserFrame);
        }

        private void HandleAccountLogin(GUIMsg guiMsg)
        {
            AccountLoginMsg msg = guiMsg as AccountLoginMsg;
            // A message of any other type is ignored silently, and nothing is cached or sent.
            if (msg == null)
            {
                return;
            }

            // The data system result is cast with as and used directly. The credentials are stored
            // on it first, and the same values then go into the server-list request.
            DataSysLocalAccount account = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            account.LoginCachedEmail = msg.account;
            account.LoginCachedPassword = msg.password;

            LittleEmpire2.GameLogic.HttpMsgSender.Http_Login_Sender.SendGetServerListRequest(msg.account, msg.password);
        }

        private void HandleCloseAccountLogin(GUIMsg msg)
        {
            DataSysLocalAccount account = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            // Overwrites the current server selection with the last server logged in to, before
            // leaving for quick login.
            account.CurrentSelectServerID = account.GetLastLoginServerID();

            // Quick login is activated before this frame is hidden, and change-password uses the
            // same order. More-accounts does the reverse: it hides this frame first, then opens
            // the list.
            App.Game.GUIFrameMgr.Active((int)GameFrameID.QuickLoginFrame);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AccountLoginFrame, false);
        }

        private void HandleOpenChangePassword(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AccountChangePasswordFrame);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AccountLoginFrame, false);
        }

        private void HandleMoreAccounts(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AccountLoginFrame, false);
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AccountLoginedListFrame);
        }

        private void HandleUserRegMsg(GUIMsg msg)
        {
            // Registration opens over this window, which stays active.
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AccountRegisterFrame);
        }
    }
}
