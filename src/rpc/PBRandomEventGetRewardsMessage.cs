/*
 * Describes a random event reward claim call. Its request has no fields, and its response returns
 * a list of reward views. It uses the same envelope layout as the other calls. Serializer types
 * bind the generic serializer to the envelope and to each body.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBRandomEventGetRewardsMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Starts empty and is appended to on read, so a response with no rewards decodes to an
            /// empty list rather than null.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewReward> rewards { get; set; } = new List<view.PBViewReward>();
        }
    }

    public sealed class PBRandomEventGetRewardsMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRandomEventGetRewardsMessage> { }
    public sealed class PBRandomEventGetRewardsMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRandomEventGetRewardsMessage.PBRequest> { }
    public sealed class PBRandomEventGetRewardsMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRandomEventGetRewardsMessage.PBResponse> { }
}
