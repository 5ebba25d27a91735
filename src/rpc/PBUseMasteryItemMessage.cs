/*
 * Uses mastery items on a hero. The request carries a hero id and two int lists, count and gid,
 * and the response is empty. The envelope and serializer subclasses follow the shared layout.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBUseMasteryItemMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Nothing here ties the two lists' lengths together. They are encoded independently
            /// under tags 1 and 2, and each starts empty so neither is null.
            /// </summary>
            [ProtoMember(1)] public List<int> count { get; set; } = new List<int>();
            [ProtoMember(2)] public List<int> gid { get; set; } = new List<int>();
            [ProtoMember(3)] public long heroId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBUseMasteryItemMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBUseMasteryItemMessage> { }
    public sealed class PBUseMasteryItemMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBUseMasteryItemMessage.PBRequest> { }
    public sealed class PBUseMasteryItemMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBUseMasteryItemMessage.PBResponse> { }
}
