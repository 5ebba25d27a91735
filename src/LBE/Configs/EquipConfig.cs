namespace LBE.Configs
{
    /// <summary>
    /// An equipment adds, for each of its attributes, baseValue plus growValue times its level.
    /// </summary>
    public class EquipConfig
    {
        public int gid;
        public int quality;
        public AbilityType[] abilityTypes = new AbilityType[0];
        public float[] baseValue = new float[0];
        public float[] growValue = new float[0];

        public EquipConfig(int gid)
        {
            this.gid = gid;
        }
    }
}
