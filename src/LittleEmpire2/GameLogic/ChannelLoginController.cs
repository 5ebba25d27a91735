using PlatformServices;
using rpc;

namespace LittleEmpire2.GameLogic
{
    /// <summary>
    /// Keeps what the sign-in before the game fetched, for the game states to take over: the
    /// server list answer, and the new account's password or the email and password entered.
    /// cachedChannelToken is the channel user's token, as comma-separated quoted key and value
    /// pairs.
    /// </summary>
    public class ChannelLoginController : SingletonMonoBehavior<ChannelLoginController>
    {
        public static PBGetServerListMessage2 CachedGetServerListMessageRespone;

        public static string CachedNewUserPassword = string.Empty;

        public static string LoginCachedEmail = string.Empty;

        public static string LoginCachedPassword = string.Empty;

        public string cachedChannelToken = string.Empty;

        protected override void Awake()
        {
            base.Awake();
            cachedChannelToken = ChannelPlatform.Token;
        }
    }
}
