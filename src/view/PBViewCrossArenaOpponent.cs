/*
 * An opponent entry: a list of PBViewUserHerosSimple heroes that starts empty, and a
 * PBViewUserSimple summary that stays null until read.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewCrossArenaOpponent
    {
        [ProtoMember(1)] public List<PBViewUserHerosSimple> heros { get; set; } = new List<PBViewUserHerosSimple>();
        [ProtoMember(2)] public PBViewUserSimple userSimple { get; set; }

        /// <summary>
        /// userSimple uses the namespace-level PBViewUserSimple, not this empty nested class, which
        /// no member here references.
        /// </summary>
        [ProtoContract]
        public class PBViewCrossArenaUserSimple
        {
        }
    }

    public sealed class PBViewCrossArenaOpponentSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrossArenaOpponent> { }
    public sealed class PBViewCrossArenaOpponentPBViewCrossArenaUserSimpleSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrossArenaOpponent.PBViewCrossArenaUserSimple> { }
}
