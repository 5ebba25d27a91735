/*
 * Wraps a protobuf-net skill reset for one hero. The request carries a 64-bit hero id, and the
 * response body has no members, so it serializes to zero length when present. Sealed serializer
 * subclasses cover each type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBHeroSkillResetMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// The only request member, written as field 1.
            /// </summary>
            [ProtoMember(1)] public long heroId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBHeroSkillResetMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroSkillResetMessage> { }
    public sealed class PBHeroSkillResetMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroSkillResetMessage.PBRequest> { }
    public sealed class PBHeroSkillResetMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroSkillResetMessage.PBResponse> { }
}
