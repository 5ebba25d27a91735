namespace LBE.Configs
{
    /// <summary>
    /// A rune at one quality; an equipped rune adds its attributes to every hero of the army.
    /// </summary>
    public class RuneConfig
    {
        public int gid;
        public int quality;
        public Ability[] abilities;

        public RuneConfig(int gid, int quality, Ability[] abilities)
        {
            this.gid = gid;
            this.quality = quality;
            this.abilities = abilities;
        }
    }
}
