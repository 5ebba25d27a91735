/*
 * Describes an item sale call for protobuf-net. The envelope pairs the shared headers at tags 1
 * and 3 with this call's request and empty response bodies at tags 2 and 4. Three serializer types
 * bind the generic serializer to the envelope and to each body.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBItemSellMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// The tag numbers, not the property names or their order, identify fields on the wire.
            /// Renaming a property keeps old messages readable, but renumbering one breaks them.
            /// </summary>
            [ProtoMember(1)] public int count { get; set; }
            [ProtoMember(2)] public int gid { get; set; }
            [ProtoMember(3)] public long userItemId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBItemSellMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBItemSellMessage> { }
    public sealed class PBItemSellMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBItemSellMessage.PBRequest> { }
    public sealed class PBItemSellMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBItemSellMessage.PBResponse> { }
}
