namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// The names of the GUIMsgs that the battle's controls send.
    /// </summary>
    public static class ControlId
    {
        public const string BattleAutoFightNext = "BattleAutoFightNext";
        public const string BattleConfirmButton = "BattleConfirmButton";
    }
}
