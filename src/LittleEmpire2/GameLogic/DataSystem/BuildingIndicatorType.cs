namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// The buildings whose indicator the data systems set (ShowBuildingIndicatorByTypeEvent takes
    /// the building type).
    /// </summary>
    public static class BuildingIndicatorType
    {
        public const int HeroRecruitBuiliding = (int)GlobalType.HeroTavern;
        public const int EventAdventurePort = (int)GlobalType.ExpeditionCamp;
        public const int EventAdventureHeroPort = (int)GlobalType.AncientBattleG;
    }
}
