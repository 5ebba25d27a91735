/*
 * Sends one int index and gets an empty response, in the shared envelope of headers and bodies
 * under tags 1 to 4. Three empty sealed serializer subclasses go with it.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBSetUserSetMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Index 0 is the implicit default and is not written, so an omitted field and an
            /// explicit 0 arrive the same.
            /// </summary>
            [ProtoMember(1)] public int index { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBSetUserSetMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSetUserSetMessage> { }
    public sealed class PBSetUserSetMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSetUserSetMessage.PBRequest> { }
    public sealed class PBSetUserSetMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSetUserSetMessage.PBResponse> { }
}
