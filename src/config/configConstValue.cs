namespace config
{
    /// <summary>
    /// Fixed ids that are not read from the configuration.
    /// </summary>
    public static class configConstValue
    {
        public const int Hero_RecruitBuilding_ID = 10000006;
    }
}
