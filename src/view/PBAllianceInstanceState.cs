namespace view
{
    /// <summary>
    /// A level's state as DataSysAlliance.InstState* numbers it: the level fought now, and a
    /// level passed.
    /// </summary>
    public enum PBAllianceInstanceState
    {
        CONQUERED_INSTANCE_ALLIANCEINSTANCE = 1,
        PASSED_INSTANCE_ALLIANCEINSTANCE = 2
    }
}
