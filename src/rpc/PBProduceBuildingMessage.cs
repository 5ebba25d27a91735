/*
 * Describes a production call with two levels of nesting. The request lists PBProduceBuilding
 * entries, and each entry holds a key and its own list of PBBuildingProduction pairs. The response
 * is empty. Serializer types are declared for both nested types as well as for the envelope and
 * bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBProduceBuildingMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// One production setting made of an int id and an int count. A count of 0 is not written
        /// and reads back as 0.
        /// </summary>
        [ProtoContract]
        public class PBBuildingProduction
        {
            [ProtoMember(1)] public int production { get; set; }
            [ProtoMember(2)] public int productionCount { get; set; }
        }

        /// <summary>
        /// Groups the productions for one key. For example, one entry with key 5 and two
        /// productions encodes as one tag 1 submessage that holds two tag 2 submessages.
        /// </summary>
        [ProtoContract]
        public class PBProduceBuilding
        {
            [ProtoMember(1)] public long key { get; set; }
            /// <summary>
            /// The inner list starts empty, so an entry with no productions still decodes with an
            /// empty list.
            /// </summary>
            [ProtoMember(2)] public List<PBProduceBuildingMessage.PBBuildingProduction> productions { get; set; } = new List<PBProduceBuildingMessage.PBBuildingProduction>();
        }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// The outer list is written in order, one submessage per building entry. An empty list
            /// writes nothing.
            /// </summary>
            [ProtoMember(1)] public List<PBProduceBuildingMessage.PBProduceBuilding> buildings { get; set; } = new List<PBProduceBuildingMessage.PBProduceBuilding>();
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBProduceBuildingMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBProduceBuildingMessage> { }
    public sealed class PBProduceBuildingMessagePBBuildingProductionSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBProduceBuildingMessage.PBBuildingProduction> { }
    public sealed class PBProduceBuildingMessagePBProduceBuildingSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBProduceBuildingMessage.PBProduceBuilding> { }
    public sealed class PBProduceBuildingMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBProduceBuildingMessage.PBRequest> { }
    public sealed class PBProduceBuildingMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBProduceBuildingMessage.PBResponse> { }
}
