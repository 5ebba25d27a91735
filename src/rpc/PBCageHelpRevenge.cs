/*
 * Declares the cage help revenge call, with empty request and response bodies inside the common
 * envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCageHelpRevenge
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    /// <summary>
    /// Three empty sealed classes, one for each contract type here, close the generic serializer.
    /// Each type therefore gets its own named serializer class.
    /// </summary>
    public sealed class PBCageHelpRevengeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageHelpRevenge> { }
    public sealed class PBCageHelpRevengePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageHelpRevenge.PBRequest> { }
    public sealed class PBCageHelpRevengePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageHelpRevenge.PBResponse> { }
}
