/*
 * Fetches the base language configuration. The request sends one int key, and the response returns
 * the configuration as raw bytes.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetLanguageBaseConfMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A key of 0 is not written and reads back as 0.
            /// </summary>
            [ProtoMember(1)] public int l10key { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Carried as an opaque length-prefixed bytes field that this type does not parse. It
            /// is null when field 1 is absent.
            /// </summary>
            [ProtoMember(1)] public byte[] conf { get; set; }
        }
    }

    public sealed class PBGetLanguageBaseConfMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetLanguageBaseConfMessage> { }
    public sealed class PBGetLanguageBaseConfMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetLanguageBaseConfMessage.PBRequest> { }
    public sealed class PBGetLanguageBaseConfMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetLanguageBaseConfMessage.PBResponse> { }
}
