namespace view
{
    /// <summary>
    /// The operation of PBCrusadeChangeStatusMessage; only ECrusadeStatus_WAR sends the friend and hero lists.
    /// </summary>
    public enum ECrusadeStatus
    {
        ECrusadeStatus_WAR = 0,
        ECrusadeStatus_IN_PROGRESS = 1,
        ECrusadeStatus_NOT_STARTED = 2,
        ECrusadeStatus_RESETTING = 3
    }
}
