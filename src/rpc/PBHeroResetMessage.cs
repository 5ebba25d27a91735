/*
 * Wraps a protobuf-net hero reset. The request sends one 64-bit hero id, and the response returns
 * a list of reward views. Sealed serializer subclasses cover the envelope and both bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBHeroResetMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A single id, not a list, so one call covers one hero.
            /// </summary>
            [ProtoMember(1)] public long hero { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Starts as an empty list on a new response object.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewReward> rewards { get; set; } = new List<view.PBViewReward>();
        }
    }

    public sealed class PBHeroResetMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroResetMessage> { }
    public sealed class PBHeroResetMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroResetMessage.PBRequest> { }
    public sealed class PBHeroResetMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroResetMessage.PBResponse> { }
}
