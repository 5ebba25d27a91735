/*
 * Envelope for a start call. The request sends a layout and a path number, and the response
 * returns a running view holding the own run and any helped runs.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChickenRunStartMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public view.PBViewLayout layout { get; set; }
            /// <summary>
            /// An int of 0 is not written, so a path numbered 0 and an absent path decode the same
            /// way.
            /// </summary>
            [ProtoMember(2)] public int path { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public PBChickenRunningView running { get; set; }
        }
    }

    public sealed class PBChickenRunStartMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunStartMessage> { }
    public sealed class PBChickenRunStartMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunStartMessage.PBRequest> { }
    public sealed class PBChickenRunStartMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunStartMessage.PBResponse> { }
}
