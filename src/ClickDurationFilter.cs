/// <summary>
/// The switch for click-duration verification. AdventureLevelInfoFrameWrapper turns it on while its
/// panel is enabled and gives back the state it found when the panel goes away.
/// </summary>
public class ClickDurationFilter
{
    private static ClickDurationFilter instance;

    public static ClickDurationFilter Instance
    {
        get
        {
            if (instance == null)
                instance = new ClickDurationFilter();
            return instance;
        }
    }

    public bool IsVerificationEnabled { get; private set; }

    public void EnableVerification(bool enable)
    {
        IsVerificationEnabled = enable;
    }
}
