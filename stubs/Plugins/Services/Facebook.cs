// Stand-in for the Facebook SDK that FacebookHelper posts feeds through. No one is signed in to
// Facebook here, so no post is made.
using System;

namespace PlatformServices
{
    public static class Facebook
    {
        /// <summary>Posts a link to the user's feed; done hears false, as no one is signed in.</summary>
        public static void Feed(string link, string linkName, string linkDescription, string picture, Action<bool> done)
        {
            done(false);
        }
    }
}
