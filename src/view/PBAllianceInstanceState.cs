namespace view
{
    public enum PBAllianceInstanceState
    {
        CONQUERED_INSTANCE_ALLIANCEINSTANCE = 0,
        PASSED_INSTANCE_ALLIANCEINSTANCE = 1
    }
}
