/*
 * Claims the reward for one task by int id and returns an empty body, unlike the daily-task call,
 * whose reply lists rewards.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetNewerTaskRewardMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Both this property and taskGId in the daily-task request are int tag 1, so they look
            /// identical on the wire. Only the C# names differ, which matters to code that binds by
            /// name.
            /// </summary>
            [ProtoMember(1)] public int taskGid { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBGetNewerTaskRewardMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetNewerTaskRewardMessage> { }
    public sealed class PBGetNewerTaskRewardMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetNewerTaskRewardMessage.PBRequest> { }
    public sealed class PBGetNewerTaskRewardMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetNewerTaskRewardMessage.PBResponse> { }
}
