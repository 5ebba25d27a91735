/*
 * Models a request for PVP opponents that sends no parameters and gets back a list of opponent
 * views, all inside the shared four-field envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBFindPVPOpponentMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// Even with an empty body, a non-null instance is still written as a zero-length field 2,
        /// while a null request leaves field 2 out entirely.
        /// </summary>
        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Elements keep their wire order. The list starts empty, so readers can iterate it
            /// without a null check.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewPVPOpponent> opps { get; set; } = new List<view.PBViewPVPOpponent>();
        }
    }

    public sealed class PBFindPVPOpponentMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBFindPVPOpponentMessage> { }
    public sealed class PBFindPVPOpponentMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBFindPVPOpponentMessage.PBRequest> { }
    public sealed class PBFindPVPOpponentMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBFindPVPOpponentMessage.PBResponse> { }
}
