/*
 * Opens a star chest. The request gives an instance id and a level, and the response returns a
 * list of view rewards. The envelope and serializer subclasses follow the shared four-tag layout.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBStarChestOpenMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int instanceId { get; set; }
            [ProtoMember(2)] public int level { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Starts empty, so an answer with no rewards reads as an empty list rather than null,
            /// and decoded entries are added to it.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
        }
    }

    public sealed class PBStarChestOpenMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBStarChestOpenMessage> { }
    public sealed class PBStarChestOpenMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBStarChestOpenMessage.PBRequest> { }
    public sealed class PBStarChestOpenMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBStarChestOpenMessage.PBResponse> { }
}
