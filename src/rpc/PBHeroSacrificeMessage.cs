/*
 * Wraps a protobuf-net sacrifice call. One request can name several heroes by 64-bit id and
 * several soul fragment views, and the response body is empty. Sealed serializer subclasses cover
 * the envelope and both bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBHeroSacrificeMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Both lists start empty, and either may be sent empty, since nothing in this type
            /// requires an entry.
            /// </summary>
            [ProtoMember(1)] public List<long> heroes { get; set; } = new List<long>();
            [ProtoMember(2)] public List<view.PBViewSoulFragment> soulFragments { get; set; } = new List<view.PBViewSoulFragment>();
        }

        /// <summary>
        /// Response-side data comes only from tag 3.
        /// </summary>
        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBHeroSacrificeMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroSacrificeMessage> { }
    public sealed class PBHeroSacrificeMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroSacrificeMessage.PBRequest> { }
    public sealed class PBHeroSacrificeMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroSacrificeMessage.PBResponse> { }
}
