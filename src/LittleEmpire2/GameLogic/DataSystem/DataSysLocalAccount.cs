/*
 * Manages the local login state: the server list and per-server user info received from the
 * network, the accounts remembered on this device, the last-login ids in PlayerPrefs, and
 * configuration tables cached on disk. The constructor sets the record directory, and every file
 * method here uses it. Account edits change localAcounts in memory. Some methods then persist it
 * through SaveLocalRecordData, which hands the whole dictionary to LocalAccountInfoItem, while
 * others leave saving to the caller. Configuration tables are serialized into files in the same
 * directory, and their versions are tracked, with -1 meaning no usable local copy.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using view;
using config;
using com.zenmera.ralrorex;
using LBE;


namespace LittleEmpire2.GameLogic.DataSystem
{
	public class DataSysLocalAccount : DataSys
	{

		public int SuggestServerId;//系统推荐服务器id
		public int CurrentSelectServerID;//当前准备登陆的服务器id
		public long CurrentAccountID;//当前登陆的账户Account id
		/// <summary>
		/// ClearCachedAccountData sets this to -1.
		/// </summary>
		public int LoginCachedServerId;
		public view.PBViewUserAccount FoundLocalAccount;
		/// <summary>
		/// These three fields are static, so every instance shares them.
		/// </summary>
		public static string UC_CD_KEY;
		public static UserLoginState eLoginState;
		public static bool IncludeConfSwitch = false;
		
		
		public DataSysLocalAccount(int id)
			: base(id)
		{
			// The record path must be set, and its directory created, before any of the load, save
			// or delete methods run.
			InitRecordPath();
		}

		public void ClearCachedAccountData()
		{
			// Resets only the cached login fields; localAcounts and the saved file are not
			// changed.
			AutoGenerateAccountNewPassword = string.Empty;
			LoginCachedEmail = string.Empty;
			LoginCachedPassword = string.Empty;
			LoginCachedServerId = -1;
		}

		//获得记录中心的本地路径
		public string GetLocalRecordPath()
		{
			return localRecordPath;
		}
		//判断服务器是否在维护中
		public bool IsServerMaintain(int serverId)
		{
			// A server missing from serverLists is treated as under maintenance, and a known
			// server only when its status is -1.
			if (serverLists.ContainsKey(serverId))
			{
				return -1 == serverLists[serverId].status;
			}
			return true;
		}

		//通过ServerID来改变http片端的URL
		public void ChangeURLbyServerID(int serverID)
		{
			if (!serverLists.ContainsKey(serverID))
			{
				// For an unknown id the HTTP URL is left unchanged and only an error is logged.
				Logger.LogError("ChangeURLbyServerID error: no target ip store in local data, serverID:" + serverID);
				return;
			}
			string serverURL = serverLists[serverID].url;
			App.HttpMgr.ChangeServerURL(serverURL);
			Logger.Log("ChangeServerURL to:" + serverURL);
		}

		public void ChangeAccountPassword(string email, string password)
		{
			// Every stored account with a matching email gets the new password, and then the whole
			// dictionary is saved.
			foreach (PBViewUserAccount account in localAcounts.Values)
			{
				if (email.Equals(account.email))
				{
					account.password = password;
				}
			}
			SaveLocalRecordData();
		}

		public void UpdateAccount(long accountId, int lastLoginServerId, string lastUserName)
		{
			// Changes every account with this id, then saves the whole dictionary.
			foreach (PBViewUserAccount account in localAcounts.Values)
			{
				if (accountId == account.id)
				{
					account.lastServerId = lastLoginServerId;
					account.lastUserName = lastUserName;
				}
			}
			SaveLocalRecordData();
		}

		//用于缓存全部的Server
		public Dictionary<int, view.PBViewServer> serverLists = new Dictionary<int, view.PBViewServer>();
		/// <summary>
		/// Keyed by serverIdInt and rebuilt by UpdateCurrentAccountServerUserInfo.
		/// </summary>
		public Dictionary<int, view.PBViewUserServerInfo> serverUserInfoLists = new Dictionary<int, view.PBViewUserServerInfo>();
		public Dictionary<int, view.PBViewTimeZone> zoneInfoDic = new Dictionary<int, view.PBViewTimeZone>();
		//登陆过角色的服务器缓存
		public List<int> lastLoginedServers = new List<int>();

		// Re-generated password for auto-generated accounts upon changing password.
		public string AutoGenerateAccountNewPassword = String.Empty;

		public string LoginCachedEmail = String.Empty;
		public string LoginCachedPassword = String.Empty;

		public string LoginCachedUserName = String.Empty;

		//初始化服务器列表
		public void InitServerList(System.Collections.Generic.List<PBViewServer> list)
		{
			// The list is rebuilt from scratch, and for a duplicate serverId the last entry in the
			// list wins.
			serverLists.Clear();

			foreach (PBViewServer server in list)
			{
				if (serverLists.ContainsKey(server.serverId))
				{
					serverLists[server.serverId] = server;
				}
				else
				{
					serverLists.Add(server.serverId, server);
				}
			}
		}

		//用来刷新玩家的服务器列表
		public void UpdateCurrentAccountServerUserInfo(System.Collections.Generic.List<PBViewUserServerInfo> serverUserList)
		{
			// Rebuilt from scratch the same way, and a duplicate serverIdInt keeps the last entry.
			serverUserInfoLists.Clear();

			foreach (PBViewUserServerInfo server in serverUserList)
			{
				if (serverUserInfoLists.ContainsKey(server.serverIdInt))
				{
					serverUserInfoLists[server.serverIdInt] = server;
				}
				else
				{
					serverUserInfoLists.Add(server.serverIdInt, server);
				}
			}
		}
		//通过ID来返回玩家的服务器信息
		public view.PBViewUserServerInfo GetServerUserInfoByServerID(int id)
		{
			if (serverUserInfoLists.ContainsKey(id))
			{
				return serverUserInfoLists[id];
			}
			return null;
		}
		//更改服务器用户信息的用户名
		public void ChangeServerUserName(int id, string name)
		{
			if (serverUserInfoLists.ContainsKey(id))
			{
				// Changes only the in-memory info; nothing is saved.
				serverUserInfoLists[id].userName = name;
			}
		}
		//给玩家服务器角色界面使用的，从本地查ID对应名字的时候用，如果没有找到则返回未知服务器
		public string GetServerNameByID(int id)
		{
			Logger.Log("GetServerNameByID:" + id);
			if (serverLists.ContainsKey(id))
			{
				return serverLists[id].name;
			}
			return MultilanguageMgr.GetMutiText("text_1480");//未知服务器
		}
		//帐号账密正确，用服务器反馈的角色列表去刷新本地的账户信息（刷新deviceLogin界面）
		public void UpdataLocalAccountsByUserServerList(System.Collections.Generic.List<view.PBViewUserServerInfo> userLoginedServerList, PBViewUserAccount serverPassedAccount, string email, string password)
		{
			// The per-server info is replaced first, and then the local account record is made to
			// match the server's answer.
			UpdateCurrentAccountServerUserInfo(userLoginedServerList);

			foreach (PBViewUserServerInfo temp in userLoginedServerList)
			{
				// Every pass looks up the same serverPassedAccount id. The first pass adds the
				// account if it is missing. Later passes find it and, when a password is given,
				// change it through ChangeAccountPassword, which saves each time. With an empty
				// server list no account is added.
				PBViewUserAccount searchedAccountInfo = GetLocalAccountByID(serverPassedAccount.id);

				if (searchedAccountInfo == null)
				{
					PBViewUserAccount accountTempInfo = new PBViewUserAccount();
					accountTempInfo.id = serverPassedAccount.id;

                    // The email reported by the server wins. The email passed in is used only when
                    // the server's email is empty.
                    if (String.IsNullOrEmpty(temp.email) && !String.IsNullOrEmpty(email))
					{
                        accountTempInfo.email = email;
					}
					else if (!String.IsNullOrEmpty(temp.email))
					{
						accountTempInfo.email = temp.email;
					}

					if (!String.IsNullOrEmpty(password))
					{
                        accountTempInfo.password = password;
					}

					localAcounts.Add(serverPassedAccount.id, accountTempInfo);
				}
				else if (!String.IsNullOrEmpty(password))
				{
					ChangeAccountPassword(searchedAccountInfo.email, password);
					Logger.Log("change account password");
				}
			}

			SaveLocalRecordData();
		}

		public void ChangeAccountLastLoginServerId(long accountId, int serverId)
		{
			// Changes memory only; the caller must call SaveLocalRecordData to persist it.
			if (localAcounts.ContainsKey(accountId))
			{
				localAcounts[accountId].lastServerId = serverId;
			}
		}

		public void AddOrRefreshLocalAccount(view.PBViewUserAccount accountInfo, string pass = null)
		{
			if (localAcounts.ContainsKey(accountInfo.id))
			{
				// An empty pass keeps the stored password, because the incoming view replaces the
				// stored object as a whole.
				if (string.IsNullOrEmpty(pass))
				{
					accountInfo.password = localAcounts[accountInfo.id].password;
				}
				else
				{
					accountInfo.password = pass;
				}

				localAcounts[accountInfo.id] = accountInfo;
			}
			else
			{
				// A new account gets pass only when it is non-empty. Neither branch saves to disk.
				localAcounts.Add(accountInfo.id, accountInfo);
				if (!string.IsNullOrEmpty(pass))
				{
					localAcounts[accountInfo.id].password = pass;
				}
			}
		}

		public void RefreshCurrentAccountLastLoginedInfo(int serverId, string userName)
		{
			// The current account is taken from the PlayerPrefs last-login id, not from
			// CurrentAccountID.
			long currentLoginAccountId = GetLastLoginedAccountID();

			if (localAcounts.ContainsKey(currentLoginAccountId))
			{
				localAcounts[currentLoginAccountId].lastServerId = serverId;
				localAcounts[currentLoginAccountId].lastUserName = userName;
			}
		}

		public view.PBViewUserAccount GetLocalAccountByEmail(string email)
		{
			foreach (view.PBViewUserAccount account in localAcounts.Values)
			{
				// Returns the first stored account whose email matches, or null.
				if (account.email.Equals(email))
				{
					return account;
				}
			}


            return null;
        }

		public view.PBViewUserAccount GetLocalAccountByID(long accountId)
		{
			if (localAcounts.ContainsKey(accountId))
			{
				return localAcounts[accountId];
			}
			return null;
		}

		public view.PBViewUserAccount GetLastLoginUserAccount()
		{
			Logger.Log("Last Logined email: " + GetLastLoginedAccountID() + "   last logined server id:" + GetLastLoginServerID());

            // Returns null when the last-login id has no local account, including before any
            // login.
            return GetLocalAccountByID(GetLastLoginedAccountID());
		}

		public void RemoveLocalAccount(long accountId)
		{
			if (localAcounts.ContainsKey(accountId))
			{
				localAcounts.Remove(accountId);
			}
		}


		/////////////////////////////////////////////////////      本地本机数据保存
		public const string LocalUserRecord_Subfolder = "record/";
		public const string LocalUserRecord_UserInfoData = "local.data";

		private string localRecordPath;

		public Dictionary<long, view.PBViewUserAccount> localAcounts = new Dictionary<long, view.PBViewUserAccount>();//用户本地账户列表
		//NameId: last logined account id
		private const string LastLoginedAccountIDName = "LastLoginedAccountID";
		private const string LastLoginedServerIDName = "LastLoginedServerID";

		public void InitRecordPath()
		{
			switch (Application.platform)
			{
				case RuntimePlatform.OSXEditor:
				case RuntimePlatform.OSXPlayer:
					// Desktop, web and other platforms use a res folder beside the data path,
					// while iPhone and Android use persistentDataPath.
					localRecordPath = Application.dataPath + "/../res/";
					break;
				case RuntimePlatform.WindowsEditor:
				case RuntimePlatform.WindowsPlayer:
					localRecordPath = Application.dataPath + "/../res/";
					break;
				case RuntimePlatform.OSXWebPlayer:
				case RuntimePlatform.WindowsWebPlayer:
					localRecordPath = Application.dataPath + "/../res/";
					break;
				case RuntimePlatform.IPhonePlayer:
					localRecordPath = Application.persistentDataPath + "/";
					break;
				case RuntimePlatform.Android:
					localRecordPath = Application.persistentDataPath + "/";
					break;
				default:
					localRecordPath = Application.dataPath + "/../res/";
					break;
			}

			// The path ends with "/", so the file names are appended to it directly.
			localRecordPath = localRecordPath + LocalUserRecord_Subfolder;


			
			if (!Directory.Exists(localRecordPath))
			{
				Directory.CreateDirectory(localRecordPath);
			}
		}


		//判断设备上有没有账户信息本地记录
		public bool HaveAccountInfoOnThisDevice()
		{
			// Returns true only when the directory has files and the account data file exists.
			string[] files = Directory.GetFiles(localRecordPath);
			if (files.Length == 0)
			{
				return false;
			}
			string dataFile = localRecordPath + LocalUserRecord_UserInfoData;
			if (!File.Exists(dataFile))
			{
				return false;
			}
			return true;
		}
		//读取本地账户信息记录
		public bool LoadLocalRecordData()
		{
			string dataFile = localRecordPath + LocalUserRecord_UserInfoData;
			if (!File.Exists(dataFile))
			{
				return false;
			}

			// The file check only controls whether loading happens; the accounts come from the
			// LocalAccountInfoItem singleton. An account with the same id overwrites the stored
			// one, so loading twice adds no duplicates.
			List<LocalAccountInfoItem.LocalAccItem> localItemlist = LocalAccountInfoItem.Instance.LocalAccountDic;

			foreach (LocalAccountInfoItem.LocalAccItem localItem in localItemlist)
			{
				view.PBViewUserAccount PBViewUserAccountTemp = new view.PBViewUserAccount();

				PBViewUserAccountTemp.id = localItem.Id;
				PBViewUserAccountTemp.email = localItem.Email;
				PBViewUserAccountTemp.password = localItem.Password;
				PBViewUserAccountTemp.reg_finished = localItem.RegFinished;
				PBViewUserAccountTemp.lastServerId = localItem.LastServerId;
				PBViewUserAccountTemp.lastServerName = localItem.LastServerName;
				PBViewUserAccountTemp.lastUserName = localItem.LastUserName;

				PBViewUserAccountTemp.deviceId = localItem.DeviceId;
                PBViewUserAccountTemp.channelName = localItem.ChannelName;
                PBViewUserAccountTemp.channelUserId = localItem.ChannelUserId;
                PBViewUserAccountTemp.deviceModel = localItem.DeviceModel;

				if (localAcounts.ContainsKey(localItem.Id))
				{
					localAcounts[localItem.Id] = PBViewUserAccountTemp;
				}
				else
				{
					localAcounts.Add(PBViewUserAccountTemp.id, PBViewUserAccountTemp);
				}
			}



			return true;
		}
		//存储本地账户数据
		public void SaveLocalRecordData()
		{
			// With no accounts nothing is written, and any earlier saved data stays as it was.
			if (localAcounts.Count == 0)
			{
				return;
			}
			LocalAccountInfoItem.Instance.UpdateDataToToLocalDisk(localAcounts);
		}

		public void RefreshEmailAfterRegFinished(string email, string pass)
		{
			long currentLoginAccountId = GetLastLoginedAccountID();
			if (localAcounts.ContainsKey(currentLoginAccountId))
			{
				// Marks the current account's registration as finished and stores its new email
				// and password, then saves.
				localAcounts[currentLoginAccountId].reg_finished = true;

				localAcounts[currentLoginAccountId].email = email;
				localAcounts[currentLoginAccountId].password = pass;
			}
			SaveLocalRecordData();
		}

		public void SetLastLoginedUserName(string name)
		{
			long currentLoginAccountId = GetLastLoginedAccountID();
			if (localAcounts.ContainsKey(currentLoginAccountId))
			{
				localAcounts[currentLoginAccountId].lastUserName = name;
			}
			SaveLocalRecordData();
		}

		//删除本地账户数据
		public void DeleteLocalRecordData()
		{
			string dataFile = localRecordPath + LocalUserRecord_UserInfoData;
			// Deletes only the file; localAcounts in memory is left as it is.
			File.Delete(dataFile);
		}







		/////////////////////////////////////////////////////      本机最后帐户登陆记录
		//获得最后成功登陆的游戏账户的AccountID，便于下一次登陆时默认使用该账户
		public long GetLastLoginedAccountID()
		{
			// PlayerPrefs.GetInt returns 0 for a key that was never set, so before any login this
			// returns 0.
			return PlayerPrefs.GetInt(DataSysLocalAccount.LastLoginedAccountIDName);
		}
		//设定最后成功登陆的游戏账户的AccountID
		public void SetLastLoginedAccountID(long key)
		{
			// The id is cast to int for PlayerPrefs, so only its low 32 bits are stored.
			PlayerPrefs.SetInt(DataSysLocalAccount.LastLoginedAccountIDName, (int)key);
		}

		public int GetLastLoginServerID()
		{
			return PlayerPrefs.GetInt(DataSysLocalAccount.LastLoginedServerIDName);
		}
		public void SetLastLoginServerID(int serverid)
		{
			PlayerPrefs.SetInt(DataSysLocalAccount.LastLoginedServerIDName, serverid);
		}







		/////////////////////////////////////////////////////      本机配置表数据
		private const string LocalConfigureData = "conf.data";
		private const string StringExtraConfigFileName = "string_extra_conf.data";
		/// <summary>
		/// -1 means no local copy was loaded or the last save failed.
		/// </summary>
		private int confVersion = -1;
		private int stringExtraConfVersion = -1;
		private DataModelSerializer serializer = new DataModelSerializer();
		private ConfigSerializer configSerializer = new ConfigSerializer();

		//保存配置表到本地
		private void SaveConfigureToFile(config.PBConf conf, string fileName)
		{
			string dataFile = localRecordPath + fileName;
			// The table is serialized into memory first, and the bytes are then written in one
			// call.
			MemoryStream stream = new MemoryStream(2048);
			configSerializer.Serialize(stream, conf);
			byte[] content = stream.ToArray();

			FileStream fs = null;
			try
			{
				if (File.Exists(dataFile))
				{
					// Truncate empties an existing file, so shorter new content leaves none of the
					// old bytes behind.
					fs = new FileStream(dataFile, FileMode.Truncate);
				}
				else
				{
					fs = new FileStream(dataFile, FileMode.OpenOrCreate);
				}

				fs.Write(content, 0, content.Length);
				fs.Flush();
			}
			catch (System.Exception)
			{
				// A write failure resets confVersion, whichever file was being written.
				SetConfVersionID(-1);
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
				}
			}
		}

		public void SaveConfigureToDisk(config.PBConf conf)
		{
			SaveConfigureToFile(conf, LocalConfigureData);
		}

		public void SetVersionAndSaveStringExtraConfig(config.PBConf conf)
		{
			Logger.LogYellow("Saving string extra configure w/ version: " + conf.strExtraVersion);
			// The version is recorded before the file is written, even if the write then fails.
			stringExtraConfVersion = conf.strExtraVersion;
			SaveConfigureToFile(conf, StringExtraConfigFileName);
		}

		//从本地读取配置表对象
		private config.PBConf LoadConfigureFromFile(string fileName)
		{
			string dataFile = localRecordPath + fileName;

			if (!File.Exists(dataFile))
			{
				return null;
			}

			FileStream fs = null;
			config.PBConf gameConfigure = null;
			try
			{
				fs = new FileStream(dataFile, FileMode.OpenOrCreate);
				// Reads the whole file into one buffer and deserializes it as a PBConf.
				byte[] temp = new byte[fs.Length];
				fs.Read(temp, 0, (int)fs.Length);
				MemoryStream stream = new MemoryStream(temp);
				gameConfigure = configSerializer.Deserialize(stream, null, typeof(config.PBConf)) as config.PBConf;
				fs.Flush();
			}
			catch (System.Exception ex)
			{
				// Any read or deserialize error is logged, and the method returns null, the same
				// as for a missing file.
				Logger.LogError("App Start Exception: " + ex.Message + " " + ex.StackTrace);
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
				}
			}
			return gameConfigure;
		}

		public PBConf LoadConfigure()
		{
			return LoadConfigureFromFile(LocalConfigureData);
		}

		public config.PBConf LoadStringExtraConfigure()
		{
			return LoadConfigureFromFile(StringExtraConfigFileName);
		}

		public void TryInitLocalConfig()
		{
			config.PBConf conf = LoadConfigure();

			if (conf == null)
			{
				// No file gives version -1. A config that throws in InitGameConfig is thrown away
				// and replaced with a fresh ConfigureMgr, again with version -1.
				confVersion = -1;
			}
			else
			{
				try
				{
					App.Game.ConfigureMgr.InitGameConfig(conf);
					confVersion = conf.version;
				}
				catch (Exception)
				{
					Logger.LogYellow("Init Conf fail, need to download new conf.");
					App.Game.ConfigureMgr = new ConfigureMgr();
					confVersion = -1;
				}
			}

			// The string extra config is loaded separately, so its failure does not affect the
			// main config version.
			PBConf strExtraConf = LoadStringExtraConfigure();
			if (strExtraConf == null)
			{
				stringExtraConfVersion = -1;
			}
			else
			{
				try
				{
					Logger.LogYellow("Initializing string extra from local w/ version: " + strExtraConf.strExtraVersion);
					MultilanguageMgr.PerformStringUpdateFromConfig(strExtraConf.strExtraConf);
					stringExtraConfVersion = strExtraConf.strExtraVersion;
				}
				catch (Exception)
				{
					Logger.LogWarning("Initializing local string extra config error.");
					stringExtraConfVersion = -1;
				}
			}
		}

		public int GetConfVersionID()
		{
			return confVersion;
		}

		public int GetStringExtraConfVersion()
		{
			return stringExtraConfVersion;
		}

		public void SetConfVersionID(int version)
		{
			confVersion = version;
		}

		public List<int> GetLocalActiveL10nKeys()
		{
			// Each call returns a new list holding the single key 0.
			List<int> activeL10nKeys = new List<int> { 0 };
			return activeL10nKeys;
		}

	}



}
