/*
 * Protobuf-net contract for the crusade status change call. The request sends friend ids as 64-bit
 * values, hero ids as ints and an operation code, and the response is empty. The envelope holds
 * the common and specific request and response as fields 1 to 4, with a sealed serializer class
 * per type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCrusadeChangeStatusMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public List<long> friends { get; set; } = new List<long>();
            [ProtoMember(2)] public List<int> heros { get; set; } = new List<int>();
            /// <summary>
            /// A plain int with no enum behind it; a value of 0 is the default and is not
            /// serialized.
            /// </summary>
            [ProtoMember(3)] public int operation { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBCrusadeChangeStatusMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeChangeStatusMessage> { }
    public sealed class PBCrusadeChangeStatusMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeChangeStatusMessage.PBRequest> { }
    public sealed class PBCrusadeChangeStatusMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeChangeStatusMessage.PBResponse> { }
}
