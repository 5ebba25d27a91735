/*
 * Envelope for a call that sends only a user id and gets back a response body with no members. Any
 * outcome, such as error or success, can only come back through the common response at field 3.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChickenRunBackMessage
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

        /// <summary>
        /// Has no members, so a non-null instance encodes as a zero-length field 4, and a null one
        /// leaves the field out entirely.
        /// </summary>
        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBChickenRunBackMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunBackMessage> { }
    public sealed class PBChickenRunBackMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunBackMessage.PBRequest> { }
    public sealed class PBChickenRunBackMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunBackMessage.PBResponse> { }
}
