namespace LBE.Configs
{
    /// <summary>
    /// A set of attributes something adds to a hero: a gem, a glyph, or a glyph set at one piece
    /// count.
    /// </summary>
    public class AttachmentConfig
    {
        public int gid;
        public Ability[] abilities = new Ability[0];

        public void Initiate(int gid, Ability[] abilities)
        {
            this.gid = gid;
            this.abilities = abilities;
        }
    }
}
