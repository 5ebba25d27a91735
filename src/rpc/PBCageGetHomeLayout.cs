/*
 * Wire contract for fetching the cage home layout. Both nested bodies are empty classes, so only
 * the envelope headers hold data.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCageGetHomeLayout
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// Empty body. Keeping it as a type lets field 2 be present with zero length, which a
        /// reader can tell apart from an absent request.
        /// </summary>
        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBCageGetHomeLayoutSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageGetHomeLayout> { }
    public sealed class PBCageGetHomeLayoutPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageGetHomeLayout.PBRequest> { }
    public sealed class PBCageGetHomeLayoutPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageGetHomeLayout.PBResponse> { }
}
