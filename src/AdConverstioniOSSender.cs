using PlatformServices;

/// <summary>
/// The game's bridge to the iOS ad conversion tracker: reports that the player became active.
/// </summary>
public static class AdConverstioniOSSender
{
    public static void UserActiveConversion()
    {
        Tracking.Track("AdConversion", "active", null);
    }
}
