/*
 * Describes a player summary message: alliance name, icon, level, nickname and a list of heroes.
 * It is a plain message with no request and response envelope. One serializer type binds the
 * generic serializer to it.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBPlayer
    {
        [ProtoMember(1)] public string allianceName { get; set; }
        /// <summary>
        /// Starts empty, so a player with no heroes decodes to an empty list.
        /// </summary>
        [ProtoMember(2)] public List<PBHero> heros { get; set; } = new List<PBHero>();
        [ProtoMember(3)] public int icon { get; set; }
        [ProtoMember(4)] public int level { get; set; }
        [ProtoMember(5)] public string nickname { get; set; }
    }

    public sealed class PBPlayerSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBPlayer> { }
}
