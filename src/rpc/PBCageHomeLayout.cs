/*
 * Wire contract for sending a cage home layout. The request holds only a layout message, and the
 * reply body is empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCageHomeLayout
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// The sole request field. If left null it is skipped on the wire, and the reader then
            /// sees a null layout rather than an empty one.
            /// </summary>
            [ProtoMember(1)] public view.PBViewLayout layout { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBCageHomeLayoutSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageHomeLayout> { }
    public sealed class PBCageHomeLayoutPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageHomeLayout.PBRequest> { }
    public sealed class PBCageHomeLayoutPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageHomeLayout.PBResponse> { }
}
