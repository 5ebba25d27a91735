using PlatformServices;

/// <summary>
/// The game's bridge to Facebook: posts a link to the player's feed and calls back once it is
/// posted.
/// </summary>
public static class FacebookHelper
{
    public static void SendFeed(string link, string linkName, string linkDescription, string picture, FacebookSharedDelegate callback)
    {
        Facebook.Feed(link, linkName, linkDescription, picture, delegate (bool posted)
        {
            if (posted)
            {
                callback();
            }
            else
            {
                Logger.Log("Facebook feed not posted: " + link);
            }
        });
    }
}
