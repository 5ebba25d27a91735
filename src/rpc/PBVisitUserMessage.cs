/*
 * Visits a user. The request gives a user id, and the response returns army data, power list and
 * version fields like the layout call, plus building views, a city level and a simple user view.
 * The envelope and serializer subclasses follow the shared layout.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBVisitUserMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long userId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<int> armyData { get; set; } = new List<int>();
            /// <summary>
            /// Tags run in alphabetical member order, so the army fields sit at 1, 4 and 6 here but
            /// at 1, 2 and 3 in the layout call, and the two responses are not wire-compatible.
            /// </summary>
            [ProtoMember(2)] public List<view.PBViewBuilding> building { get; set; } = new List<view.PBViewBuilding>();
            [ProtoMember(3)] public int cityLevel { get; set; }
            [ProtoMember(4)] public List<int> powerList { get; set; } = new List<int>();
            [ProtoMember(5)] public view.PBViewUserSimple user { get; set; }
            [ProtoMember(6)] public int version { get; set; }
        }
    }

    public sealed class PBVisitUserMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBVisitUserMessage> { }
    public sealed class PBVisitUserMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBVisitUserMessage.PBRequest> { }
    public sealed class PBVisitUserMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBVisitUserMessage.PBResponse> { }
}
