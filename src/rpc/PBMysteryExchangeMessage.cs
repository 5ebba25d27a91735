/*
 * Describes a mystery exchange call. Its request sends one int gid, and its response body has no
 * fields. It uses the same envelope tags as the other calls. Three serializer types bind the
 * generic serializer to the envelope and both bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBMysteryExchangeMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Written as a varint. A gid of 0 is omitted on write and reads back as 0.
            /// </summary>
            [ProtoMember(1)] public int gid { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBMysteryExchangeMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMysteryExchangeMessage> { }
    public sealed class PBMysteryExchangeMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMysteryExchangeMessage.PBRequest> { }
    public sealed class PBMysteryExchangeMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMysteryExchangeMessage.PBResponse> { }
}
