/*
 * One envelope carries an abyss enter call as a request half, commonRequest and request, and a
 * response half, commonResponse and response, under tags 1 to 4. The request names an instanceId.
 * The response has no members of its own.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAbyssInstanceEnterMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int instanceId { get; set; }
        }

        /// <summary>
        /// Empty contract, so a response body carries no fields beyond being present.
        /// </summary>
        [ProtoContract]
        public class PBResponse
        {
        }
    }

    /// <summary>
    /// Sealed serializer classes, one per message and nested type, with no members beyond the
    /// generic base.
    /// </summary>
    public sealed class PBAbyssInstanceEnterMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstanceEnterMessage> { }
    public sealed class PBAbyssInstanceEnterMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstanceEnterMessage.PBRequest> { }
    public sealed class PBAbyssInstanceEnterMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAbyssInstanceEnterMessage.PBResponse> { }
}
