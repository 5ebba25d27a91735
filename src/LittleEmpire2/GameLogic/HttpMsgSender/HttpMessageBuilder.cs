/*
 * Builds request messages that carry the PBCommonRequest header used by the senders.
 * BuildBasicMessage creates the message and its inner request by reflection and gives the header a
 * new message number. BuildCommonMessage then adds the session token, versions, channel and mail
 * checksum, while BuildLoginMessage adds a fixed instance checksum instead. Callers reach the
 * builder through the single Instance, which caches the local account data system after its first
 * lookup.
 */
namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    using Controller;
    using DataSystem;
    using GameLogic;
    using rpc;
    using System;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;

    public class HttpMessageBuilder
    {
        private static HttpMessageBuilder instance = new HttpMessageBuilder();
        /// <summary>
        /// Static counter read with post-increment, so the first built message gets 0 and the next
        /// gets 1. It counts builds, not sends.
        /// </summary>
        private static int messageID = 0;
        /// <summary>
        /// MD5 of a fixed string, computed once at type initialization and put into login messages
        /// as the instance checksum.
        /// </summary>
        private static byte[] mockupChecksum = new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes("always-pull".ToString()));
        private DataSysLocalAccount localAccountData;

        private HttpMessageBuilder()
        {
        }

        private static int GenerateMessageID()
        {
            return messageID++;
        }

        private DataSysLocalAccount EnsureLocalAccountData()
        {
            if (this.localAccountData == null)
            {
                this.localAccountData = (DataSysLocalAccount) App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_LOCAL_ACCOUNT);
            }
            return this.localAccountData;
        }

        public T BuildCommonMessage<T>() where T: class, new()
        {
            PBCommonRequest request;
            T message = this.BuildBasicMessage<T>(out request);
            request.token = DataSysUser.Token;
            request.version = Deployment.DeployManager.Client.Version.Dev;
            request.channel = ChannelDockingManager.Instance.GetCurrentChannel();
            request.lastAllianceLogId = AllianceReportController.Instance.LatestLogID;
            // With a null or empty token, the checksum, config-version and extra-version fields
            // stay unset; they are filled only when a token is present.
            if (!string.IsNullOrEmpty(request.token))
            {
                request.md5 = MailController.Instance.CurrentChecksum;
                Logger.Log("Sent mailing checksum: " + BitConverter.ToString(request.md5));
                request.instanceMd5Specified = false;
                // Uses the loaded config's version, and falls back to the local account's stored
                // id before any config is loaded.
                if (App.Game.ConfigureMgr.Cfg != null)
                {
                    request.confVersion = App.Game.ConfigureMgr.Cfg.version;
                }
                else
                {
                    DataSysLocalAccount account = App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
                    request.confVersion = account.GetConfVersionID();
                }
                request.strExtraVersion = this.EnsureLocalAccountData().GetStringExtraConfVersion();
            }
            return message;
        }

        public T BuildLoginMessage<T>() where T: class, new()
        {
            PBCommonRequest request;
            T message = this.BuildBasicMessage<T>(out request);
            request.instanceMd5Specified = true;
            request.instanceMd5 = mockupChecksum;
            request.version = Deployment.DeployManager.Client.Version.Dev;
            Logger.Log("Sent instance checksum(on login): " + BitConverter.ToString(request.instanceMd5));
            return message;
        }

        /// <summary>
        /// T must expose properties named commonRequest and request and a nested type named
        /// PBRequest. If a property is missing, GetProperty returns null and SetValue throws; if
        /// the nested type is missing, CreateInstance throws.
        /// </summary>
        private T BuildBasicMessage<T>(out PBCommonRequest commonRequest) where T: class, new()
        {
            commonRequest = new PBCommonRequest {
                messageId = GenerateMessageID()
            };
            Type type = typeof(T);
            T message = Activator.CreateInstance<T>();
            type.GetProperty("commonRequest").SetValue(message, commonRequest, null);
            object request = Activator.CreateInstance(type.GetNestedType("PBRequest"));
            type.GetProperty("request").SetValue(message, request, null);
            return message;
        }

        /// <summary>
        /// Returns the shared array itself, so writing into it changes the checksum carried by
        /// every later login message.
        /// </summary>
        public static byte[] MockupChecksum
        {
            get
            {
                return mockupChecksum;
            }
        }

        public static HttpMessageBuilder Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
