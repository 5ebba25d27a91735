/*
 * Lazily created singleton that derives storage directories under Application.persistentDataPath
 * (Users, GameCache and Lang) and builds per-user and cache file paths from them. Per-user folders
 * are named "<accountID>@<serverID>" under Users. The constructor creates only the cache
 * directory; user and language directories exist only after their Create...IfNone method runs. The
 * current-user paths look up the local account data system through App.Game on every read, so they
 * return null when that system is absent.
 */
using System;
using System.IO;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.Storage
{
    public class StorageConfig
    {
        /// <summary>
        /// Null until the first read of Instance, which builds it.
        /// </summary>
        static StorageConfig config;

        string rootPath;
        string usersPath;
        string cachePath;
        string languagePath;

        /// <summary>
        /// Private, so Instance is the only way to get one. Building it logs the root path and
        /// creates GameCache if it is missing.
        /// </summary>
        StorageConfig()
        {
            rootPath = Application.persistentDataPath;
            usersPath = Path.Combine(rootPath, "Users");
            cachePath = Path.Combine(rootPath, "GameCache");
            languagePath = Path.Combine(rootPath, "Lang");

            Logger.Log("Persist data path: " + rootPath);

            CreateCachePathIfNone();
        }

        public static StorageConfig Instance
        {
            get
            {
                return config ?? (config = new StorageConfig());
            }
        }

        /// <summary>
        /// root path
        /// </summary>
        public string RootPath
        {
            get
            {
                return rootPath;
            }
        }

        /// <summary>
        /// Cache Path
        /// Such as : /Library/Cache/GameCache
        /// </summary>
        public string CachePath
        {
            get
            {
                return cachePath;
            }
        }

        /// <summary>
        /// language data path
        /// </summary>
        public string LanguagePath
        {
            get
            {
                return languagePath;
            }
        }

        public string GetUserFolderName(DataSysLocalAccount account)
        {
            return GetUserFolderNameByIDs(account.GetLastLoginedAccountID(), account.GetLastLoginServerID());
        }

        /// <summary>
        /// For example, id 42 and serverID 3 give &lt;persistentDataPath&gt;/Users/42@3.
        /// </summary>
        public string GetUserFolderNameByIDs(long id, int serverID)
        {
            return Path.Combine(usersPath, id.ToString() + "@" + serverID.ToString());
        }

        /// <summary>
        /// The mail and alliance report files sit directly inside that per-user folder.
        /// </summary>
        public string GetUserMailFilePath(long id, int serverID)
        {
            return Path.Combine(GetUserFolderNameByIDs(id, serverID), "MailCollection.cson");
        }

        public string GetUserAllianceReportFilePath(long id, int serverID)
        {
            return Path.Combine(GetUserFolderNameByIDs(id, serverID), "AllianceReport.cson");
        }

        public string GetCachePathOfFileName(string fileName)
        {
            return Path.Combine(cachePath, fileName);
        }

        public static bool IsCacheAudioFile(string path)
        {
            var fileName = Path.GetFileName(path);
            // Both the prefix and the ".au" extension must match. "L_Audio-" names do not start
            // with "Audio-", so local and remote audio files never match each other's test.
            return fileName.StartsWith("Audio-") && fileName.EndsWith(".au");
        }

        public static bool IsCacheLocalAudioFile(string path)
        {
            var fileName = Path.GetFileName(path);
            return fileName.StartsWith("L_Audio-") && fileName.EndsWith(".au");
        }

        public string GetCachePathOfAudioID(long id)
        {
            // The format pads the ID to at least nine digits, so 42 gives "Audio-000000042.au";
            // longer IDs keep all their digits.
            return GetCachePathOfFileName(string.Format("Audio-{0:000000000}.au", id));
        }

        public string GetLocalCachePathOfAudioID(long id)
        {
            return GetCachePathOfFileName(string.Format("L_Audio-{0:000000000}.au", id));
        }

        /// <summary>
        /// 取得当前用户数据目录的路径（如果当前用户未登录，则会为null）
        /// </summary>
        public string CurrentUserPath
        {
            get
            {
                string path = null;
                // The as-cast yields null when the data system is missing or of another type,
                // which makes the result null.
                var dsysAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as LittleEmpire2.GameLogic.DataSystem.DataSysLocalAccount;
                if (dsysAccount != null)
                {
                    var username = GetUserFolderName(dsysAccount);
                    // GetUserFolderName already returns an absolute path under usersPath, and
                    // Path.Combine returns an absolute second argument unchanged, so path equals
                    // that folder.
                    path = Path.Combine(usersPath, username);
                }
                else
                {
                    Logger.Log("[StorageConfig] Null account detected when trying to get CurrentUserPath.");
                }
                return path;
            }
        }

        public string CurrentUserAdventureStatusCachePath
        {
            get
            {
                // Requires a local account: with none, CurrentUserPath is null and Path.Combine
                // throws ArgumentNullException.
                return Path.Combine(CurrentUserPath, "AdventureStatusCache.s11n");
            }
        }

        public string CurrentLocalAccountCachePath
        {
            get
            {
                string path = null;
                var dsysAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as LittleEmpire2.GameLogic.DataSystem.DataSysLocalAccount;
                if (dsysAccount != null)
                {
                    // Plain concatenation adds no separator, so the record path must already end
                    // with one to place "local.data" inside that folder.
                    path = dsysAccount.GetLocalRecordPath() + "local.data";
                }
                else
                {
                    Logger.Log("[StorageConfig] Null account detected when trying to get CurrentUserPath.");
                }
                return path;
            }
        }

        public void CreateCurrentUserPathIfNone()
        {
            // With no account the path is null; Directory.CreateDirectory then throws
            // ArgumentNullException, which the IOException handler does not catch.
            CreatePathIfNone(CurrentUserPath);
        }

        public void CreateCachePathIfNone()
        {
            CreatePathIfNone(cachePath);
        }

        public void CreateLangPathIfNone()
        {
            CreatePathIfNone(languagePath);
        }

        /// <summary>
        /// Only IOException is caught and logged; other exceptions, such as
        /// UnauthorizedAccessException, reach the caller.
        /// </summary>
        void CreatePathIfNone(string directoryName)
        {
            try
            {
                if (!Directory.Exists(directoryName))
                {
                    // Creates any missing parent directories as well, so one call builds the whole
                    // chain.
                    Directory.CreateDirectory(directoryName);
                } 
            }
            catch (IOException e)
            {
                Logger.LogWarning("Failed to create path: " + directoryName + ", message: " + e.Message);
            }
        }
    }
}
