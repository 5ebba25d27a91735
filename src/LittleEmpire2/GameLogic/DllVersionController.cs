/*
 * Obtains the bytes of the two code DLLs, BattleEngine and GameLogic, and tells CodeUpdateManager
 * through AllDllReady and GetDllBytes when both are cached. LaunchDllLoadprocess reads the cached
 * server-list response and, for each DLL, either uses a local copy or downloads it. The local copy
 * is the bundled Resources asset when no version is recorded, otherwise the file saved on disk,
 * with a download as fallback when that file is missing. Downloaded bytes are saved reversed on
 * disk, and the server's version number is then stored in PlayerPrefs as "<Dev>=<n>". Each path
 * ends by caching the bytes and raising a per-DLL ready flag, and Update combines the two flags.
 */
using UnityEngine;
using System.Collections;
using System;
using LittleEmpire2.BuildIn.UI;
using LittleEmpire2.Deployment;
using System.IO;

namespace LittleEmpire2.GameLogic
{

    public class DllVersionController : SingletonMonoBehavior<DllVersionController>
    {
        /// <summary>
        /// PlayerPrefs keys holding each DLL's version text.
        /// </summary>
        private const string engineDllVersionName = "EngineDll";
        private const string logicDllVersionName = "LogicDll";
        /// <summary>
        /// Base names used both for the Resources asset and for the file saved on disk, which adds
        /// ".bytes".
        /// </summary>
        private const string engineDllFileName = "LBE";
        private const string logicDllFileName = "LGC";


        /// <summary>
        /// Raised once per DLL by DownloadDllReady and never cleared.
        /// </summary>
        private bool isBattleEngineDllReady;
        private bool isGameLogicDllReady;
        private GamePathMgr pathMgr = new GamePathMgr();

        private byte[] engineDllBytes;
        private byte[] logicDllBytes;

        /// <summary>
        /// Set by Update once both flags are up, so it can lag the second flag by a frame; it stays
        /// true afterwards.
        /// </summary>
        private bool allDllIsReady = false;

        protected override void Awake()
        {
            base.Awake();

            pathMgr.InitRecordPath();
        }


        
        /// <summary>
        /// Returns null for a DLL that has not been cached yet and for any other DllType.
        /// </summary>
        public byte[] GetDllBytes(DllType type)
        {
            if (type == DllType.BattleEngine)
            {
                return engineDllBytes;
            }
            else if (type == DllType.GameLogic)
            {
                return logicDllBytes;
            }

            return null;

        }

        private void Update()
        {

            if (isBattleEngineDllReady && isGameLogicDllReady)
            {
                allDllIsReady = true;
            }
        }

        /// <summary>
        /// Launchs the dll load process. just call when ServerList message came
        /// </summary>
        public void LaunchDllLoadprocess()
        {
            // Must run after the server-list response is cached; the two loads start independently
            // and may finish in different frames.
            rpc.PBGetServerListMessage2.PBResponse res = ChannelLoginController.CachedGetServerListMessageRespone.response;

            StartLoadDll(DllType.BattleEngine, res.battleEngineDllVersionSpecified, res.battleEngineUrl);
            StartLoadDll(DllType.GameLogic, res.gameLogicDllVersionSpecified, res.gameLogicUrl);

        }

        private void StartLoadDll(DllType type, bool needDownLoadFromServer, string remotePath)
        {

            // When the response does not flag this DLL, no download is made unless the disk copy
            // is missing.
            if (!needDownLoadFromServer)
            {
                //means its a newest version code path

                if (GetDllVersionOnDisk(type) == 0)
                {
                    // A recorded version of 0 covers three cases: nothing stored, a changed Dev
                    // prefix, or a reset by ResetDllVersion. In all of them the bundled Resources
                    // copy is used.
                    RefreshCachedDllBytes(type, LoadDllFromResources(type));
                    DownloadDllReady(type);
                }
                else
                {
                    byte[] localBytes = GetLocalDiskDllBytes(type);

                    // GetLocalDiskDllBytes returns null when the file is absent or could not be
                    // read.
                    if (localBytes == null)
                    {
                        Debug.LogError("local file damaged");
                        //fall back to download mode
                        StartCoroutine(StartDownloadDll(type, remotePath));
                    }
                    else
                    {

                        RefreshCachedDllBytes(type, localBytes);
                        DownloadDllReady(type);
                    }
                }

                return;
            }

            StartCoroutine(StartDownloadDll(type, remotePath));
        }

        public IEnumerator StartDownloadDll(DllType type, string remotePath)
        {
            string codeDllUrl = ChannelLoginController.CachedGetServerListMessageRespone.response.bundleUrl;

            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    codeDllUrl += "iphone";
                    break;
                case RuntimePlatform.Android:
                    codeDllUrl += "android";
                    break;
                default:
                    codeDllUrl += "webplayer";
                    break;
            }


