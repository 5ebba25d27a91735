using PlatformServices;

/// <summary>
/// The game's bridge to the Adjust ad-tracking service.
/// </summary>
public static class AdjustHelper
{
    public static void TrackRegister()
    {
        Tracking.Track("Adjust", "register", null);
    }
}
