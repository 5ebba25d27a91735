namespace view
{
    public enum ECrusadeStatus
    {
        ECrusadeStatus_NONE = 0,
        ECrusadeStatus_WAR = 1
    }
}
