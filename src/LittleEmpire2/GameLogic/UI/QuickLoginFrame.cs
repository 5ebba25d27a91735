/*
 * Runs the quick-login screen from locally stored account data. State is shared through the static
 * DataSysLocalAccount.eLoginState and the local account data system. RefreshQuickLoginUI runs on
 * each Active, or directly when the frame is already open, and fills the wrapper's account, user
 * name and server name fields. It also moves eHaveToSetNewAccountServerList to
 * eLoginWithCatchedData and eLocalAccountSwitchServer to eLoginOldAccountWithSwitchedServer.
 * HandleQuickLogin later reads that state to choose which login request to send. The other buttons
 * open the account login view, the server list or the new-user server request and close this
 * frame; the Android back button asks before quitting.
 */
namespace LittleEmpire2.GameLogic.UI
{
    using LittleEmpire2.Base.Util;
    using LittleEmpire2.GameLogic.DataSystem;
    using LittleEmpire2.GameLogic.HttpMsgSender;
    using UnityEngine;
    using LittleEmpire2.GameLogic.GameState;
    using LoginState = LittleEmpire2.GameLogic.GameState.LoginState;

    internal class QuickLoginFrame : GUIFrame
    {
        /// <summary>
        /// Assigned by the constructor.
        /// </summary>
        public static QuickLoginFrame Instance;
        /// <summary>
        /// When true, the next RefreshQuickLoginUI leaves the fields and the login state untouched;
        /// the refresh then clears the flag.
        /// </summary>
        public static bool LoginOutShow;

        public int SelectServerID;
        

        public static string EditionOfficeNotice = string.Empty;
        public static string CopyrightNotice = string.Empty;

        public QuickLoginFrame(int id)
            : base(id)
        {
            Instance = this;
            this.haveShowAnimation = false;
            this.isModal = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("QuickLogin"), HandleQuickLogin);
            mgr.RegisterHandler(SysUtil.StringToHash("OpenAccountLogin"), HandleOpenAccountLogin);
            mgr.RegisterHandler(SysUtil.StringToHash("OpenServerList"), HandleOpenServerList);
            mgr.RegisterHandler(SysUtil.StringToHash("DeleteLocalAccount"), HandleDeleteLocalAccount);

