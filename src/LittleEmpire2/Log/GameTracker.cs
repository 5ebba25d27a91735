namespace LittleEmpire2.Log
{
    /// <summary>
    /// Records the player's way through the game (login, guide steps, scenes) as tracking lines in
    /// the log, and hands AppsFlyer events on to AppsFlyerTracker.
    /// </summary>
    public class GameTracker
    {
        private static GameTracker instance;

        public static GameTracker Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameTracker();
                }
                return instance;
            }
        }

        public void Track(string category, string info)
        {
            Logger.LogBlue("[Track] " + category + ": " + info);
        }

        public void TrackAppsFlyer(string eventName, string eventValue)
        {
            Track("AppsFlyer", eventName + "=" + eventValue);
            AppsFlyerTracker.TrackEvent(eventName, eventValue);
        }
    }
}
