namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// The values of HeroInformationFrame.ShowState: where the hero information was opened from
    /// (1, which its other callers set, shows the information only).
    /// </summary>
    public static class FrameState
    {
        public const int FROM_HERO_TOBATTLE = 2;
    }
}
