namespace LittleEmpire2.Core
{
    /// <summary>
    /// The ground shown under a building that is placed or moved (SampleBuildingDataComp.ShowGround):
    /// free to stand there or not.
    /// </summary>
    public static class DynamicTileMapComp
    {
        public const int Valid = 1;
        public const int Invalid = 2;
    }
}
