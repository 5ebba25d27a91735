/*
 * Describes a mystery summon call. Its request has no fields, and its response returns a list of
 * user reward views. The envelope keeps the shared header tags. Serializer types bind the generic
 * serializer to the envelope and to both bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBMysterySummonMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// Empty. Only the envelope type and the shared header identify the call's input.
        /// </summary>
        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Starts empty and is filled in wire order on read. A response with no rewards decodes
            /// to an empty list, not null.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewUserReward> rewards { get; set; } = new List<view.PBViewUserReward>();
        }
    }

    public sealed class PBMysterySummonMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMysterySummonMessage> { }
    public sealed class PBMysterySummonMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMysterySummonMessage.PBRequest> { }
    public sealed class PBMysterySummonMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMysterySummonMessage.PBResponse> { }
}
