namespace LittleEmpire2.Core
{
    /// <summary>
    /// Values the client shares with the game server.
    /// </summary>
    public static class SConstants
    {
        /// <summary>
        /// A building's status as the server gives it (PBViewBuilding.status).
        /// </summary>
        public static class BuildingStatus
        {
            public const int Normal = 0;
            public const int Construct = 1;
            public const int Produce = 2;
            public const int Upgrade = 4;
        }
    }
}