            mgr.RegisterHandler(SysUtil.StringToHash("GoToForum"), this.HandleGoToForum);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("QuickLogin"), HandleQuickLogin);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OpenAccountLogin"), HandleOpenAccountLogin);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OpenServerList"), HandleOpenServerList);
             mgr.UnRegisterHandler(SysUtil.StringToHash("DeleteLocalAccount"), HandleDeleteLocalAccount);
            mgr.UnRegisterHandler(SysUtil.StringToHash("GoToForum"), this.HandleGoToForum);
        }
        /// <summary>
        /// The request sent depends on the state left by RefreshQuickLoginUI, so the UI must have
        /// been refreshed first.
        /// </summary>
        private void HandleQuickLogin(GUIMsg msg)
        {
            var sysAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            

            if (DataSysLocalAccount.eLoginState == UserLoginState.eLoginWithCatchedData)
            {
                // The cached email and password are the ones copied in when a found local account
                // was loaded.
                Http_Login_Sender.SendLoginRequest(sysAccount.LoginCachedEmail, sysAccount.LoginCachedPassword,sysAccount.CurrentSelectServerID);
            }
            else if (DataSysLocalAccount.eLoginState == UserLoginState.eLoginOldAccountWithSwitchedServer)
            {
                // Only the newly selected server ID is passed; the rest comes from local data.
                Http_Login_Sender.SendLoginRequestByLocalData_ServerIDSwitched(sysAccount.CurrentSelectServerID);
            }
            else
            {
                // Every other state logs in from the local record as it stands.
                Http_Login_Sender.SendLoginRequestByLocalData();
            }
        }

        /// <summary>
        /// Shows the account login view, then closes this frame.
        /// </summary>
        private void HandleOpenAccountLogin(GUIMsg msg)
        {
            LoginState.ShowAccountLoginView();
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.QuickLoginFrame, false);
        }

        private void HandleOpenServerList(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ServerSelectFrame);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.QuickLoginFrame, false);
        }

        private void HandleDeleteLocalAccount(GUIMsg msg)
        {
            // Requests the server list as a new user, then closes this frame.
            Http_Login_Sender.SendNewUserGetServerListRequest();
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.QuickLoginFrame, false);
        }

        private void HandleGoToForum(GUIMsg msg)
        {
           
        }

        /// <summary>
        /// An already open frame is refreshed in place. Otherwise activation runs Active, which
        /// refreshes as well.
        /// </summary>
        public void OpenQuickLogin()
        {
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.QuickLoginFrame))
            {
                RefreshQuickLoginUI();
            }
            else
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.QuickLoginFrame);
            }
        }

        public override void Active()
        {
            base.Active();
            RefreshQuickLoginUI();
        }

        /// <summary>
        /// The branch taken depends on eLoginState. For example, with eLocalAccountSwitchServer the
        /// fields are filled for the new server, and the state becomes
        /// eLoginOldAccountWithSwitchedServer so the next quick login sends the switched-server
        /// request.
        /// </summary>
        public void RefreshQuickLoginUI()
        {
            if (!LoginOutShow)
            {
                var sysAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;

                //-----------present user uninitialize ------------------
                if (DataSysLocalAccount.eLoginState == UserLoginState.eHaveToSetNewAccountServerList)
                {
                    // Without a found local account, only an error is logged; the state stays
                    // eHaveToSetNewAccountServerList and the fields are not filled.
                    if (null != sysAccount.FoundLocalAccount)
                    {
                        InitUIWithCatchedAccountData();
                        // The email and last server are copied into the login fields so that
                        // HandleQuickLogin's cached-data branch has them. The UI call above reads
                        // FoundLocalAccount directly, so it does not depend on this copy.
                        DataSysLocalAccount.eLoginState = UserLoginState.eLoginWithCatchedData;

                        //-----swicth to logindata
                        sysAccount.LoginCachedEmail = sysAccount.FoundLocalAccount.email;
                        sysAccount.CurrentSelectServerID = sysAccount.FoundLocalAccount.lastServerId;
                    }
                    else
                    {
                        Logger.LogError("DataSysLocalAccount.catchedAccountInfo is null!!!");
                    }
                    
                }
                else if (DataSysLocalAccount.eLoginState == UserLoginState.eLocalAccountSwitchServer)
                {
                    InitUIWithNewServerID();
                    DataSysLocalAccount.eLoginState = UserLoginState.eLoginOldAccountWithSwitchedServer;
                }
                else
                {
                    //-------init ui with local record-----------
                    InitUIWithLocalRecordData();
                }
            }
            // Cleared whichever branch ran, so a skipped refresh applies to one call only.
            LoginOutShow = false;
        }

        public void InitUIforNewUser()
        {
            
        }

        /// <summary>
        /// The account field is always emptied. The user name is the one recorded for the selected
        /// server, or empty if there is none.
        /// </summary>
        private void InitUIWithNewServerID()
        {
            var sysAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            
            var szhTemp = sysAccount.GetServerUserInfoByServerID(sysAccount.CurrentSelectServerID);
            if (null != szhTemp)
            {
                CallWapperFunction("SetUserAccount", string.Empty);
                CallWapperFunction("SetUserName", szhTemp.userName);
                CallWapperFunction("SetServerName", GetServerNameByID(sysAccount.CurrentSelectServerID));
            }
            else
            {
                CallWapperFunction("SetUserAccount", string.Empty);
                CallWapperFunction("SetUserName", string.Empty);
                CallWapperFunction("SetServerName", GetServerNameByID(sysAccount.CurrentSelectServerID));
            }
        }

        /// <summary>
        /// The email is shown only when registration finished. The user name prefers the record for
        /// the selected server and otherwise uses acc.lastUserName. With no last-login account,
        /// only an error is logged.
        /// </summary>
        private void InitUIWithLocalRecordData()
        {
            var sysAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            var acc = sysAccount.GetLastLoginUserAccount();
			var serveUser = sysAccount.GetServerUserInfoByServerID(sysAccount.CurrentSelectServerID);
            if (null != acc)
            {
                if (acc.reg_finished)
                    CallWapperFunction("SetUserAccount", acc.email);
                else
                    CallWapperFunction("SetUserAccount", string.Empty);

                if (null == serveUser)
                    CallWapperFunction("SetUserName", acc.lastUserName);
                else
                    CallWapperFunction("SetUserName", serveUser.userName);

                CallWapperFunction("SetServerName", GetServerNameByID(sysAccount.CurrentSelectServerID));
            }
            else
            {
                Logger.LogError("no GetLastLoginUserAccount in local record!");
            }     
        }

        /// <summary>
        /// Reads the name from the QuickLoginFrameWapper component on Root, or returns an empty
        /// string when Root is null.
        /// </summary>
        public string GetLoginedUserName()
        {
            if (null != Root)
            {
                return Root.GetComponent<QuickLoginFrameWapper>().GetUserName();
            }
            else
            
                return string.Empty;
        }

         /// <summary>
         /// Callers must make sure FoundLocalAccount is non-null. The user name prefers the record
         /// for its lastServerId and otherwise uses its lastUserName.
         /// </summary>
         private void InitUIWithCatchedAccountData()
        {
            var sysAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            
            CallWapperFunction("SetUserAccount", sysAccount.FoundLocalAccount.email);
            CallWapperFunction("SetServerName", GetServerNameByID(sysAccount.FoundLocalAccount.lastServerId));

            var serveUser = sysAccount.GetServerUserInfoByServerID(sysAccount.FoundLocalAccount.lastServerId);
            if (null != serveUser)
            {
                CallWapperFunction("SetUserName", serveUser.userName);
            }
            else
            {
                CallWapperFunction("SetUserName", sysAccount.FoundLocalAccount.lastUserName);
            }
        }

        /// <summary>
        /// Looks the name up through the local account data system.
        /// </summary>
        private string GetServerNameByID(int id)
        {
            var sysAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            return sysAccount.GetServerNameByID(id);
        }

        /// <summary>
        /// Shows a confirm dialog and quits only if the player confirms. The method returns true
        /// whatever the answer, since the answer arrives later through the callback.
        /// </summary>
        public override bool OnAndroidBackButton()
        {
            UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_1996"), (confirm) =>
            {
                if (confirm)
                {
                    UnityEngine.Application.Quit();
                }
            }, true);

            return true;
        }
    }
}
