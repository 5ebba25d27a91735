/*
 * Protobuf message with an optional key and a list of type and level pairs, each held in the
 * nested PBViewTechLevel message.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserTech
    {
        [ProtoMember(1)] public int key { get { return _key ?? default(int); } set { _key = value; } }
        private int? _key;
        /// <summary>
        /// When key was never set or received, keySpecified is false and key reads 0. Setting
        /// keySpecified true then stores that 0 explicitly, so it is sent.
        /// </summary>
        public bool keySpecified { get { return _key != null; } set { if (value == (_key == null)) _key = value ? key : null; } }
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
