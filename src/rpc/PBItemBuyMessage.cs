/*
 * Defines the protobuf-net wire shape of an item purchase call. The envelope carries the shared
 * request and response headers at tags 1 and 3, and this call's own PBRequest and PBResponse
 * bodies at tags 2 and 4. The response body has no fields. Three sealed serializer types bind the
 * generic serializer to the envelope and to each body.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBItemBuyMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int buyCount { get; set; }
            [ProtoMember(2)] public int gid { get; set; }
            [ProtoMember(3)] public int level { get; set; }
            /// <summary>
            /// Reads an unset target as 0 through the nullable backing field, so callers get a
            /// plain long while the field can still be absent.
            /// </summary>
            [ProtoMember(4)] public long targetId { get { return _targetId ?? default(long); } set { _targetId = value; } }
            private long? _targetId;
            /// <summary>
            /// protobuf-net writes targetId only while this is true, so "no target" stays distinct
            /// from an explicit 0. Setting true while unset stores 0, because the getter turns null
            /// into 0. Setting false clears the field, and setting the value it already has does
            /// nothing.
            /// </summary>
            public bool targetIdSpecified { get { return _targetId != null; } set { if (value == (_targetId == null)) _targetId = value ? targetId : null; } }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBItemBuyMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBItemBuyMessage> { }
    public sealed class PBItemBuyMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBItemBuyMessage.PBRequest> { }
    public sealed class PBItemBuyMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBItemBuyMessage.PBResponse> { }
}
