/// <summary>
/// Callback type that takes no arguments and returns nothing, for use as an event.
/// </summary>
public delegate void TimeHitZeroEvent();
