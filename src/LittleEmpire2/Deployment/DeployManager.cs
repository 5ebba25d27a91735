using LitJson;
using UnityEngine;

namespace LittleEmpire2.Deployment
{
    /// <summary>
    /// The settings of this deployment: client version, server URLs and channel keys. They are
    /// read from the text asset Resources/Deployment (JSON of the Deployment class); what it does
    /// not set keeps the defaults below, which point at a server on this machine.
    /// </summary>
    public class DeployManager
    {
        private const string DeploymentAsset = "Deployment";

        private static DeployManager instance;

        public static DeployManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DeployManager();
                }
                return instance;
            }
        }

        public static ClientDeployment Client
        {
            get { return Instance.Deployment.Client; }
        }

        public static ServerDeployment Server
        {
            get { return Instance.Deployment.Server; }
        }

        public Deployment Deployment { get; private set; }

        private DeployManager()
        {
            TextAsset asset = Resources.Load(DeploymentAsset) as TextAsset;
            Deployment = asset != null ? JsonMapper.ToObject<Deployment>(asset.text) : new Deployment();
        }
    }

    public class Deployment
    {
        public ClientDeployment Client = new ClientDeployment();
        public ServerDeployment Server = new ServerDeployment();
        public ChannelDeployment Channel = new ChannelDeployment();
    }

    public class ClientDeployment
    {
        public VersionDeployment Version = new VersionDeployment();
    }

    public class VersionDeployment
    {
        /// <summary>
        /// The version the server checks requests against.
        /// </summary>
        public string Dev = "1.0.0";
        /// <summary>
        /// The version shown to the player.
        /// </summary>
        public string App = "1.0.0";
    }

    public class ServerDeployment
    {
        /// <summary>
        /// The login (SSO) URLs, tried in turn when one fails.
        /// </summary>
        public string[] Urls = new string[] { "http://127.0.0.1:8080/" };
    }

    public class ChannelDeployment
    {
        public ElnolinChannel Elnolin = new ElnolinChannel();
    }

    public class ElnolinChannel
    {
        public string AppID = string.Empty;
        public string CpID = string.Empty;
        public string NotifyUrl = string.Empty;
    }
}
