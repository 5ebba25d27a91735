using PlatformServices;

/// <summary>
/// The game's bridge to the TalkingData ad-tracking service: reports sign-ups, logins, payments
/// and the game's own numbered events (TDCustomEvent).
/// </summary>
public static class TalkingDataAppCpaSender
{
    private const string Tracker = "TalkingData";

    public static void Init()
    {
        Tracking.Track(Tracker, "init", null);
    }

    public static void OnRegister(string accountId)
    {
        Tracking.Track(Tracker, "register", accountId);
    }

    public static void OnLogin(string accountId)
    {
        Tracking.Track(Tracker, "login", accountId);
    }

    /// <summary>
    /// amount is in hundredths of the price.
    /// </summary>
    public static void OnPay(string accountId, string orderId, int amount)
    {
        Tracking.Track(Tracker, "pay", accountId + " " + orderId + " " + amount);
    }

    public static void SendCustEvent(int eventId)
    {
        Tracking.Track(Tracker, "event", eventId.ToString());
    }
}
