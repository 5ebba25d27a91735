namespace LittleEmpire2.GameLogic.GameEvent
{
    /// <summary>
    /// The names that game events are sent and handled under (EventMgr).
    /// </summary>
    public static class EventID
    {
        public const string HarvestSoldier = "HarvestSoldier";
        public const string SoldierGo = "SoldierGo";
        public const string ImageBallArrive = "ImageBallArrive";
        public const string CachedOneAsset = "CachedOneAsset";
        public const string UpdateHeroToBattleIndicator = "UpdateHeroToBattleIndicator";
    }
}
