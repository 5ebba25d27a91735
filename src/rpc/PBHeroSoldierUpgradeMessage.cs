/*
 * Wraps a protobuf-net soldier upgrade for one hero. The request pairs a 64-bit hero id with an
 * int level increment, and the response body is empty. Sealed serializer subclasses cover the
 * envelope and both bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBHeroSoldierUpgradeMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A signed int, so the type itself accepts 0 or negative increments; this contract
            /// sets no bound.
            /// </summary>
            [ProtoMember(1)] public int addLevel { get; set; }
            [ProtoMember(2)] public long hero { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBHeroSoldierUpgradeMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroSoldierUpgradeMessage> { }
    public sealed class PBHeroSoldierUpgradeMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroSoldierUpgradeMessage.PBRequest> { }
    public sealed class PBHeroSoldierUpgradeMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroSoldierUpgradeMessage.PBResponse> { }
}
