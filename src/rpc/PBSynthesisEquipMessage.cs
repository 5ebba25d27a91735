/*
 * Synthesises equipment. The request sends an int gid and the response returns a long id, each
 * under tag 1 of its own body, inside the shared envelope with empty serializer subclasses.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBSynthesisEquipMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int gid { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// A plain long with no Specified pair, so an id of 0 is not written and cannot be told
            /// apart from a missing one.
            /// </summary>
            [ProtoMember(1)] public long id { get; set; }
        }
    }

    public sealed class PBSynthesisEquipMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSynthesisEquipMessage> { }
    public sealed class PBSynthesisEquipMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSynthesisEquipMessage.PBRequest> { }
    public sealed class PBSynthesisEquipMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSynthesisEquipMessage.PBResponse> { }
}
