/*
 * Runs the bundle-download phase of startup. Enter builds the common GUI, data and HTTP factories,
 * shows the download frame and requests the server list. ParseCachedData reads the cached
 * response, stores the checksum texts and bundle URLs, then either shows the upgrade frame or
 * calls StartDownload. StartDownload queues every needed bundle on the shared DownloadBehaviour:
 * bundles with priority 9 or lower are required and counted, and the rest download in the
 * background. Update pushes progress to the view, and once every required bundle has arrived,
 * BundleLoadOver switches to the login state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.UI;
using rpc;
using UnityEngine;

namespace LittleEmpire2.GameLogic.GameState
{
    /// <summary>
    /// Asks for the server list and applies the response, then either shows the upgrade prompt or
    /// downloads the required bundles, and finally switches to login.
    /// </summary>
    public class BundleDownLoadState:GameState 
    {
        private const bool AssetBundlePercheck = true;
        public BundleDownLoadState( int id ) : base( id ) {}
        public static bool bundlesOver = false;
        private int downloadChecksumNum = 0;
        private int requiredCount = 0;
        /// <summary>
        /// File names of the required bundles finished in this pass. It is a set, so a repeated
        /// callback for the same file counts once, and its Count is compared with requiredCount.
        /// </summary>
        private HashSet<string> downloadedBundles = new HashSet<string>();
        /// <summary>
        /// Set in StartDownload only when the download frame is still active; Update and
        /// OnRequiredBundleDownloaded check it for null before use.
        /// </summary>
        private BundleDownloadFrameWapper downloadWrapper;
        private float timer = 0;
        /// <summary>
        /// Set by OnRequiredBundleDownloaded and consumed by Update, which clears it before calling
        /// BundleLoadOver so the switch to login runs once.
        /// </summary>
        private bool downloadOver = false;
        /// <summary>
        /// Stays false while the upgrade frame is shown, so Update does nothing until StartDownload
        /// has run.
        /// </summary>
        private bool versionCheckOver = false;

        public override void Enter(GameStateParam param)
        {
            Logger.Log( "BundleDownLoad State Begin..." );
            // GamePrepare must run first, because it builds the bundle GUI frames that the next
            // lines activate.
            GamePrepare();
            App.Game.LogicSceneMgr.OperationMgr = null;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.BundleDownloadFrame);
            // ParseCachedData takes no argument; it reads the response from
            // ChannelLoginController's cached field.
            ChannelLoginController.Instance.RequestServerList(ParseCachedData);
        }

        void ParseCachedData()
        {
            PBGetServerListMessage2 msg = ChannelLoginController.CachedGetServerListMessageRespone;

            // The clear-cache request is honoured only when the optional field is present and
            // true.
            if( msg.response.clearCacheSpecified && msg.response.clearCache )
                Caching.CleanCache();

            string remoteUrl = msg.response.bundleUrl;

            // Falls back to the primary URL when the response has no backup, so SetRemotePath
            // always gets two URLs, possibly the same one.
            string remoteUrl2 = remoteUrl;
            if ( msg.response.backupBundleUrlSpecified )
                remoteUrl2 = msg.response.backupBundleUrl;

            // Kept in static fields of BundleChecksumMgr;
            // LoadChecksumAndStartDownloadedIfNecessary parses them later.
            BundleChecksumMgr.BaseChecksum_txt = msg.response.basechecksum;
            Logger.LogCyan( BundleChecksumMgr.BaseChecksum_txt );

            BundleChecksumMgr.Priority_txt = msg.response.pchecksum;
            Logger.LogCyan( BundleChecksumMgr.Priority_txt );

            ResourceMgr.SetRemotePath(remoteUrl, remoteUrl2);


            // Either flag shows the upgrade frame instead of downloading; versionCheckOver stays
            // false, so Update stays idle.
            if( msg.response.needUpgrade || msg.response.mustUpgrade )
            {
                // show upgrade dialog
                VersionUpdateFrame.mustUpgrade = msg.response.mustUpgrade;
                VersionUpdateFrame.needUpgrade = msg.response.needUpgrade;
                VersionUpdateFrame.url = msg.response.url;
                VersionUpdateFrame.serverText = msg.response.upgradeText;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.VersionUpdateFrame);
            }
            else
                StartDownload();
        }

        private void GamePrepare()
        {
            GuiAssetRegister.RegisterGuiFrameCommonAssetes();
            GUIFrameFact.BuildUndeadGUI();
            GUIFrameFact.BuildBundleGUI();
            DataSystem.DataSysFact.Build(App.Game.DataSysMgr);
            NetWork.HttpMsgFact.Build(App.HttpMgr.MsgMgr);
        }

        public void StartDownload()
        {
            // Resetting the flags and timer lets a second call start a fresh pass.
            versionCheckOver = true;
            downloadOver = false;
            timer = 0;
            // This runs before the wrapper is fetched. When no bundle is required, BundleLoadOver
            // switches to login inside this call, and the download view is closed by then.
            LoadChecksumAndStartDownloadedIfNecessary();

            BundleDownloadFrame frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BundleDownloadFrame) as BundleDownloadFrame;
            if( frame != null && frame.IsActive )
            {
                this.downloadWrapper = frame.Root.GetComponent<BundleDownloadFrameWapper>();
                this.downloadWrapper.StartDownloadBaseCheckSum();
            }
        }

        #region After Progress Bar

        public override void Update()
        {
            if( !versionCheckOver ) return;

            if( downloadOver )
            {
                // The short delay runs BundleLoadOver from Update rather than inside the download
                // callback. For example, at 60 fps deltaTime is about 0.0167, which is more than
                // 0.01, so the switch happens on the first Update after downloadOver is set.
                timer += Time.deltaTime;

                if( timer > 0.01f )
                {
                    downloadOver = false;
                    this.BundleLoadOver();
                }
            }
            else if( downloadWrapper != null )
            {
                // Progress is refreshed every frame from the set count and the behaviour's Process
                // value.
                this.downloadWrapper.SetNowNum( downloadedBundles.Count, GetDownloadBehaviour().Process );
            }
        }

        public override void Exit()
        {
            // Hiding the frame here is why StartDownload sees it inactive after an immediate
            // switch to login.
            App.Game.GUIFrameMgr.DeActive( (int)GameFrameID.BundleDownloadFrame, false );
        }

        /// <summary>
        /// Loads one module's server checksum text into that module's checksum data.
        /// </summary>
        private static void LoadChecksum( string txtFile,BundleCheckModule module)
        {
            BundleChecksumData basicChecksum = App.BundleChecksumMgr.GetChecksumData( module );
            basicChecksum.SetServerChecksumDic( txtFile );
        }

        private void LoadChecksumAndStartDownloadedIfNecessary()
        {
            LoadChecksum( BundleChecksumMgr.BaseChecksum_txt, BundleCheckModule.eBasic );
            LoadChecksum( BundleChecksumMgr.Priority_txt, BundleCheckModule.ePriority );
            // Both modules must be loaded before the checksum manager is asked which bundles are
            // needed.
            List<ChecksumData> bundls = App.BundleChecksumMgr.ComputeNeedDownLoadBundles();
            downloadedBundles.Clear(); // 每次重置
            DownloadBehaviour dlBehaviour = GetDownloadBehaviour();

            // The DownloadBehaviour lives on App.MainGo across passes, so tasks queued by an
            // earlier pass are dropped first.
            dlBehaviour.Clear();

            StringBuilder sb = new StringBuilder();

            foreach( ChecksumData data in bundls)
            {
                // A bundle with priority 3 goes to OnRequiredBundleDownloaded and is listed in the
                // total info text. A bundle with priority 10 downloads with OnBundleDownloaded and
                // does not hold up login.
                if ( data.priority <= 9 )
                {
                    sb.Append(data);
                    sb.Append("          ");
                    dlBehaviour.AddTask( data, this.OnRequiredBundleDownloaded, true, true );
                }
                else
                    dlBehaviour.AddTask( data, this.OnBundleDownloaded, false, false );
            }

            // 下载同等优先级和优先级高于它的。
            requiredCount = dlBehaviour.GetRequiredTasksCount( 9 );

            // With nothing required, the state goes straight to login; background tasks stay
            // queued on the behaviour.
            if ( requiredCount == 0 ) 
            {
                this.BundleLoadOver();
                return;
            }

            BundleDownloadFrame downloadFrame = App.Game.GUIFrameMgr.GetFrame( (int)GameFrameID.BundleDownloadFrame ) as BundleDownloadFrame;
            // The total is set on the frame here, before StartDownload fetches the wrapper.
            downloadFrame.CallWapperFunction( "SetTotal", requiredCount );
            Logger.Log( "Start download new bundles, bunlde number: " + requiredCount );

            downloadFrame.Root.GetComponent<BundleDownloadFrameWapper>().SetTotalInfo( sb.ToString() );
        }

        private void OnRequiredBundleDownloaded( WWW www, bool canCache )
        {
            // Completion is keyed by file name. For example, with requiredCount 3, the third
            // distinct file name sets downloadOver.
            string fName = Path.GetFileName( www.url );
            Logger.Log("Download required bundle : " + fName);
            downloadedBundles.Add( fName );
            if( requiredCount == 0 )
            {
                downloadOver = true;
            }
            else if( requiredCount == downloadedBundles.Count )
            {
                downloadOver = true;
            }

            if( downloadWrapper != null )
            {
                this.downloadWrapper.SetNowNum( downloadedBundles.Count, GetDownloadBehaviour().Process );
                if (downloadOver)
                {
                    // This only notifies the view; the state switch happens later in Update.
                    downloadWrapper.BundleDownloadFinish();
                }
            }
        }

        private void OnBundleDownloaded( WWW www, bool canCache )
        {
            Logger.LogGreen( "load bundle : " + www.url );
            // Only downloads reported as cacheable are recorded as local bundles.
            if ( canCache )
                App.BundleChecksumMgr.AddLocalBundles( www );
        }

        /// <summary>
        /// Reached from Update after the required downloads, or directly when none are required. It
        /// builds the global UI, keeps the screen awake, loads the local account config and
        /// switches to login.
        /// </summary>
        public void BundleLoadOver()
        {
            TalkingDataAppCpaSender.Init();
            GUIFrameFact.BuildGlobalUI();

            App.Game.GUIFrameMgr.InitAssetBarUI();
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            DataSystem.DataSysLocalAccount dataSys = App.Game.DataSysMgr.GetDataSys( DataSystem.DataSysID.DS_LOCAL_ACCOUNT ) as DataSystem.DataSysLocalAccount;
            dataSys.TryInitLocalConfig();
            // 一切资源初始化完毕后 创建登陆界面
            LoginStateParam param = new LoginStateParam();
            // Replaces the "Login" scene that the LoginStateParam constructor sets with null.
            param.Scene = null;
            App.Game.GameStateMgr.SwitchTo( GameStateID.ST_LOGIN, param, true );
        }

        public static DownloadBehaviour GetDownloadBehaviour()
        {
            // Reuses the component on App.MainGo and adds it on first use, so every caller shares
            // one download queue.
            DownloadBehaviour dlBehaviour = App.MainGo.GetComponent<DownloadBehaviour>();
            if( dlBehaviour == null )
                dlBehaviour = App.MainGo.AddComponent<DownloadBehaviour>();
            return dlBehaviour;
        }
        #endregion

    }
}
