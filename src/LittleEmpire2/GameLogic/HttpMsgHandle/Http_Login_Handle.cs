/*
 * Processes login-phase server responses: server list, login, config download, registration,
 * password and name changes, account recovery, version check and iOS note registration. Most
 * handlers branch on commonResponse.success, pass a successful common response to
 * CommonResponseHandle, and record results in the local-account data system. Static fields carry
 * values from a request to its response: registration credentials, a one-time password flag, and a
 * flag that picks the quick-login path after a server list. Login either applies config carried in
 * the login response or first requests it separately; both paths end in the LoginSuccess
 * coroutine, which enters the building state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using System;
using System.IO;
using LBE.Data;
using LittleEmpire2.Base;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.UI;
using ProtoBuf;
using rpc;
using config;
using view;
using UnityEngine;
using LittleEmpire2.GameLogic.Chat;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
	class Http_Login_Handle	
	{
		public static bool needResetAccountPasswordForRegister = false;
		/// <summary>
		/// Email and password of a pending registration. They are copied into the stored account
		/// and the login cache only when the register response succeeds.
		/// </summary>
		public static string RegEmail="" ;
		public static string RegPass="" ; 
		/// <summary>
		/// Chooses the quick-login path in HandleGetServerListRequest. Both server-list handlers
		/// set it back to true on exit, so a false value lasts for one response.
		/// </summary>
		public static bool CheckAccountServerInfo = true;
		
		//handle response functions:
		public static void ProcressCommonResponseConfSessages(PBCommonResponse commonResponse)
        {
            // Applies config from a common response in two independent steps: the string extra
            // config first, then the full game config. Either part may be absent. The newbie guide
            // manager is initialized at the end even when neither part was present.
            var dataSysLocalAccount = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT)) as DataSysLocalAccount;
            //deserialize the extra configs first
            PBConf extraConfig = null;
            if (commonResponse.stringExtraConf != null)
            {
                Logger.LogYellow("Handling string extra config from server.");
                // This target extra config is only for string DB at this moment.
                var targetExtraConfigMessage = commonResponse.stringExtraConf;
                using (var fs_msg = new MemoryStream(targetExtraConfigMessage))
                {
                    // The extra config is saved with its version, and its strings are pushed into
                    // the language manager, before the full config is parsed.
                    extraConfig = (PBConf)CommonResponseHandle.configSerializer.Deserialize(fs_msg, null, typeof(PBConf));
                    dataSysLocalAccount.SetVersionAndSaveStringExtraConfig(extraConfig);
                    //Update strings from extra config.
                    MultilanguageMgr.PerformStringUpdateFromConfig(extraConfig.strExtraConf);
                }
            }

            //then, deserialize the whole configs and parse
            var commonResponseMsgBytes = commonResponse.conf;
            if (commonResponseMsgBytes != null)
            {
                using (var fs_msg = new MemoryStream(commonResponseMsgBytes))
                {
                    PBConf targetGameConfig = CommonResponseHandle.configSerializer.Deserialize(fs_msg, null, typeof(PBConf)) as PBConf;
                    
                    // A new ConfigureMgr replaces the previous one, so config held by the old
                    // instance is discarded rather than merged.
                    App.Game.ConfigureMgr = new ConfigureMgr();
                    App.Game.ConfigureMgr.InitGameConfig(targetGameConfig);

                    // The version is stored locally. HandleLoginResponse later sends it back
                    // through GetConfVersionID in the GetConf request.
                    dataSysLocalAccount.SetConfVersionID(targetGameConfig.version);
                    dataSysLocalAccount.SaveConfigureToDisk(targetGameConfig);
                }    
            }
            App.Game.NewbieGuideMgr.Init();
        }

        /// <summary>
        /// Coroutine that runs after config is in place. It waits waitTime seconds, hides the
        /// config progress frame, then enters the building state. When the login state is active it
        /// does this through that state's own method; otherwise it switches state directly.
        /// </summary>
        public static IEnumerator LoginSuccess(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.NetWaitProgressGUIFrame, false);
            if (App.Game.GameStateMgr.ActiveState is LoginState)
            {
                (App.Game.GameStateMgr.ActiveState as LoginState).EnterBuildingState();
            }
            else
            {
                App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, false, 0), true);
            }
        }

		public static void HandleLoginResponse( PBBaseMessage msg ) {
            var dataSysLocalAccount = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT)) as DataSysLocalAccount;
			
			PBLoginMessage response = msg.login;
			
            if (response.commonResponse.success)
            {
				LittleEmpire2.Log.GameTracker.Instance.Track("login", "end");
				PBCommonResponse loginCommonResponse = response.commonResponse;
                var dataSys = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT)) as DataSysLocalAccount;
                // The session token is stored, and the last login server and displayed user name
                // are recorded for the account and saved to disk straight away.
                DataSysUser.Token = response.response.token;
                dataSysLocalAccount.RefreshCurrentAccountLastLoginedInfo(dataSysLocalAccount.GetLastLoginServerID(), QuickLoginFrame.Instance.GetLoginedUserName());
                dataSysLocalAccount.SaveLocalRecordData();
                StorageConfig.Instance.CreateCurrentUserPathIfNone();

                TalkingDataAppCpaSender.OnLogin(string.Empty + dataSysLocalAccount.GetLastLoginedAccountID());

                ChatManager.Instance.OnGameLogin();
                GameLogicUtil.ResetShooterIndicator();

                var user = response.commonResponse.city;
				// With a conf size of zero, config is taken from this login response itself.
				// Otherwise it is downloaded through a separate GetConf request, with progress
				// measured against this size.
				ConfigureMgr.ConfServerSize = response.commonResponse.confSize;
				Logger.LogGreen("ConfServerSize:" + ConfigureMgr.ConfServerSize);

				MultilanguageMgr.TryDoFristLoginLanguageSwitch(response.response.autoL10nSet);

				if (ConfigureMgr.ConfServerSize == 0)
				{
	                // Config is applied before the common response is handled; the GetConf
	                // callback below keeps the same order.
	                ProcressCommonResponseConfSessages(response.commonResponse);

	                //quick handle the response: not share the logic with the second handling in getConf
	                CommonResponseHandle.Handle(loginCommonResponse, true);
					CommonResponseHandle.TryParseMailIDs (response.commonResponse);
					GameObject go = GameObject.Find("Main");
	                // The coroutine runs on the Main component found in the scene, because this
	                // class is static and has no MonoBehaviour of its own. This path waits 0.1 s,
	                // against 0.5 s on the download path.
	                go.GetComponent<Main>().StartCoroutine(LoginSuccess(0.1f));
				} else
				{
					NetWaitUIFrame.Instance.isConfUpdateing = true;
					// The progress frame is sized from the server-reported conf size. The plain
					// wait frame is closed so that only the progress frame shows.
					NetWaitProgressGUIFrame.Instance.ReferNumber = ConfigureMgr.ConfServerSize;
					NetWaitProgressGUIFrame.Instance.addDesc = MultilanguageMgr.GetMutiText("text_2009");
					UICommon.HideNetWait();
					App.Game.GUIFrameMgr.Active((int)GameFrameID.NetWaitProgressGUIFrame);
                	App.Game.GUIFrameMgr.DeActive((int)GameFrameID.NetWaitFrame, false);
					LittleEmpire2.Log.GameTracker.Instance.Track("getConf", "begin");
					// Sends the locally stored conf version, string extra config version and
					// active localization keys. The lambda runs when the config response arrives.
					HttpMsgSender.Http_Login_Sender.SendGetConfMessage(dataSysLocalAccount.GetConfVersionID(),dataSysLocalAccount.GetStringExtraConfVersion(), dataSysLocalAccount.GetLocalActiveL10nKeys(), (PBBaseMessage reqParam, PBBaseMessage msgParam)=>{
						LittleEmpire2.Log.GameTracker.Instance.Track("getConf", "end");
						PBGetConfMessage confResponse = msgParam.getConf;
						// The bar is forced to full once the response is in, whatever progress the
						// frame had counted.
						NetWaitProgressGUIFrame.Instance.Root.GetComponent<NetWaitProgressGUIFrameWrapper>().ForceSetProgressBarFull();

						
						// Config and mail IDs are read from the GetConf response. The common
						// response handed to CommonResponseHandle is the login one captured
						// earlier.
						ProcressCommonResponseConfSessages(confResponse.commonResponse);

						//quick handle the response: not share the logic with the second handling in getConf
						CommonResponseHandle.Handle(loginCommonResponse, true);
						CommonResponseHandle.TryParseMailIDs (confResponse.commonResponse);
						GameObject go = GameObject.Find("Main");
		                go.GetComponent<Main>().StartCoroutine(LoginSuccess(0.5f));
					});
				}
                
                // Server-supplied name suggestions are appended to the create-name frame's pool
                // without clearing earlier entries.
                if (response.response.name.Count >0 )
                {
                    CreateNameFrame.Instance.RandomNames.AddRange(response.response.name);
                }

                AdConverstioniOSSender.UserActiveConversion();
            }
            else
            {
                Logger.Log("error code:" + response.commonResponse.error);

                UICommon.ShowNetErrorCode(response.commonResponse);
            }
		}

        /// <summary>
        /// On success, marks the last logged-in account as registered and stores RegEmail and
        /// RegPass both in that account and in the login cache, then closes the login and register
        /// frames.
        /// </summary>
        public static void HandleCompleteRegisterResponse( PBBaseMessage msg ) {
            var dataSysLocalAccount = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT)) as DataSysLocalAccount;
            
            PBRegisterMessage response = msg.register;
			
            if (response.commonResponse.success)
            {
                CommonResponseHandle.Handle(response.commonResponse);

                //update the email and password info
                var lastLoginUserAccount = dataSysLocalAccount.GetLastLoginUserAccount();
                lastLoginUserAccount.reg_finished = true;
                lastLoginUserAccount.email = RegEmail;
                lastLoginUserAccount.password = RegPass;
                dataSysLocalAccount.RefreshEmailAfterRegFinished(RegEmail, RegPass);
                dataSysLocalAccount.LoginCachedEmail = RegEmail;
                dataSysLocalAccount.LoginCachedPassword = RegPass;
				
				App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AccountLoginFrame);
				App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AccountRegisterFrame);

				// Quick login reopens only while the login state is active. The activity frame is
				// refreshed only if it is open.
				if (App.Game.GameStateMgr.ActiveState is LoginState)
				{
					QuickLoginFrame.Instance.OpenQuickLogin();
				}
                
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ActivityFrame))
                {
                    ActivityFrame.Instance.Refresh();   
                }
            }
            else
            {
                Logger.Log("error code:" + response.commonResponse.error);
                
                UICommon.ShowNetErrorCode(response.commonResponse);
            }
        }
		
		/// <summary>
		/// Handles the server-list response in the account login flow. Success also requires a
		/// non-null account. The handler then rebuilds the server list, time zones and account
		/// records, picks the server to preselect and opens quick login. Failure returns to the
		/// account login view and wipes the cached credentials.
		/// </summary>
		public static void HandleGetServerListRequest( PBBaseMessage msg ){
            var dataSysLocalAccount = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT)) as DataSysLocalAccount;
			
			PBGetServerListMessage response = msg.getServerList;
			
            if (response.commonResponse.success && null != response.response.account) {
                // Notice fields are copied only when the server marked them present. An exception
                // here is logged with its stack trace and rethrown, so the rest of the handler
                // does not run.
                try
                {
                    if (response.response.ppacNoticeSpecified)
                    {
                        QuickLoginFrame.EditionOfficeNotice = response.response.ppacNotice;
                    }

                    if (response.response.copyrightNoticeSpecified)
                    {
                        QuickLoginFrame.CopyrightNotice = response.response.copyrightNotice;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e.StackTrace);
                    throw;
                }
                
                CommonResponseHandle.Handle(response.commonResponse);

                dataSysLocalAccount.InitServerList(response.response.servers);

                dataSysLocalAccount.SuggestServerId = response.response.suggestServerIdInt;

                dataSysLocalAccount.CurrentAccountID = response.response.account.id;

                dataSysLocalAccount.zoneInfoDic.Clear();
                // Time zones are indexed by id; ToDictionary throws if two entries share an id.
                dataSysLocalAccount.zoneInfoDic = response.response.timezones.ToDictionary(conf => conf.id);

                if (needResetAccountPasswordForRegister) {
                    dataSysLocalAccount.AutoGenerateAccountNewPassword = dataSysLocalAccount.LoginCachedPassword;
                    needResetAccountPasswordForRegister = false;
                }
                    
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AccountLoginFrame);
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AccountRegisterFrame);

                // The preselected server is the account's last server when the server sent one,
                // else the suggested server. For example, with no last server and a suggestion of
                // 12, server 12 is chosen.
                int lastLoginedServerId = -1;
                if (response.response.account.lastServerIdSpecified) {
                    lastLoginedServerId = response.response.account.lastServerId;
                } else {
                    lastLoginedServerId = response.response.suggestServerIdInt;
                }
                
                dataSysLocalAccount.lastLoginedServers.Clear();
                dataSysLocalAccount.lastLoginedServers.AddRange(response.response.lastServerIds);

                // An account with no user servers yet is reported to the conversion tracker as a
                // registration.
                if (response.response.userServers.Count == 0)
                {
                    TalkingDataAppCpaSender.OnRegister(string.Empty + dataSysLocalAccount.CurrentAccountID);
                }

                // prevent from non-used userServers and lastServerIdInt
                int resultIndex = response.response.userServers.FindIndex(serverInfo => serverInfo.serverIdInt == lastLoginedServerId);

                if (resultIndex != -1)
                {

                    // refresh last login info
                    response.response.account.lastUserName = response.response.userServers[resultIndex].userName;

                    int localServerIndex = response.response.servers.FindIndex(server => server.serverId == response.response.userServers[resultIndex].serverIdInt);
                    if (localServerIndex != -1)
                    {
                        response.response.account.lastServerName = response.response.servers[localServerIndex].name;
                    }
                }
                
                dataSysLocalAccount.CurrentSelectServerID = lastLoginedServerId;
                dataSysLocalAccount.SetLastLoginServerID(lastLoginedServerId);

				dataSysLocalAccount.SetLastLoginedAccountID(response.response.account.id);
				
                if (!string.IsNullOrEmpty(dataSysLocalAccount.AutoGenerateAccountNewPassword))
                {
                    dataSysLocalAccount.AddOrRefreshLocalAccount(response.response.account, dataSysLocalAccount.AutoGenerateAccountNewPassword);
                    dataSysLocalAccount.ChangeAccountLastLoginServerId(response.response.account.id, lastLoginedServerId);

                    dataSysLocalAccount.UpdataLocalAccountsByUserServerList(response.response.userServers,
                        response.response.account, dataSysLocalAccount.LoginCachedEmail,
                        dataSysLocalAccount.AutoGenerateAccountNewPassword);
                }
                else
                {
                    if (null == dataSysLocalAccount.GetLocalAccountByID(response.response.account.id))
                    {
                        dataSysLocalAccount.AddOrRefreshLocalAccount(response.response.account, dataSysLocalAccount.LoginCachedPassword);
                    }
                    dataSysLocalAccount.ChangeAccountLastLoginServerId(response.response.account.id, lastLoginedServerId);
                    dataSysLocalAccount.UpdataLocalAccountsByUserServerList(response.response.userServers,
                        response.response.account, dataSysLocalAccount.LoginCachedEmail,
                        dataSysLocalAccount.LoginCachedPassword);
                }

                // With the flag set, an account that has played on the chosen server is marked as
                // found, and the login state is set to need a new server list, before quick login
                // opens. In every other case quick login opens directly.
                if (CheckAccountServerInfo)
                {
                    if (response.response.userServers.Count == 0)
                    {
                        QuickLoginFrame.Instance.OpenQuickLogin();
                    }
                    else
                    {
                        foreach (PBViewUserServerInfo serverInfo in response.response.userServers)
                        {
                            if (serverInfo.serverIdInt == lastLoginedServerId)
                            {
                                dataSysLocalAccount.FoundLocalAccount = dataSysLocalAccount.GetLocalAccountByID(response.response.account.id);
                                DataSysLocalAccount.eLoginState = UserLoginState.eHaveToSetNewAccountServerList;
                                QuickLoginFrame.Instance.OpenQuickLogin();
                                dataSysLocalAccount.AutoGenerateAccountNewPassword = string.Empty;
                                return;
                            }
                        }

                        // Reached when the account has user servers but none matches the chosen
                        // server id.
                        Logger.LogError("server mistake, switched account have no used server,lastServerIdInt:" + lastLoginedServerId);
                        QuickLoginFrame.Instance.OpenQuickLogin();
                    }
                }
                else
                {
                    QuickLoginFrame.Instance.OpenQuickLogin();
                }
            }
            else
            {
                // On failure the error is shown as a toast keyed "error_" plus the code, the
                // one-time flag is dropped and the cached email and password are emptied.
                LoginState.ShowAccountLoginView();
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("error_" + response.commonResponse.error), 0f);
                Logger.Log("error code:" + response.commonResponse.error);
                needResetAccountPasswordForRegister = false;
                var dataSys = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT)) as DataSysLocalAccount;
                dataSys.LoginCachedEmail = string.Empty;
                dataSys.LoginCachedPassword = string.Empty;
            }
            var localAccount = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT)) as DataSysLocalAccount;
            localAccount.AutoGenerateAccountNewPassword = string.Empty;

            CheckAccountServerInfo = true;

        }

        /// <summary>
        /// Server-list handler that takes the message directly. Compared with
        /// HandleGetServerListRequest, it ignores both the password flag and
        /// CheckAccountServerInfo, logs each time zone, always opens quick login after updating
        /// account records, and shows the update frame when an upgrade is requested. On failure it
        /// only resets CheckAccountServerInfo.
        /// </summary>
        public static void HandleGetServerListRequest_2(PBGetServerListMessage2 response)
        {
            if (response.commonResponse.success && null != response.response.account)
            {
                try
                {
                    if (response.response.ppacNoticeSpecified)
                    {
                        QuickLoginFrame.EditionOfficeNotice = response.response.ppacNotice;
                    }

                    if (response.response.copyrightNoticeSpecified)
                    {
                        QuickLoginFrame.CopyrightNotice = response.response.copyrightNotice;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e.StackTrace);
                    throw;
                }
                
                CommonResponseHandle.Handle(response.commonResponse);

                var dataSysLocalAccount = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT)) as DataSysLocalAccount;

                dataSysLocalAccount.InitServerList(response.response.servers);

                dataSysLocalAccount.SuggestServerId = response.response.suggestServerIdInt;

                dataSysLocalAccount.CurrentAccountID = response.response.account.id;

                dataSysLocalAccount.zoneInfoDic.Clear();
                dataSysLocalAccount.zoneInfoDic = response.response.timezones.ToDictionary(conf => conf.id);
                foreach (var viewTimeZone in response.response.timezones)
                {
                    // Reads the first localized name of each time zone, so every zone must carry
                    // at least one name entry here.
                    Logger.LogYellow(viewTimeZone.id + "  " + viewTimeZone.l10nName.msg[0].value + "  " + viewTimeZone.offsetHour);
                }

                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AccountLoginFrame);
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AccountRegisterFrame);

                int lastLoginedServerId = -1;
                if (response.response.account.lastServerIdSpecified) {
                    lastLoginedServerId = response.response.account.lastServerId;
                } else {
                    lastLoginedServerId = response.response.suggestServerIdInt;
                }
                
                dataSysLocalAccount.lastLoginedServers.Clear();
                dataSysLocalAccount.lastLoginedServers.AddRange(response.response.lastServerIds);

                if (response.response.userServers.Count == 0)
                {
                    TalkingDataAppCpaSender.OnRegister(string.Empty + dataSysLocalAccount.CurrentAccountID);
                }

                // prevent from non-used userServers and lastServerIdInt
                int resultIndex = response.response.userServers.FindIndex(serverInfo => serverInfo.serverIdInt == lastLoginedServerId);

                if (resultIndex != -1)
                {

                    // refresh last login info
                    response.response.account.lastUserName = response.response.userServers[resultIndex].userName;

                    int localServerIndex = response.response.servers.FindIndex(server => server.serverId == response.response.userServers[resultIndex].serverIdInt);
                    if (localServerIndex != -1)
                    {
                        response.response.account.lastServerName = response.response.servers[localServerIndex].name;
                    }
                }
                
                dataSysLocalAccount.CurrentSelectServerID = lastLoginedServerId;
                dataSysLocalAccount.SetLastLoginServerID(lastLoginedServerId);

				dataSysLocalAccount.SetLastLoginedAccountID(response.response.account.id);
				
                if (!string.IsNullOrEmpty(dataSysLocalAccount.AutoGenerateAccountNewPassword))
                {
                    dataSysLocalAccount.AddOrRefreshLocalAccount(response.response.account, dataSysLocalAccount.AutoGenerateAccountNewPassword);
                    dataSysLocalAccount.ChangeAccountLastLoginServerId(response.response.account.id, lastLoginedServerId);

                    dataSysLocalAccount.UpdataLocalAccountsByUserServerList(response.response.userServers,
                        response.response.account, dataSysLocalAccount.LoginCachedEmail,
                        dataSysLocalAccount.AutoGenerateAccountNewPassword);
                }
                else
                {
                    if (null == dataSysLocalAccount.GetLocalAccountByID(response.response.account.id))
                    {
                        dataSysLocalAccount.AddOrRefreshLocalAccount(response.response.account, dataSysLocalAccount.LoginCachedPassword);
                    }
                    dataSysLocalAccount.ChangeAccountLastLoginServerId(response.response.account.id, lastLoginedServerId);
                    dataSysLocalAccount.UpdataLocalAccountsByUserServerList(response.response.userServers,
                        response.response.account, dataSysLocalAccount.LoginCachedEmail,
                        dataSysLocalAccount.LoginCachedPassword);
                }

                QuickLoginFrame.Instance.OpenQuickLogin();

                // Either flag opens the update frame; both flags, the URL and the server text are
                // copied to it first.
                if (response.response.needUpgrade || response.response.mustUpgrade)
                {
                    VersionUpdateFrame.mustUpgrade = response.response.mustUpgrade;
                    VersionUpdateFrame.needUpgrade = response.response.needUpgrade;
                    VersionUpdateFrame.url = response.response.url;
                    VersionUpdateFrame.serverText = response.response.upgradeText;
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.VersionUpdateFrame);
                }
            }
            CheckAccountServerInfo = true;
        }

		/// <summary>
		/// On success the cached email and password are written into the matching local account,
		/// and a GUI message closes the change-password view. On failure the cached values are
		/// emptied.
		/// </summary>
		public static void HandleChangePasswordRequest( PBBaseMessage msg ){

            var dataSysLocalAccount = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT)) as DataSysLocalAccount;
            PBChangePasswordMessage response = msg.changePassword;

            if (response.commonResponse.success)
            {
                CommonResponseHandle.Handle(response.commonResponse, false);

                dataSysLocalAccount.ChangeAccountPassword(dataSysLocalAccount.LoginCachedEmail,
                    dataSysLocalAccount.LoginCachedPassword);

                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1463"), 0);

                App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("CloseChangePassword"));
            }
            else
            {
                dataSysLocalAccount.LoginCachedEmail = string.Empty;
                dataSysLocalAccount.LoginCachedPassword = string.Empty;
                Logger.Log("error code:" + response.commonResponse.error);
                
                UICommon.ShowNetErrorCode(response.commonResponse);
            }
		}
		
		/// <summary>
		/// The new name is read from LoginCachedUserName, not from the response, and is written
		/// into the last logged-in account and the last-login record.
		/// </summary>
		public static void HandleSetNameRequest( PBBaseMessage msg ){
            PBSetNameMessage response = msg.setName;
            
            if (response.commonResponse.success) {
                CommonResponseHandle.Handle(response.commonResponse, true);

                var dataSysLocalAccount = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT)) as DataSysLocalAccount;
            
                var lastLoginUserAccount = dataSysLocalAccount.GetLastLoginUserAccount();
                if (null == lastLoginUserAccount) {
                    Logger.LogError("no valid local user data store in local");
                    // Returning here skips the create-name success handling and the guide step.
                    return;
                }
                
                lastLoginUserAccount.lastUserName = dataSysLocalAccount.LoginCachedUserName;
                dataSysLocalAccount.SetLastLoginedUserName(dataSysLocalAccount.LoginCachedUserName);

                CreateNameFrame.Instance.HandleCreateNameSuccess();

                //Guide system: Name creation process is done
                App.Game.NewbieGuideMgr.TryStartStep();
            }
            else
            {
                string failedName = string.Empty;
                // The response body may be absent on failure; an empty name is then passed on.
                if (null != response.response) {
                    failedName = response.response.name;
                }
                
                //如果未能创建成功，需要关闭名 字创建确认窗口
                CreateNameFrame.Instance.HandleCreateNameFailed(response.commonResponse.error, failedName);

                Logger.Log("error code:" + response.commonResponse.error);
            }
		}

		/// <summary>
		/// Like HandleSetNameRequest, but it also renames the user on the currently selected server
		/// and refreshes the player info frame if it is open. It starts no guide step, and on
		/// failure always passes an empty name.
		/// </summary>
		public static void HandleSetNameUseMojoRequest( PBBaseMessage msg ){
            PBSetNameUseMojoMessage response = msg.setNameUseMojo;
            
            if (response.commonResponse.success) {
                CommonResponseHandle.Handle(response.commonResponse, true);

                var dataSysLocalAccount = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT)) as DataSysLocalAccount;
            
                var lastLoginUserAccount = dataSysLocalAccount.GetLastLoginUserAccount();
                if (null == lastLoginUserAccount) {
                    Logger.LogError("no valid local user data store in local");
                    return;
                }
                
                lastLoginUserAccount.lastUserName = dataSysLocalAccount.LoginCachedUserName;
                dataSysLocalAccount.SetLastLoginedUserName(dataSysLocalAccount.LoginCachedUserName);
                dataSysLocalAccount.ChangeServerUserName(dataSysLocalAccount.CurrentSelectServerID, dataSysLocalAccount.LoginCachedUserName);

                CreateNameFrame.Instance.HandleCreateNameSuccess();

                //refresh the player info if the player info frame is opened
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.PlayerInfoFrame))
                {
                    PlayerInfoFrame.Instance.Refresh();
                }
            }
            else
            {
                string failedName = string.Empty;
                
                //如果未能创建成功，需要关闭名 字创建确认窗口
                CreateNameFrame.Instance.HandleCreateNameFailed(response.commonResponse.error, failedName);

                Logger.Log("error code:" + response.commonResponse.error);
            }
		}

		public static void HandleChooseHeroRequest( PBBaseMessage msg ){
		}
		
		public static void HandleRecoverAccountRequest( PBBaseMessage msg ){

            PBRecoverAccountMessage response = msg.recoverAccount;
			if( response.commonResponse.success ){

                CommonResponseHandle.Handle(response.commonResponse, false);
                

                // On success the find-user frame is closed and a localized confirmation toast is
                // shown.
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FindUserFrame, false);

                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_21"), 0);
			}else{
				Logger.Log("error code:" + response.commonResponse.error);
				
                UICommon.ShowNetErrorCode(response.commonResponse);
			}
		}

        /// <summary>
        /// Applies the version check. It may clear the cache, then stores checksums and primary and
        /// backup bundle URLs, then either shows the update frame or starts the bundle download.
        /// </summary>
        public static void HandlePBCheckVersionMessage(PBBaseMessage msg)
        {
            PBCheckVersionMessage response = msg.checkVersion;
            if (response.commonResponse.success)
            {
                CommonResponseHandle.Handle(response.commonResponse, false);

                //if need clear cache, clear it
                if (response.response.clearCacheSpecified && response.response.clearCache)
                {
                    // The cache is cleared only when the flag is both present and true.
                    Caching.CleanCache();
                }

                string bundleUrl = response.response.bundleUrl;
                // The backup URL defaults to the primary one, so when no backup is sent both paths
                // use the same URL.
                string backupBundleUrl = bundleUrl;
                if (response.response.backupBundleUrlSpecified)
                {
                    backupBundleUrl = response.response.backupBundleUrl;
                }
				// Checksums and remote paths are set before any download is started below.
				BundleChecksumMgr.BaseChecksum_txt        = response.response.basechecksum;
				Logger.LogCyan (response.response.basechecksum);
				BundleChecksumMgr.Priority_txt            = response.response.pchecksum;
				Logger.LogCyan(response.response.pchecksum);
                ResourceMgr.SetRemotePath(bundleUrl, backupBundleUrl);

                if (response.response.needUpgrade || response.response.mustUpgrade)
                {
                    VersionUpdateFrame.mustUpgrade = response.response.mustUpgrade;
                    VersionUpdateFrame.needUpgrade = response.response.needUpgrade;
                    VersionUpdateFrame.url = response.response.url;
                    VersionUpdateFrame.serverText = response.response.upgradeText;
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.VersionUpdateFrame);
                }
                else
                {
                    // The download starts only when no upgrade is requested and the bundle
                    // download state is active; otherwise nothing starts here.
                    var bundleState = App.Game.GameStateMgr.ActiveState as BundleDownLoadState;
                    if (null != bundleState)
                    {
                        bundleState.StartDownload();
                    }
                }
            }
            else
            {
                Logger.Log("error code:" + response.commonResponse.error);

                UICommon.ShowNetErrorCode(response.commonResponse);
            }
        }
        /// <summary>
        /// On success the common response is passed on; on failure the error code is logged and
        /// shown.
        /// </summary>
        public static void HandleRegisterIOSNoteRequest( PBBaseMessage msg ){
             PBRegisterIOSNoteMessage response = msg.registerIOSNote;
            if( response.commonResponse.success )
            {
                CommonResponseHandle.Handle(response.commonResponse, false);				
            }
            else
            {
                Logger.Log("error code:" + response.commonResponse.error);
                
                UICommon.ShowNetErrorCode(response.commonResponse);
            }
        }
	}
}
