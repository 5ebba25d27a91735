/*
 * Wraps a task-reward call for protobuf-net. The request names one task by a 64-bit id. The
 * response body has no members, so response-side data travels only in the common response at tag
 * 3.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetTaskRewardMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// 64-bit id that reads 0 until assigned.
            /// </summary>
            [ProtoMember(1)] public long taskId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBGetTaskRewardMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetTaskRewardMessage> { }
    public sealed class PBGetTaskRewardMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetTaskRewardMessage.PBRequest> { }
    public sealed class PBGetTaskRewardMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetTaskRewardMessage.PBResponse> { }
}
