using rpc;

namespace LittleEmpire2.GameLogic
{
    /// <summary>
    /// Keeps what the sign-in before the game fetched, for the game states to take over: the
    /// server list answer, and the new account's password or the email and password entered.
    /// </summary>
    public class ChannelLoginController : SingletonMonoBehavior<ChannelLoginController>
    {
        public static PBGetServerListMessage2 CachedGetServerListMessageRespone;

        public static string CachedNewUserPassword = string.Empty;

        public static string LoginCachedEmail = string.Empty;

        public static string LoginCachedPassword = string.Empty;

        /// <summary>
        /// The token the channel platform handed over at sign-in (ChannelTokenHelper), as
        /// comma-separated quoted key and value pairs; empty when no channel user is signed in.
        /// </summary>
        public string cachedChannelToken
        {
            get { return ChannelTokenHelper.token ?? string.Empty; }
        }
    }
}
