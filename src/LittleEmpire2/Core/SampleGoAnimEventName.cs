namespace LittleEmpire2.Core
{
    /// <summary>
    /// The animations a model in the city plays once when tapped.
    /// </summary>
    public static class SampleGoAnimEventName
    {
        public const string Play = "play";
        public const string Skill = "skill";
    }
}
