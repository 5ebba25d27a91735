/*
 * Declares the protobuf-net contract for registering a device string. The envelope carries the
 * shared headers and this call's request and response under tags 1 to 4, the response body has no
 * fields, and each type gets an empty sealed serializer subclass.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBRegisterIOSNoteMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Sent as a length-delimited string under tag 1, and a null value is left off the
            /// wire.
            /// </summary>
            [ProtoMember(1)] public string device { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBRegisterIOSNoteMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRegisterIOSNoteMessage> { }
    public sealed class PBRegisterIOSNoteMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRegisterIOSNoteMessage.PBRequest> { }
    public sealed class PBRegisterIOSNoteMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRegisterIOSNoteMessage.PBResponse> { }
}
