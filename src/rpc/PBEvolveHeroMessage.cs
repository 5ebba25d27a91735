/*
 * Describes a hero-evolve call whose request names a hero and a target star as two ints, and whose
 * response body is empty. Within this type, only the shared commonResponse field can carry
 * anything back.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBEvolveHeroMessage
    {
        /// <summary>
        /// Tags 1 to 4 are each part's wire identity. Renaming a property is harmless, but
        /// renumbering breaks any peer still using the old numbers.
        /// </summary>
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int heroGid { get; set; }
            /// <summary>
            /// The value is sent as given, and nothing here checks it against a range.
            /// </summary>
            [ProtoMember(2)] public int nextStar { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBEvolveHeroMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEvolveHeroMessage> { }
    public sealed class PBEvolveHeroMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEvolveHeroMessage.PBRequest> { }
    public sealed class PBEvolveHeroMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEvolveHeroMessage.PBResponse> { }
}
