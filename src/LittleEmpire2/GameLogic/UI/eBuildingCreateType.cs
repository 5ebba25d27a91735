namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// The tabs of the building list: each value is the PBBuildingConf.category of the buildings
    /// the tab shows, in the order of the tabs.
    /// </summary>
    public enum eBuildingCreateType
    {
        BuildingType_Luxury = 1,
        BuildingType_Resource = 2,
        BuildingType_Ornament = 3,
    }
}
