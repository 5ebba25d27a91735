/*
 * A sync call that sends one tracker string and receives an empty response. It sits inside the
 * shared envelope with tags 1 to 4 and one empty sealed serializer subclass per type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBSyncMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Null is left off the wire rather than sent as an empty string.
            /// </summary>
            [ProtoMember(1)] public string tracker { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBSyncMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSyncMessage> { }
    public sealed class PBSyncMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSyncMessage.PBRequest> { }
    public sealed class PBSyncMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSyncMessage.PBResponse> { }
}
