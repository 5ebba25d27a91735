namespace LBE.Configs
{
    /// <summary>
    /// A hero and artifact combination (compositeId): the hero carrying artifact itemId also gets
    /// the combination's skills.
    /// </summary>
    public class HeroArtifactConfig
    {
        public int compositeId;
        public int itemId;
        public int heroSkillId;
        public int itemSkillId;
        public int itemExtraPassiveSkillId;
    }
}
