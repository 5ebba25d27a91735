namespace LBE.Configs
{
    /// <summary>
    /// An artifact lends its hero the passive skill passiveSkillId, at the artifact's level.
    /// </summary>
    public class ArtifactConfig
    {
        public int gid;
        public int quality;
        public int passiveSkillId;
        public int maxLevel;

        public void Initiate(int gid, int quality, int passiveSkillId, int maxLevel)
        {
            this.gid = gid;
            this.quality = quality;
            this.passiveSkillId = passiveSkillId;
            this.maxLevel = maxLevel;
        }
    }
}
