/*
 * Envelope for a recruit call tied to an activity. The request gives an activityId and two flags,
 * isTen and useMojo, and the response returns a list of view user rewards. It follows the same
 * four-part layout and per-type serializer classes as the other messages.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBActivityRecuiteMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int activityId { get; set; }
            /// <summary>
            /// Both flags are plain bools, so false and absent read the same.
            /// </summary>
            [ProtoMember(2)] public bool isTen { get; set; }
            [ProtoMember(3)] public bool useMojo { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Uses PBViewUserReward, not the PBViewReward of the abyss messages, and starts empty.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewUserReward> rewards { get; set; } = new List<view.PBViewUserReward>();
        }
    }

    public sealed class PBActivityRecuiteMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBActivityRecuiteMessage> { }
    public sealed class PBActivityRecuiteMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBActivityRecuiteMessage.PBRequest> { }
    public sealed class PBActivityRecuiteMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBActivityRecuiteMessage.PBResponse> { }
}
