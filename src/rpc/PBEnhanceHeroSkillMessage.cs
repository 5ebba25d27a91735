/*
 * Protobuf-net contract for the hero skill enhance call. The request names a hero by 64-bit id and
 * passes an int pos, and the response is empty. Envelope fields 1 to 4 hold the common and
 * specific request and response, with a sealed serializer class per type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBEnhanceHeroSkillMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long heroId { get; set; }
            /// <summary>
            /// A pos of 0 is the default and is not serialized, so it cannot be told apart from an
            /// omitted pos.
            /// </summary>
            [ProtoMember(2)] public int pos { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBEnhanceHeroSkillMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnhanceHeroSkillMessage> { }
    public sealed class PBEnhanceHeroSkillMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnhanceHeroSkillMessage.PBRequest> { }
    public sealed class PBEnhanceHeroSkillMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnhanceHeroSkillMessage.PBResponse> { }
}
