/*
 * Envelope for a refresh call. The request sends a refreshCost, and the response returns a fresh
 * prepare view of the same type that the escort response embeds. The request field shares its name
 * and int type with refreshCost inside that view.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChickenRunRefreshMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int refreshCost { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Null if the response carries no field 1.
            /// </summary>
            [ProtoMember(1)] public PBChickenPrepareView prepare { get; set; }
        }
    }

    public sealed class PBChickenRunRefreshMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunRefreshMessage> { }
    public sealed class PBChickenRunRefreshMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunRefreshMessage.PBRequest> { }
    public sealed class PBChickenRunRefreshMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunRefreshMessage.PBResponse> { }
}