            // If the login background is found, it is shown with a localized connecting message
            // while the download runs.
            GameObject backObj = GameObject.Find("LoginBackground");
            if(backObj!=null){
                backObj.SetActive(true);
                GameObject labelGo = backObj.transform.FindChild("connecting/Label").gameObject;
                UISprite bg = labelGo.GetComponentInChildren<UISprite>();
                bg.enabled=true;
                UILabel buildingLabel = labelGo.GetComponent<UILabel>();
                buildingLabel.text = MultilanguageMgr.GetMutiText("text_1469");

            }

            string dllRemoteFileFullPath = remotePath;
            Logger.LogGreen("start download:" + dllRemoteFileFullPath);
            WWW www = new WWW(dllRemoteFileFullPath);
            // The coroutine resumes once the WWW request has finished.
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                UI.UICommon.ShowToast(MultilanguageMgr.GetMutiText("www_error_download_res"), 0.0f);
                // On error, a new coroutine retries the same URL at once, with no limit, and this
                // DLL's ready flag stays down until an attempt succeeds.
                StartCoroutine(StartDownloadDll(type, remotePath));
            }
            else
            {
                // The bytes are cached and marked ready even if the disk save fails, since
                // SaveDllToDisk catches its own exceptions; only the stored version is held back
                // then.
                RefreshCachedDllBytes(type, www.bytes);
                SaveDllToDisk(type, www.bytes);
                DownloadDllReady(type);
            }

        }

        /// <summary>
        /// Saves the dll to disk. success to download, then call here to save
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="bytes">Bytes.</param>
        private void SaveDllToDisk(DllType type, byte[] bytes)
        {

            //handle _if file write exception and update dllversion at the same time!_
            bool hasException = false;

            // The same path is read back by GetLocalDiskDllBytes.
            string filePath = pathMgr.GetLocalDataPath() + GetDllFileSubPath(type);

            FileStream fs = null;
            try
            {
                if (File.Exists(filePath))
                {
                    // An existing file is truncated so that a shorter DLL leaves no old trailing
                    // bytes behind.
                    fs = new FileStream(filePath, FileMode.Truncate);
                }
                else
                {

                    fs = new FileStream(filePath, FileMode.OpenOrCreate);
                }

                byte[] compressRet = new byte[bytes.Length];
                bytes.CopyTo(compressRet, 0);
                // The bytes are reversed on a copy, leaving the caller's array, which is also the
                // cached one, untouched; GetLocalDiskDllBytes reverses them back.
                Array.Reverse(compressRet);
                fs.Write(compressRet, 0, compressRet.Length);
                fs.Flush();

            }
            catch (System.Exception e)
            {

                hasException = true;
                Logger.LogError("Save Local Dll Exception: " + e.Message + " " + e.StackTrace);
            }
            finally
            {

                if (fs != null)
                {
                    fs.Close();
                }

                // The version is stored only after a write without exception, so a failed write
                // keeps the older version record.
                if (!hasException)
                {
                    UpdateRemoteDllVersionToDisk(type);
                }
            }
        }

        private byte[] GetLocalDiskDllBytes(DllType type)
        {
            Logger.LogCyan("load dll form local disk, type:" + type);
            string filePath = pathMgr.GetLocalDataPath() + GetDllFileSubPath(type);
            if (!File.Exists(filePath))
            {
                return null;
            }

            FileStream fs = null;

            byte[] bytes = null;
            try
            {
                fs = new FileStream(filePath, FileMode.OpenOrCreate);
                bytes = new byte[fs.Length];
                fs.Read(bytes, 0, (int)fs.Length);
                fs.Flush();

            }
            catch (System.Exception e)
            {

                Logger.LogError("Get Local Dll Exception: " + e.Message + " " + e.StackTrace);
                bytes = null;

            }
            finally
            {

                if (fs != null)
                {
                    fs.Close();
                }

            }

            // Undoes the reversal applied by SaveDllToDisk.
            if (bytes != null)
            {

                Array.Reverse(bytes);
            }

            return bytes;

        }

        public bool AllDllReady()
        {
            return allDllIsReady;
        }

        //for now is the first time code load
        public byte[] LoadDllFromResources(DllType type)
        {
            Logger.LogYellow("Load Dll From Resources Folder, type:" + type);
            TextAsset bytesObject = Resources.Load(GetDllFileName(type), typeof(TextAsset)) as TextAsset;

            return bytesObject.bytes;
        }

        public string GetDllFileSubPath(DllType type)
        {
            // For GameLogic this yields "/LGC.bytes", which is appended to the local data path.
            return "/" + GetDllFileName(type) + ".bytes";
        }

        public string GetDllFileName(DllType type)
        {
            // Any other DllType yields an empty name.
            string fileName = string.Empty;
            if (type == DllType.BattleEngine)
            {
                fileName = engineDllFileName;

            }
            else if (type == DllType.GameLogic)
            {
                fileName = logicDllFileName;
            }
            return fileName;
        }
        public void RefreshCachedDllBytes(DllType type, byte[] bytes)
        {
            if (type == DllType.BattleEngine)
            {
                engineDllBytes = bytes;
            }
            else if (type == DllType.GameLogic)
            {
                logicDllBytes = bytes;
            }
        }

        public void DownloadDllReady(DllType type)
        {
            if (type == DllType.BattleEngine)
            {
                this.isBattleEngineDllReady = true;
            }
            else if (type == DllType.GameLogic)
            {
                this.isGameLogicDllReady = true;
            }
        }

        public void UpdateRemoteDllVersionToDisk(DllType type)
        {
            // Reads the version numbers from the same cached response that LaunchDllLoadprocess
            // used.
            rpc.PBGetServerListMessage2.PBResponse res = ChannelLoginController.CachedGetServerListMessageRespone.response;

            if (type == DllType.BattleEngine)
            {
                SaveEngineVersion(res.battleEngineDllVersion);
            }
            else if (type == DllType.GameLogic)
            {
                SaveLogicVersion(res.gameLogicDllVersion);
            }
        }

        /// <summary>
        /// Storing 0 writes "&lt;Dev&gt;=0", which ParseVersion reads as 0, so the next
        /// StartLoadDll without a download falls back to the Resources copy.
        /// </summary>
        public void ResetDllVersion(DllType type)
        {
            if (type == DllType.BattleEngine)
            {
                SaveEngineVersion(0);
            }
            else if (type == DllType.GameLogic)
            {
                SaveLogicVersion(0);
            }
        }


        /// <summary>
        /// Fills the outgoing request with the versions recorded on this device, using 0 where no
        /// valid record exists.
        /// </summary>
        public void ReadCurrentDllVersionsToRequest(rpc.PBGetServerListMessage2.PBRequest request)
        {

            request.battleEngineDllVersion = GetDllVersionOnDisk(DllType.BattleEngine);
            request.gameLogicDllVersion = GetDllVersionOnDisk(DllType.GameLogic);


            Logger.LogCyan("local battleEngineDllVersion:" + request.battleEngineDllVersion + "  gameLogicDllVersion:" + request.gameLogicDllVersion);
        }

        /// <summary>
        /// error return 0
        /// </summary>
        /// <returns>The engineDllVersion on disk.</returns>
        private int GetDllVersionOnDisk(DllType type)
        {

            string versionText = string.Empty;
            // PlayerPrefs.GetString yields an empty string for a missing key, which ParseVersion
            // maps to 0.
            if (type == DllType.BattleEngine)
                versionText = PlayerPrefs.GetString(engineDllVersionName);
            else if (type == DllType.GameLogic)
                versionText = PlayerPrefs.GetString(logicDllVersionName);

            return ParseVersion(versionText);

        }

        /// <summary>
        /// Parses the version text
        /// _result zero: 'Default', from Resources, or _empty string, or format not match_
        /// _result result greater than zero: normal, from code storage on disk_
        /// </summary>
        /// <returns>The version.</returns>
        /// <param name="dllVersionText">Battle engine version text.</param>
        private int ParseVersion(string dllVersionText)
        {

            // Text without '=' splits into one part and gives 0; text with more than one '=' also
            // gives 0.
            string[] a_b_c = dllVersionText.Split('=');

            if (a_b_c.Length != 2)
            {
                return 0;
            }

            string aText = a_b_c[0];
            string cText = a_b_c[1];

            // Versions recorded under a different Dev value are ignored, so a client whose Dev
            // value changes starts again from 0.
            if (!DeployManager.Client.Version.Dev.Equals(aText))
            {
                return 0;
            }

            // A non-numeric suffix makes int.Parse throw rather than return 0.
            return int.Parse(cText);
        }


        private void SaveEngineVersion(int dllVersion)
        {
            string versionText = GetTotalVersionText(dllVersion);
            Logger.LogCyan("SaveEngineVersion: " + versionText);
            PlayerPrefs.SetString(DllVersionController.engineDllVersionName, versionText);
        }



        private void SaveLogicVersion(int dllVersion)
        {
            string versionText = GetTotalVersionText(dllVersion);
            Logger.LogCyan("SaveLogicVersion: " + versionText);
            PlayerPrefs.SetString(DllVersionController.logicDllVersionName, versionText);
        }

        /// <summary>
        /// Gets the total version text in format 'Dev=0'
        /// </summary>
        /// <returns>The total version text.</returns>
        /// <param name="dllVersion">Dll version.</param>
        private string GetTotalVersionText(int dllVersion)
        {

            // For version 7 this yields the Dev value followed by "=7", which ParseVersion splits
            // back into those two parts.
            return DeployManager.Client.Version.Dev + "=" + dllVersion.ToString();

        }

    }

}
