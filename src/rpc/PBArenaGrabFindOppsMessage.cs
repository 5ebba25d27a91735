using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBArenaGrabFindOppsMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int fragment { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// The list is pre-initialised to empty, so a reply with no opponents is an empty list,
            /// not null.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewPVPOpponent> opps { get; set; } = new List<view.PBViewPVPOpponent>();
        }
    }

    public sealed class PBArenaGrabFindOppsMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBArenaGrabFindOppsMessage> { }
    public sealed class PBArenaGrabFindOppsMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBArenaGrabFindOppsMessage.PBRequest> { }
    public sealed class PBArenaGrabFindOppsMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBArenaGrabFindOppsMessage.PBResponse> { }
}
