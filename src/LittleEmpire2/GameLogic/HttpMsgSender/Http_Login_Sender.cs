/*
 * Builds and sends the account-side HTTP messages of the login flow: server-list lookup with
 * account creation, login, registration completion, password and name changes, config download,
 * version check, account recovery and small tracking messages. Most senders read the
 * DataSysLocalAccount data system and fill a request body plus a PBCommonRequest, often through
 * FillLoginCommonRequest. They wrap it in a PBBaseMessage whose action tag matches the filled
 * field and pass it to App.HttpManager.SendMessage with success and failure lambdas. A few instead
 * queue an HttpMsg on HttpMgr.Instance with no callback given here. Success replies go to
 * Http_Login_Handle, and failures show a toast or an error code. Login paths record the chosen
 * account and server and load that pair's stored mail and alliance report data before sending, and
 * server-list paths switch the HTTP manager to the SSO URL first.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.Storage;
using System;
using rpc;
using System.Collections.Generic;
using LittleEmpire2.Base.Network.Http;
using LittleEmpire2.Base.NetWork;
using System.Linq;
using LittleEmpire2.GameLogic;
using UnityEngine;
using LittleEmpire2.Log;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    /// <summary>
    /// All senders are static and keep no per-instance state. The shared state they touch lives in
    /// DataSysLocalAccount, Http_Login_Handle, NetWaitUIFrame and the HTTP managers.
    /// </summary>
    class Http_Login_Sender
    {
        // Simple encrypt stuff.
        // To make our script file unreadable.
        private const string UnreadableFlag = "[unreadable]";
        /// <summary>
        /// The two tables pair by index: the character at position i of LetterSrc corresponds to
        /// the character at position i of LetterDst. Both hold 62 characters, so an index found in
        /// one is always valid in the other.
        /// </summary>
        private const string LetterSrc = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        private const string LetterDst = "or5IBSawb7mXtxWjiDVd2evU3q81gGAcf9QlKYukzJFyOZRnNTh0EsMLp6H4PC";

        #region Callbacks
        /// <summary>
        /// These delegate slots have the same shape as the callbacks the senders pass to
        /// SendMessage, with the request message first and the response message second.
        /// </summary>
        private static Action<PBBaseMessage, PBBaseMessage> _HandleLoginSuccess;
        private static Action<PBBaseMessage, PBBaseMessage> _HandleLoginFail;

        private static Func<int, string> _reg_GetText;

        private static Action<PBBaseMessage, PBBaseMessage> _HandleCompleteRegisterSuccess;
        private static Action<PBBaseMessage, PBBaseMessage> _HandleCompleteRegisterFail;

        private static Action<PBBaseMessage, PBBaseMessage> _HandleGetServerListSuccess;
        private static Action<PBBaseMessage, PBBaseMessage> _HandleGetServerListFail;

        private static Action<PBBaseMessage, PBBaseMessage> _Handle_ChangePassword_Success;
        private static Action<PBBaseMessage, PBBaseMessage> _Handle_ChangePassword_Fail;

        private static Action<PBBaseMessage, PBBaseMessage> _Handle_SetName_Success;
        private static Action<PBBaseMessage, PBBaseMessage> _Handle_SetName_Fail;

        private static Action<PBBaseMessage, PBBaseMessage> _Handle_SetNameUseMojo_Success;
        private static Action<PBBaseMessage, PBBaseMessage> _Handle_SetNameUseMojo_Fail;

        private static Action<PBBaseMessage, PBBaseMessage> _choose_Success;
        private static Action<PBBaseMessage, PBBaseMessage> _choose_Fail;

        private static Action<PBBaseMessage, PBBaseMessage> _handle_PlayAdsResponse_Success;
        private static Action<PBBaseMessage, PBBaseMessage> _handle_PlayAdsResponse_Fail;

        private static Action<PBBaseMessage, PBBaseMessage> _handle_RecoverAccountResponse_Success;
        private static Action<PBBaseMessage, PBBaseMessage> _handle_RecoverAccountResponse_Fail;

        private static Action<PBBaseMessage, PBBaseMessage> _handle_CheckVersion_Success;
        #endregion

        public Http_Login_Sender() { }


        // Global Include List
        public static void FillLoginCommonRequest(PBCommonRequest commonRequest)
        {
            // The as-cast yields null if the data system is missing or has another type. In that
            // case the guarded block below leaves confVersion and strExtraVersion as the request
            // already holds them, while version, platform, channel and language are still filled.
            DataSysLocalAccount localAccountManager = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            commonRequest.includeConf = DataSysLocalAccount.IncludeConfSwitch;
            commonRequest.version = LittleEmpire2.Deployment.DeployManager.Client.Version.Dev;
            commonRequest.clientType = SystemInfo.operatingSystem;
            commonRequest.channel = LittleEmpire2.GameLogic.GameState.LoginState.GetCurrentChannel();
            // AddRange appends to any keys the list already holds; it does not replace them.
            commonRequest.l10Keys.AddRange(MultilanguageMgr.GetLocallyExistedLanguageSet());
            if (localAccountManager != null)
            {
                commonRequest.confVersion = localAccountManager.GetConfVersionID();
                commonRequest.strExtraVersion = localAccountManager.GetStringExtraConfVersion();
                // A zero conf version together with no saved account on the device flags the
                // waiting UI as a first login. For example, confVersion 0 with no account sets the
                // flag, while confVersion 0 with a saved account leaves it as it was. This code
                // only ever sets the flag and never resets it.
                if (commonRequest.confVersion == 0 && !localAccountManager.HaveAccountInfoOnThisDevice())
                {
                    NetWaitUIFrame.Instance.isFirstLogin = true;
                }
            }
        }

        /// <summary>
        /// Fills the device model, device id and language code shared by login requests. The
        /// language setting enum is sent as its numeric value in text, so an enum value of 3
        /// becomes "3".
        /// </summary>
        public static void FillLoginRequestBaseMessages(PBLoginMessage.PBRequest request)
        {
            request.deviceModel = SystemInfo.deviceModel;
            request.deviceId = SystemInfo.deviceUniqueIdentifier;
            request.languageCode = ((int)(MultilanguageMgr.GetLanguageSettingType())).ToString();
        }

        /// <summary>
        /// Logs in with an explicitly chosen local account and server. Two guards run first and
        /// return without sending anything: a server under maintenance shows toast text_313, and an
        /// email with no saved local account shows no_local_account_error. Otherwise the account
        /// and server are recorded, the request is filled, and the reply goes to
        /// HandleLoginResponse or, on failure, to the net error display.
        /// </summary>
        public static void SendLoginRequest(string email, string password,int serverid)
        {
            DataSysLocalAccount localAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            if (localAccount.IsServerMaintain(serverid))
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_313"), 0);
                return;
            }
            // The account id comes from local storage, not from the caller, so only emails already
            // saved on this device can log in through this path.
            view.PBViewUserAccount useraccount = localAccount.GetLocalAccountByEmail(email);
            if (useraccount == null)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("no_local_account_error"), 0);
                return;
            }

            var req = HttpMessageBuilder.Instance.BuildLoginMessage<PBLoginMessage>();
            PBCommonRequest commonRequest = req.commonRequest;
            Http_Login_Sender.FillLoginCommonRequest(commonRequest);
            // These three calls run before SendMessage, so the last-login records and the server
            // URL already reflect serverid when the request goes out.
            localAccount.SetLastLoginedAccountID(useraccount.id);
            localAccount.SetLastLoginServerID(serverid);
            localAccount.ChangeURLbyServerID(serverid);

            req.request.email = email;
            req.request.password = password;
            req.request.id = useraccount.id;
            req.request.serverId = serverid;
            req.request.deviceModel = SystemInfo.deviceModel;
            req.request.deviceId = SystemInfo.deviceUniqueIdentifier;
            req.request.languageCode = ((int)(MultilanguageMgr.GetLanguageSettingType())).ToString();

            SetiOSDeviceTokenIfNeeded(req.request);
            SetSsoToken(req.request);

            // 加载该ID下的Mail数据。
            MailController.Instance.LoadDataFromStorage(StorageConfig.Instance.GetUserMailFilePath(useraccount.id, serverid));
            // Alliance reports load from the file for the same account id and server id pair as
            // the mail data, before the login reply arrives.
            AllianceReportController.Instance.LoadData(StorageConfig.Instance.GetUserAllianceReportFilePath(useraccount.id, serverid));

            req.commonRequest.version = LittleEmpire2.Deployment.DeployManager.Client.Version.Dev;
            req.commonRequest.clientType = SystemInfo.operatingSystem;
            req.commonRequest.channel = LittleEmpire2.GameLogic.GameState.LoginState.GetCurrentChannel();
            req.commonRequest.confVersion = localAccount.GetConfVersionID();
            req.commonRequest.strExtraVersion = localAccount.GetStringExtraConfVersion();
            if (req.commonRequest.confVersion == 0 && !localAccount.HaveAccountInfoOnThisDevice())
            {
                NetWaitUIFrame.Instance.isFirstLogin = true;
            }

            PBBaseMessage baseMessage = new PBBaseMessage();

            baseMessage.action = PBBaseMessage.Action.Login;
            baseMessage.login = req;
            // The login start is tracked only once both guards above have passed, immediately
            // before sending.
            GameTracker.Instance.Track("login", "begin");

            // The first lambda runs on success and the second on failure; both receive the request
            // and response messages. On failure, the common response matching the response's own
            // action carries the error code that is shown to the player.
            App.HttpManager.SendMessage(baseMessage, new HttpCallbackBase(
            (req1, resp) =>
            {
                Http_Login_Handle.HandleLoginResponse(resp);
            },
            (req1, resp) =>
            {
                var com = resp.GetCommonResponseOfAction(resp.action);
                UICommon.ShowNetErrorCode(com);
            }
            ));

            Logger.Log("SendLoginRequest - account:" + email + "   serverid:" + serverid);
        }

        private static void SetiOSDeviceTokenIfNeeded(PBLoginMessage.PBRequest request)
        {
        }

        private static void SetSsoToken(PBLoginMessage.PBRequest request)
        {
        }

        /// <summary>
        /// Requests the game configuration, reporting the caller's confVersion and strExtraVersion
        /// along with the languages that exist locally. successCallback is the only handler, and no
        /// failure lambda is attached. The keys put into the request come from the local language
        /// set; the l10keys argument only feeds the log line at the end.
        /// </summary>
        public static void SendGetConfMessage(int confVersion, int strExtraVersion, List<int> l10keys, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            var req = HttpMessageBuilder.Instance.BuildCommonMessage<PBGetConfMessage>();

            // Logs each local language key by its LanguageID enum name. A key with no matching
            // name makes Enum.GetName return null, which string.Join writes as an empty entry.
            Logger.LogMagenta("Local language set: " + string.Join(", ", MultilanguageMgr.GetLocallyExistedLanguageSet().Select(e => System.Enum.GetName(typeof(MultilanguageMgr.LanguageID), (MultilanguageMgr.LanguageID)e)).ToArray()));
            req.commonRequest.l10Keys.AddRange(MultilanguageMgr.GetLocallyExistedLanguageSet());
            req.commonRequest.confVersion = confVersion;
            req.commonRequest.strExtraVersion = strExtraVersion;

            PBBaseMessage commonRequest = new PBBaseMessage();
            commonRequest.action = PBBaseMessage.Action.GetConf;
            commonRequest.getConf = req;
            App.HttpManager.SendMessage(commonRequest, successCallback, false);
            string langeKeys = string.Empty;
            // Builds the comma list for the log with a trailing comma: keys 1 and 2 give "1,2,",
            // and an empty list gives an empty string.
            for (int i = 0; i < l10keys.Count; i++)
            {
                langeKeys = langeKeys + l10keys[i] + ",";
            }
            Logger.LogGreen("SendGetConfMessage,confVersion" + confVersion + "    strExtraVersion:" + strExtraVersion + "  l10keys:" + langeKeys);
        }

        /// <summary>
        /// Logs in again with the last used local account, but on a server picked by the caller.
        /// Unlike SendLoginRequestByLocalData, the request and its common part are built before the
        /// maintenance check. A server under maintenance therefore still returns after that work,
        /// without sending.
        /// </summary>
        public static void SendLoginRequestByLocalData_ServerIDSwitched(int serverID)
        {
            var req = HttpMessageBuilder.Instance.BuildLoginMessage<PBLoginMessage>();
            PBCommonRequest commonRequest = req.commonRequest;
            Http_Login_Sender.FillLoginCommonRequest(commonRequest);

            DataSysLocalAccount localAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            if (localAccount.IsServerMaintain(serverID))
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_313"), 0);
                return;
            }

            // userAccountId stays null when the device holds no account info. That skips the mail
            // and alliance report loading below, and the request is then sent without the id,
            // email or password being set here.
            long? userAccountId = null;
            if (localAccount.HaveAccountInfoOnThisDevice())
            {
                // GetLastLoginUserAccount can return null even when account info exists; that case
                // logs an error and returns without sending.
                view.PBViewUserAccount useraccount = localAccount.GetLastLoginUserAccount();
                if (useraccount == null)
                {
                    Logger.LogError("no valid local user data store in local");
                    return;
                }
                req.request.id = useraccount.id;
                req.request.password = useraccount.password;
                req.request.email = useraccount.email;
                req.request.serverId = serverID;
                req.request.languageCode = ((int)(MultilanguageMgr.GetLanguageSettingType())).ToString();
                SetiOSDeviceTokenIfNeeded(req.request);
                SetSsoToken(req.request);

                // Captured here for the storage loads that run after the request is assembled.
                userAccountId = useraccount.id;
                localAccount.SetLastLoginedAccountID(useraccount.id);
                localAccount.SetLastLoginServerID(serverID);
                localAccount.ChangeURLbyServerID(serverID);
            }
            else
            {
                Logger.LogError("no valid local user data store in local");
            }

            FillLoginRequestBaseMessages(req.request);
            // This is the same first-login rule as in FillLoginCommonRequest. In the else branch
            // above HaveAccountInfoOnThisDevice is false, so a zero confVersion alone sets the
            // flag.
            if (req.commonRequest.confVersion == 0 && !localAccount.HaveAccountInfoOnThisDevice())
            {
                NetWaitUIFrame.Instance.isFirstLogin = true;
            }

            FillLoginRequestBaseMessages(req.request);

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.Login;

            baseMessage.login = req;

            // Mail and alliance reports load only when an account was found, keyed by that account
            // id and the new serverID.
            if (userAccountId != null)
            {
                // Load mail datas.
                MailController.Instance.LoadDataFromStorage(StorageConfig.Instance.GetUserMailFilePath(userAccountId.Value, serverID));
                AllianceReportController.Instance.LoadData(StorageConfig.Instance.GetUserAllianceReportFilePath(userAccountId.Value, serverID));
            }
            GameTracker.Instance.Track("login", "begin");

            App.HttpManager.SendMessage(baseMessage, new HttpCallbackBase(
                (req1, resp) =>
                {
                    Http_Login_Handle.HandleLoginResponse(resp);
                },
                (req1, resp) =>
                {
                    var com = resp.GetCommonResponseOfAction(resp.action);
                    UICommon.ShowNetErrorCode(com);
                }
                ));

            Logger.Log("SendLoginRequestByLocalData -- id:" + req.request.id + "email:" + req.request.email);
        }

        /// <summary>
        /// Logs in automatically with the last logged-in local account on that account's own
        /// lastServerId. A missing account logs an error, and a server under maintenance shows
        /// text_313. Both cases return before anything is recorded or sent.
        /// </summary>
        public static void SendLoginRequestByLocalData()
        {
            var req = HttpMessageBuilder.Instance.BuildLoginMessage<PBLoginMessage>();
            PBCommonRequest commonRequest = req.commonRequest;
            Http_Login_Sender.FillLoginCommonRequest(commonRequest);

            DataSysLocalAccount localAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            view.PBViewUserAccount useraccount = localAccount.GetLastLoginUserAccount();
            if (useraccount == null)
            {
                Logger.LogError("no valid local user data store in local");
                return;
            }
            if (localAccount.IsServerMaintain(useraccount.lastServerId))
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_313"), 0);
                return;
            }
            req.request.id = useraccount.id;
            req.request.password = useraccount.password;
            req.request.email = useraccount.email;
            // The server comes from the stored account rather than an argument, so this path
            // resumes on the server the account last used.
            req.request.serverId = useraccount.lastServerId;
            req.request.deviceModel = SystemInfo.deviceModel;
            req.request.deviceId = SystemInfo.deviceUniqueIdentifier;
            req.request.languageCode = ((int)(MultilanguageMgr.GetLanguageSettingType())).ToString();
            SetiOSDeviceTokenIfNeeded(req.request);
            SetSsoToken(req.request);

            // As in SendLoginRequest, these are recorded before sending, so the URL is already
            // switched for lastServerId when SendMessage runs.
            localAccount.SetLastLoginedAccountID(useraccount.id);
            localAccount.SetLastLoginServerID(useraccount.lastServerId);
            localAccount.ChangeURLbyServerID(useraccount.lastServerId);
            if (req.commonRequest.confVersion == 0 && !localAccount.HaveAccountInfoOnThisDevice())
            {
                NetWaitUIFrame.Instance.isFirstLogin = true;
            }
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.Login;

            baseMessage.login = req;
            // 加载该ID下的Mail数据。
            MailController.Instance.LoadDataFromStorage(StorageConfig.Instance.GetUserMailFilePath(useraccount.id, useraccount.lastServerId));
            // Loads the alliance reports for the same id and lastServerId pair used for the mail
            // data above.
            AllianceReportController.Instance.LoadData(StorageConfig.Instance.GetUserAllianceReportFilePath(useraccount.id, useraccount.lastServerId));

            GameTracker.Instance.Track("login", "begin");

            App.HttpManager.SendMessage(baseMessage, new HttpCallbackBase(
                (req1, resp) =>
                {
                    Http_Login_Handle.HandleLoginResponse(resp);
                },
                (req1, resp) =>
                {
                    var com = resp.GetCommonResponseOfAction(resp.action);
                    UICommon.ShowNetErrorCode(com);
                }
                ));
            Logger.Log("SendLoginRequestByLocalData -- id:" + req.request.id + " email:" + req.request.email + " serverId:" + req.request.serverId);
        }

        /// <summary>
        /// Completes registration of an existing account id by attaching an email and replacing
        /// oldpassword with newpassword. Unlike the login senders, the message and its common
        /// request are built by hand. Only the token from DataSysUser and the channel from
        /// ChannelDockingManager are filled, with no version, platform or language fields.
        /// </summary>
        public static void SendCompleteRegisterRequest(string email, string newpassword, string oldpassword, long id)
        {
            var request = new PBRegisterMessage.PBRequest();
            request.newPassword = newpassword;
            request.oldPassword = oldpassword;
            request.email = email;
            request.accountId = id;

            // The email and new password are stored on Http_Login_Handle before sending, so they
            // are already in place when HandleCompleteRegisterResponse runs.
            Http_Login_Handle.RegEmail = email;
            Http_Login_Handle.RegPass = newpassword;

            PBCommonRequest commonRequest = new PBCommonRequest();
            commonRequest.token = DataSysUser.Token;
            commonRequest.channel = ChannelDockingManager.Instance.GetCurrentChannel();

            var PbRegisterMessage = new PBRegisterMessage();
            PbRegisterMessage.request = request;
            PbRegisterMessage.commonRequest = commonRequest;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.Register;
            baseMessage.register = PbRegisterMessage;
            App.HttpManager.SendMessage(baseMessage, new HttpCallbackBase(
                (req, resp) =>
                {
                    Http_Login_Handle.HandleCompleteRegisterResponse(resp);
                },
                (req, resp) =>
                {
                    var com = resp.GetCommonResponseOfAction(resp.action);
                    // The failure path logs the raw error code before displaying it.
                    Logger.Log("error code:" + com.error);
                    UICommon.ShowNetErrorCode(com);
                }
                ));

            Logger.Log("SendCompleteRegisterRequest:" + email + "   id:" + id);
        }

        public static void SendGetServerListRequest(string email, string pass) // 获取服务器列表之外还用来注册用户
        {
            DataSysLocalAccount localAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            // Clears any password left by SendNewUserGetServerListRequest before this request goes
            // out; the failure lambda clears it again.
            localAccount.AutoGenerateAccountNewPassword = string.Empty;
            PBGetServerListMessage.PBRequest request = new PBGetServerListMessage.PBRequest();
            // Server-list requests go through the SSO URL. The login senders later pick a
            // per-server URL through ChangeURLbyServerID.
            App.HttpManager.SwitchUrlToSSO();
            // A null or empty email or password leaves that field unset, so the request can go out
            // with neither credential.
            if (!String.IsNullOrEmpty(email))
            {
                request.email = email;
            }
            if (!String.IsNullOrEmpty(pass))
            {
                request.password = pass;
            }
            request.deviceModel = SystemInfo.deviceModel;
            request.deviceId = SystemInfo.deviceUniqueIdentifier;
            request.languageCode = ((int)(MultilanguageMgr.GetLanguageSettingType())).ToString();
            // ChannelDockingManager adds channel-specific registration data to the request.
            SetChannelRegisterInfo(request);

            var PbGetServerListMessage = new PBGetServerListMessage();
            PbGetServerListMessage.request = request;

            // Computes the local UTC offset in whole minutes. TimeSpan parts share the offset's
            // sign, so +05:30 gives 5*60+30 = 330 and -03:30 gives -3*60-30 = -210.
            var offset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.UtcNow);
            request.offsetInMinute = offset.Hours * 60 + offset.Minutes;


            PBCommonRequest commonRequest = new PBCommonRequest();
            FillLoginCommonRequest(commonRequest);

            PbGetServerListMessage.commonRequest = commonRequest;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.GetServerList;
            baseMessage.getServerList = PbGetServerListMessage;


            App.HttpManager.SendMessage(baseMessage, new HttpCallbackBase(
                (req, resp) =>
                {
                    Http_Login_Handle.HandleGetServerListRequest(resp);
                },
                (req, resp) =>
                {
                    // On failure the player returns to the account login view, and the error code
                    // becomes a localisation key: error 12 looks up "error_12".
                    // CheckAccountServerInfo is set, and the generated password is cleared so it
                    // does not outlive the failed request.
                    var com = resp.GetCommonResponseOfAction(resp.action);
                    LoginState.ShowAccountLoginView();
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("error_" + com.error.ToString()), 0);
                    Http_Login_Handle.CheckAccountServerInfo = true;
                    DataSysLocalAccount localAccount1 = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
                    localAccount1.AutoGenerateAccountNewPassword = string.Empty;
                }
                ));

            Logger.Log("SendGetServerListRequest email:" + email);
        }

        // Simple encrypt and decrypt stuff.
        private static string SimpleEncryptString(string src)
        {
            // Maps each character of src that is found in LetterSrc to the LetterDst character at
            // the same index, and copies any other character unchanged. In "a-b" the '-' has no
            // index in LetterSrc, so it stays in place while both letters are substituted. An
            // empty src gives an empty string, and a null src throws at src.Length.
            string newString = string.Empty;
            for (int i = 0; i < src.Length; i++)
            {
                char srcChar = src[i];
                int index = LetterSrc.IndexOf(srcChar);
                if (index >= 0 && index < LetterDst.Length)
                {
                    newString += LetterDst[index];
                }
                else
                {
                    newString += srcChar;
                }
            }
            return newString;
        }

        private static string SimpleDecryptString(string src)
        {
            // This mirrors SimpleEncryptString. Each character is looked up in LetterDst and
            // replaced by the LetterSrc character at that index, while characters outside
            // LetterDst pass through, so the output always has the input's length.
            string newString = string.Empty;
            for (int i = 0; i < src.Length; i++)
            {
                char srcChar = src[i];
                int index = LetterDst.IndexOf(srcChar);
                if (index >= 0 && index < LetterSrc.Length)
                {
                    newString += LetterSrc[index];
                }
                else
                {
                    newString += srcChar;
                }
            }
            return newString;
        }

        /// <summary>
        /// Creates a brand-new account with a random numeric password and no email while fetching
        /// the server list. The password is kept in AutoGenerateAccountNewPassword as well as sent,
        /// and the failure lambda clears it again.
        /// </summary>
        public static void SendNewUserGetServerListRequest()
        {
            DataSysLocalAccount.eLoginState = UserLoginState.eNull; // 临时修复卡死的情况。
            DataSysLocalAccount localAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            App.HttpManager.SwitchUrlToSSO();
            PBGetServerListMessage.PBRequest request = new PBGetServerListMessage.PBRequest();
            PBGetServerListMessage PbGetServerListMessage = new PBGetServerListMessage();

            // A cryptographic random source picks the password, and the using block disposes of it
            // as soon as the four bytes are read.
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                byte[] randomBytes = new byte[4];
                rng.GetBytes(randomBytes);
                // The bytes are read as an unsigned int, so the modulo never sees a negative
                // value. The remainder lies in 0 to 899998, and adding 100000 gives a six-digit
                // number from 100000 to 999998; for example, a remainder of 42 gives "100042".
                localAccount.AutoGenerateAccountNewPassword = (100000 + (int)(BitConverter.ToUInt32(randomBytes, 0) % 899999u)).ToString();
            }
            request.password = localAccount.AutoGenerateAccountNewPassword;
            // createNew makes this server-list request also create an account, with the generated
            // password as its only credential.
            request.createNew = true;

            var offset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.UtcNow);
            request.offsetInMinute = offset.Hours * 60 + offset.Minutes;

            request.deviceModel = SystemInfo.deviceModel;
            request.deviceId = SystemInfo.deviceUniqueIdentifier;
            PBCommonRequest commonRequest = new PBCommonRequest();
            FillLoginCommonRequest(commonRequest);
            SetChannelRegisterInfo(request);

            PbGetServerListMessage.request = request;
            PbGetServerListMessage.commonRequest = commonRequest;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.GetServerList;
            baseMessage.getServerList = PbGetServerListMessage;

            App.HttpManager.SendMessage(baseMessage, new HttpCallbackBase(
                (req, resp) =>
                {
                    Http_Login_Handle.HandleGetServerListRequest(resp);
                },
                (req, resp) =>
                {
                    var com = resp.GetCommonResponseOfAction(resp.action);
                    LoginState.ShowAccountLoginView();
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("error_" + com.error.ToString()), 0);
                    DataSysLocalAccount localAccount1 = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
                    localAccount1.AutoGenerateAccountNewPassword = string.Empty;
                    Http_Login_Handle.CheckAccountServerInfo = true;
                }
                ));
            Logger.Log("SendNewUserGetServerListRequest");
        }

        private static void SetChannelRegisterInfo(PBGetServerListMessage.PBRequest request)
        {
            ChannelDockingManager.Instance.SetChannelRegisterInfo(request);
        }

        /// <summary>
        /// Creates a new account with a caller-chosen email and password through the same
        /// server-list request, with createNew set. Unlike SendNewUserGetServerListRequest, it
        /// neither resets the login state nor generates a password, though its failure path still
        /// clears AutoGenerateAccountNewPassword.
        /// </summary>
        public static void SendCreateNewUserGetServerListRequest(string email, string pass)
        {
            DataSysLocalAccount localAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            App.HttpManager.SwitchUrlToSSO();
            PBGetServerListMessage.PBRequest request = new PBGetServerListMessage.PBRequest();
            PBGetServerListMessage PbGetServerListMessage = new PBGetServerListMessage();
            request.password = pass;
            request.createNew = true;
            request.email = email;
            request.deviceModel = SystemInfo.deviceModel;
            request.deviceId = SystemInfo.deviceUniqueIdentifier;
            request.languageCode = ((int)(MultilanguageMgr.GetLanguageSettingType())).ToString();

            var offset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.UtcNow);
            request.offsetInMinute = offset.Hours * 60 + offset.Minutes;

            PBCommonRequest commonRequest = new PBCommonRequest();
            FillLoginCommonRequest(commonRequest);
            SetChannelRegisterInfo(request);

            PbGetServerListMessage.request = request;
            PbGetServerListMessage.commonRequest = commonRequest;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.GetServerList;
            baseMessage.getServerList = PbGetServerListMessage;
            App.HttpManager.SendMessage(baseMessage, new HttpCallbackBase(
                (req, resp) =>
                {
                    Http_Login_Handle.HandleGetServerListRequest(resp);
                },
                (req, resp) =>
                {
                    var com = resp.GetCommonResponseOfAction(resp.action);
                    LoginState.ShowAccountLoginView();
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("error_" + com.error.ToString()), 0);
                    DataSysLocalAccount localAccount1 = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
                    localAccount1.AutoGenerateAccountNewPassword = string.Empty;
                    Http_Login_Handle.CheckAccountServerInfo = true;
                }
                ));

            Logger.Log("SendCreateNewUserGetServerListRequest:" + email);
        }

        /// <summary>
        /// Changes the password through the SSO URL. The email and new password are cached on the
        /// local account before sending, so they are already set when the reply is processed. The
        /// message is queued through HttpMgr.Instance.Request, with no callback attached here.
        /// </summary>
        public static void SendChangePasswordRequest(string email, long uid, string oldPass, string newPass)
        {
            // 修改密码使用单服的url
            App.HttpManager.SwitchUrlToSSO();
            DataSysLocalAccount localAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            localAccount.LoginCachedEmail = email;
            localAccount.LoginCachedPassword = newPass;

            var changePwdMessageBuilder = HttpMessageBuilder.Instance.BuildCommonMessage<PBChangePasswordMessage>();
            changePwdMessageBuilder.request.id = uid;
            changePwdMessageBuilder.request.email = email;
            changePwdMessageBuilder.request.oldPassword = oldPass;
            changePwdMessageBuilder.request.password = newPass;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ChangePassword;
            baseMessage.changePassword = changePwdMessageBuilder;

            HttpMsg msg = new HttpMsg(baseMessage, false);
            HttpMgr.Instance.Request(msg);

            Logger.Log("SendChangePasswordRequest : " + email);
        }

        /// <summary>
        /// Sets the player name. The requested name is cached in LoginCachedUserName before
        /// sending, and a successful reply goes to HandleSetNameRequest.
        /// </summary>
        public static void SendSetNameRequest(string name)
        {
            DataSysLocalAccount localAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            localAccount.LoginCachedUserName = name;
            PBSetNameMessage SetNameMessage = HttpMessageBuilder.Instance.BuildCommonMessage<PBSetNameMessage>();
            SetNameMessage.request.name = name;
            PBBaseMessage CommonRequest = new PBBaseMessage();
            CommonRequest.action = PBBaseMessage.Action.SetName;
            CommonRequest.setName = SetNameMessage;
            App.HttpManager.SendMessage(CommonRequest, new HttpCallbackBase(
                (req, resp) =>
                {
                    Http_Login_Handle.HandleSetNameRequest(resp);
                },
                (req, resp) =>
                {
                    // On failure, the name in setName.response is passed to CreateNameFrame
                    // together with the error code when that response exists; otherwise an empty
                    // name is passed.
                    var com = resp.GetCommonResponseOfAction(resp.action);
                    var setNameMsg = resp.setName;
                    string newName = string.Empty;
                    if (setNameMsg.response != null)
                    {
                        newName = setNameMsg.response.name;
                    }
                    CreateNameFrame.Instance.HandleCreateNameFailed(com.error, newName);

                    Logger.Log("error code:" + com.error);
                }));
            Logger.Log("SetUserName: " + name);
        }

        /// <summary>
        /// Works like SendSetNameRequest but goes through the SetNameUseMojo action. Its failure
        /// path always passes an empty name to CreateNameFrame.
        /// </summary>
        public static void SendMojoSetNameRequest(string name)
        {
            DataSysLocalAccount localAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            localAccount.LoginCachedUserName = name;

            PBSetNameUseMojoMessage setNameUseMojoMessage = HttpMessageBuilder.Instance.BuildCommonMessage<PBSetNameUseMojoMessage>();
            setNameUseMojoMessage.request.name = name;
            PBBaseMessage commonRequest = new PBBaseMessage();
            commonRequest.action = PBBaseMessage.Action.SetNameUseMojo;
            commonRequest.setNameUseMojo = setNameUseMojoMessage;
            App.HttpManager.SendMessage(commonRequest, new HttpCallbackBase(
                (req, resp) =>
                {
                    Http_Login_Handle.HandleSetNameUseMojoRequest(resp);
                },
                (req, resp) =>
                {
                    var com = resp.GetCommonResponseOfAction(resp.action);
                    CreateNameFrame.Instance.HandleCreateNameFailed(com.error, string.Empty);
                }));
            Logger.Log("SetUserName: " + name);
        }

        public static void SendChooseHeroRequest()
        {
        }

        /// <summary>
        /// This overload sends the version check with an empty subchannel.
        /// </summary>
        public static void SendPBCheckVersionMessage()
        {
            SendPBCheckVersionMessage(string.Empty);
        }

        /// <summary>
        /// Reports client build, device and screen details to the server through the CheckVersion
        /// action. The screen size and bundleType sent depend on the runtime platform.
        /// </summary>
        public static void SendPBCheckVersionMessage(string subchannel)
        {
            PBCheckVersionMessage m = HttpMessageBuilder.Instance.BuildLoginMessage<PBCheckVersionMessage>();
            FillLoginCommonRequest(m.commonRequest);
            m.request.deviceModel = SystemInfo.deviceModel;
            m.request.deviceId = SystemInfo.deviceUniqueIdentifier;
            m.request.subChannel = subchannel;
            // iPhone sends bundleType 0 and Android sends 1, each with the real screen size. Any
            // other platform, such as an editor or desktop run, takes the default branch and sends
            // bundleType 2 with a fixed 2000 by 2000 size.
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    m.request.width = Screen.width;
                    m.request.height = Screen.height;
                    m.request.bundleType = 0;
                    break;
                case RuntimePlatform.Android:
                    m.request.width = Screen.width;
                    m.request.height = Screen.height;
                    m.request.bundleType = 1;
                    break;
                default:
                    m.request.width = 2000;
                    m.request.height = 2000;
                    m.request.bundleType = 2;
                    break;
            }

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.CheckVersion;

            baseMessage.checkVersion = m;

            // Queued through HttpMgr.Instance.Request, so no response callback is attached here.
            HttpMgr.Instance.Request(new HttpMsg(baseMessage, false));
            Logger.Log("SendPBCheckVersionMessage: " + LittleEmpire2.Deployment.DeployManager.Client.Version.Dev + "   channel:" + LoginState.GetCurrentChannel() + "  width:" + m.request.width + "   platform:" + Application.platform);
        }

        public static void SendPBRecoverAccountMessage(string email)
        {
            var m = HttpMessageBuilder.Instance.BuildCommonMessage<PBRecoverAccountMessage>();
            // The email is sent in the accountName field to identify the account to recover.
            m.request.accountName = email;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.recoverAccount;

            baseMessage.recoverAccount = m;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage, false));
            Logger.Log("SendPBRecoverAccountMessage");
        }

        public static void SendRegisterIOSNoteMessage(string device)
        {
            var request = HttpMessageBuilder.Instance.BuildCommonMessage<PBRegisterIOSNoteMessage>();
            // The device string passed in by the caller is sent as is under the RegisterIOSNote
            // action.
            request.request.device = device;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.RegisterIOSNote;
            baseMessage.registerIOSNote = request;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage, false));
            Logger.Log("SendRegisterIOSNoteMessage");
        }

        public static void SendLogTrackerMessage(long accountId, string tracker)
        {
            var req = HttpMessageBuilder.Instance.BuildCommonMessage<PBLogTracker1Message>();
            req.request.accountId = accountId;
            req.request.tracker = tracker;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.LogTracker1;

            baseMessage.logTracker1 = req;

            // The success lambda is empty, so any reply is ignored. The last argument is true
            // here, where SendGetConfMessage passes false.
            App.HttpManager.SendMessage(baseMessage,
                (
                    req1,
                    resp
                    ) =>
                { }
                , true);
            Logger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ SendLogTrackerMessage:" + tracker);
        }

        public static void SendGotoEvaluateMessage(Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            var req = HttpMessageBuilder.Instance.BuildCommonMessage<PBSetUserSetMessage>();
            // Sends index 1 under the SetUserSet action. The caller's successCallback receives the
            // request and response messages, and no failure handler is given.
            req.request.index = 1;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.SetUserSet;
            baseMessage.setUserSet = req;

            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }
    }
}
