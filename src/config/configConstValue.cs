namespace config
{
    public static class configConstValue
    {
        public const int Hero_RecruitBuilding_ID = 10000006;
    }
}
