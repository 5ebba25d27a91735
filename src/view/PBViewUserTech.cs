using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserTech
    {
        [ProtoMember(1)] public __U key { get; set; }
        public bool keySpecified { get { return key != null; } set { if (!value) key = null; } }
        [ProtoMember(2)] public List<PBViewUserTech.PBViewTechLevel> techLevel { get; set; } = new List<PBViewUserTech.PBViewTechLevel>();

        [ProtoContract]
        public class PBViewTechLevel
        {
            [ProtoMember(1)] public int level { get; set; }
            [ProtoMember(2)] public int type { get; set; }
        }
    }

    public sealed class PBViewUserTechSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserTech> { }
    public sealed class PBViewUserTechPBViewTechLevelSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserTech.PBViewTechLevel> { }
}
