/*
 * Protobuf-net record of three int hero fields plus its sealed serializer subclass, with no
 * request or response envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBHero
    {
        [ProtoMember(1)] public int gid { get; set; }
        [ProtoMember(2)] public int star { get; set; }
        [ProtoMember(3)] public int upgrade { get; set; }
    }

    public sealed class PBHeroSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHero> { }
}
