/*
 * Runs the login phase. Each Enter clears per-user data systems, the GUI restore stack and the
 * newbie guide, and reloads local account records. The first Enter of the process passes the
 * server-list response already cached by ChannelLoginController to Http_Login_Handle. Later
 * entries either request a server list again or open quick login, depending on IsErrorBack and
 * eState. EnterBuildingState moves on to the city and marks the state as already in game, which
 * changes the next Enter; static channel hooks handle platform login, logout and leaving.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.GameState
{
    public class LoginState : GameState
    {

        public enum ELoginState
        {
            eCheckAccount,
            eAlreadyInGame,
        }
        public LoginState(int id) : base(id) { }

        /// <summary>
        /// Forces a fresh server-list request on the next re-entry; InitiateLogin clears it after
        /// each use.
        /// </summary>
        public static bool IsErrorBack;

        /// <summary>
        /// Starts at eCheckAccount, the first enum member; in this class only EnterBuildingState
        /// changes it.
        /// </summary>
        private ELoginState eState;
        private DataSysLocalAccount Data;

        /// <summary>
        /// Static, so once the first Enter finishes it stays false for the rest of the process.
        /// </summary>
        static bool firstEnter = true;
        public override void Enter(GameStateParam param)
        {
            App.Game.NeedCg = false;
            // The launcher object is created at (0, -1000, 0) only while the state has not yet
            // entered the game.
            if ( eState != ELoginState.eAlreadyInGame )
                GameObject.Instantiate( Resources.Load( "GameStartLauncherGo" ), Vector3.up * -1000, Quaternion.identity );
            HttpMsgSender.Http_HeroManagemnet_Sender.IsSendingRecruitMessage = false;
            AdventureMapFrame.ResetDefaultChapter();
            Logger.Log("Login State Begin...");

            DataSysUser data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // Data from the previous session is cleared so a re-login shows no stale user,
            // friends, tasks, chat, alliance or carried heroes.
            data.ResetAllData();
            App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
            //重新登录，重置新手引导管理器
            App.Game.NewbieGuideMgr.Shutdown();
            
            DataSysFriends dataSysFriends = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
            dataSysFriends.Clear();

            DataSysTaskList dataSysTaskList = App.Game.DataSysMgr.GetDataSys( DataSysID.DS_TASKLIST ) as DataSysTaskList;
            dataSysTaskList.Clear();

            DataSysTalk dataSysTalk = App.Game.DataSysMgr.GetDataSys( DataSysID.DS_TALK ) as DataSysTalk;
            dataSysTalk.TalkInfos.Clear();
            dataSysTalk.Reset();

            DataSysAlliance dataSysAllice = App.Game.DataSysMgr.GetDataSys( DataSysID.DS_ALLIANCE ) as DataSysAlliance;
            dataSysAllice.Clear();


            DataSysWarrior dataSysWarrior = App.Game.DataSysMgr.GetDataSys( DataSysID.DS_WARRIOR ) as DataSysWarrior;
            dataSysWarrior.CarryedHeros.Clear();

            DataSysFact.NeedReBuildDataSys = true;
            // Kept in a field because CheckLoaclAccountAndAskServerList reads it later.
            Data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            Data.InitRecordPath();
            Data.LoadLocalRecordData();

            App.Game.LogicSceneMgr.OperationMgr = null;

            // 清除编队内英雄数据
            BattleMainFrame.ClearAllWarriorCachedData();


            // The first entry reuses the response BundleDownLoadState already requested instead of
            // sending another request.
            if (firstEnter)
            {
                ParseCachedGetServerListData();
            }
            else
            {
                InitiateLogin();
            }
            firstEnter = false;
        }

        void ParseCachedGetServerListData()
        {
            // Cached credentials are copied into the local account data, then cleared on the
            // controller so they are applied only once.
            if (!string.IsNullOrEmpty(ChannelLoginController.CachedNewUserPassword))
            {
                var data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
                data.AutoGenerateAccountNewPassword = ChannelLoginController.CachedNewUserPassword;
                ChannelLoginController.CachedNewUserPassword = string.Empty;
            }

            if (!string.IsNullOrEmpty(ChannelLoginController.LoginCachedEmail))
            {
                var data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
                data.LoginCachedEmail = ChannelLoginController.LoginCachedEmail;
                data.LoginCachedPassword = ChannelLoginController.LoginCachedPassword;
                ChannelLoginController.LoginCachedEmail = string.Empty;
                ChannelLoginController.LoginCachedPassword = string.Empty;
            }

            Http_Login_Handle.HandleGetServerListRequest_2(ChannelLoginController.CachedGetServerListMessageRespone);
        }

        void InitiateLogin()
        {
            // IsErrorBack takes precedence: even with eState at eAlreadyInGame, it sends a new
            // server-list request instead of opening quick login.
            if (IsErrorBack || eState == ELoginState.eCheckAccount)
            {
                CheckLoaclAccountAndAskServerList();
            }
            else
            {
                if (eState == ELoginState.eAlreadyInGame)
                {
                    QuickLoginFrame.Instance.OpenQuickLogin();
                }
            }
            IsErrorBack = false;
        }

        #region After Progress Bar

        // update
        public override void Update()
        {

        }

        // exit
        public override void Exit()
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.QuickLoginFrame, false);
            App.SoundMgr.StopBkMusic();
            App.SoundMgr.ClearLoopsAndStoped();
        }

        public void EnterBuildingState()
        {
            PBViewUser user = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser).ViewUser;
            Logger.Log("Login State: " + user.userInfo.name + " Lv." + user.level + " enters the city");
            // Enter sets NeedCg false, so this branch runs only if it was set true since then; it
            // sends the prepare request instead of switching state.
            if (App.Game.NeedCg)
            {
                HttpBattleSender.InstancePrepareRequest( 89900001 );
            }
            else
            {
                App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal,false), true);
            }
            // Set after the switch call, so the next Enter skips the launcher and, unless
            // IsErrorBack is set, opens quick login.
            eState = ELoginState.eAlreadyInGame;
        }

        /// <summary>
        /// Deletes the stored records, empties every cached login field and sets the stored IDs to
        /// 0, then closes the account login frame and clears the quick login view.
        /// </summary>
        public static void RemoveAllLocalAccountInfo()
        {
            var Data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSystem.DataSysLocalAccount;
            Data.DeleteLocalRecordData();
            Data.localAcounts.Clear();
            Data.serverUserInfoLists.Clear();
            Data.LoginCachedEmail = string.Empty;
            Data.LoginCachedPassword = string.Empty;
            Data.LoginCachedUserName = string.Empty;
            Data.LoginCachedServerId = 0;
            Data.CurrentSelectServerID = 0;
            Data.CurrentAccountID = 0;
            Data.AutoGenerateAccountNewPassword = string.Empty;
            Data.SuggestServerId = 0;
            Data.SetLastLoginedAccountID(0);
            Data.SetLastLoginServerID(0);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AccountLoginFrame, false);


            QuickLoginFrame.Instance.CallWapperFunction("ClearAllInfo");
        }
        /// <summary>
        /// Each path clears CheckAccountServerInfo first. A device with no stored account, or whose
        /// last-login account is null, asks as a new user; otherwise it asks with that account's
        /// email and password.
        /// </summary>
        public void CheckLoaclAccountAndAskServerList()
        {
            if (Data.HaveAccountInfoOnThisDevice())
            {

                var LastloginAccount = Data.GetLastLoginUserAccount();

                if (LastloginAccount == null)
                {
                    Http_Login_Handle.CheckAccountServerInfo = false;
                    Http_Login_Sender.SendNewUserGetServerListRequest();
                }
                else
                {
                    Http_Login_Handle.CheckAccountServerInfo = false;
                    Http_Login_Sender.SendGetServerListRequest(LastloginAccount.email, LastloginAccount.password);
                }
            }
            else
            { 
                Http_Login_Handle.CheckAccountServerInfo = false;
                Http_Login_Sender.SendNewUserGetServerListRequest();
            }
        }

        void OpenAccountLogin()
        {
            ShowAccountLoginView();
        }

        public static void ShowAccountLoginView()
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AccountLoginFrame);
        }

        /// <summary>
        /// The channel token is stored before the request, which sends empty email and password.
        /// </summary>
        public static void Channel_LoginIn(string token)
        {
            ChannelTokenHelper.token = token;

            Http_Login_Sender.SendGetServerListRequest(string.Empty, string.Empty);
        }

        /// <summary>
        /// From another state, this switches to login and shuts the newbie guide. When login is
        /// already active, it shows quick login in logout mode, or clears its info if the frame is
        /// already open.
        /// </summary>
        public static void Channel_LoginOut()
        {
            ChannelTokenHelper.Clear();
            if (!(App.Game.GameStateMgr.ActiveState is LoginState))
            {
                App.Game.GameStateMgr.SwitchTo(GameStateID.ST_LOGIN, new LoginStateParam(), true);
                //重新登录，重置新手引导管理器
                App.Game.NewbieGuideMgr.Shutdown();
            }
            else
            {
                if (!App.Game.GUIFrameMgr.IsActive((int)GameFrameID.QuickLoginFrame))
                {
                    QuickLoginFrame.LoginOutShow = true;
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.QuickLoginFrame);
                }
                else
                {
                    QuickLoginFrame.Instance.CallWapperFunction("ClearAllInfo");
                }
            }
        }

        public static void Channel_ShowChannelCenterView()
        {
            ChannelDockingManager.Instance.ShowChannelCenterView();
        }

        /// <summary>
        /// Outside the login state, leaving the platform does nothing.
        /// </summary>
        public static void Channel_LeavePlatform()
        {
            if (App.Game.GameStateMgr.ActiveState is LoginState)
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.QuickLoginFrame);
            }
        }

        public static string GetCurrentChannel()
        {
            return ChannelDockingManager.Instance.GetCurrentChannel();
        }
        #endregion
    }
}
