/// <summary>
/// Numbers of the game's own TalkingData events. 1 to 4 and 6 are the city levels 2, 5, 9, 17
/// and 29 (CommonResponseHandle); 5 is the first elite recruit.
/// </summary>
public static class TDCustomEvent
{
    public const int FIRST_VALENTINE = 5;
}
