/*
 * Envelope for a help call. The request names a trip id and a user id, and carries a layout and a
 * checkMode flag. The response body is empty, so the outcome comes back only through the common
 * response.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChickenRunHelpMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Left false, this flag is omitted from the encoded request, exactly as if it had
            /// never been set.
            /// </summary>
            [ProtoMember(1)] public bool checkMode { get; set; }
            [ProtoMember(2)] public view.PBViewLayout layout { get; set; }
            [ProtoMember(3)] public long tripId { get; set; }
            [ProtoMember(4)] public long userId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBChickenRunHelpMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunHelpMessage> { }
    public sealed class PBChickenRunHelpMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunHelpMessage.PBRequest> { }
    public sealed class PBChickenRunHelpMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunHelpMessage.PBResponse> { }
}
