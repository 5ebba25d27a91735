/*
 * Uses the same four-tag layout, where only the common request and response parts can carry data
 * and the request and response bodies are empty. No PBBaseMessage property has this type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBBattleReplayMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        /// <summary>
        /// Empty, like PBRequest above. Each of the three serializer classes that follow adds
        /// nothing to the generic base.
        /// </summary>
        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBBattleReplayMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBattleReplayMessage> { }
    public sealed class PBBattleReplayMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBattleReplayMessage.PBRequest> { }
    public sealed class PBBattleReplayMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBattleReplayMessage.PBResponse> { }
}
