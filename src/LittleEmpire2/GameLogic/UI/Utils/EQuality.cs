namespace LittleEmpire2.GameLogic.UI.Utils
{
    /// <summary>
    /// Item quality as the configs give it, lowest first; plain ints, since callers compare and
    /// switch on the config's int value.
    /// </summary>
    public static class EQuality
    {
        public const int White = 1;
        public const int Green = 2;
        public const int Blue = 3;
        public const int Purple = 4;
        public const int Orange = 5;
    }
}
