/*
 * Describes the login exchange. The request sends device, account and language details plus a
 * server number. The response returns a token, a list of names and an integer setting. Both bodies
 * sit in the standard envelope at tags 2 and 4. The serializer types bind the generic serializer
 * to each type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBLoginMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public string deviceId { get; set; }
            [ProtoMember(2)] public string deviceModel { get; set; }
            [ProtoMember(3)] public string email { get; set; }
            [ProtoMember(4)] public long id { get; set; }
            [ProtoMember(5)] public string languageCode { get; set; }
            [ProtoMember(6)] public string password { get; set; }
            /// <summary>
            /// An int is written as a plain varint, so a negative serverId would take ten bytes on
            /// the wire.
            /// </summary>
            [ProtoMember(7)] public int serverId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public int autoL10nSet { get; set; }
            /// <summary>
            /// Repeated strings keep their order on the wire. The list starts empty, so a response
            /// with no names decodes to an empty list, not null.
            /// </summary>
            [ProtoMember(2)] public List<string> name { get; set; } = new List<string>();
            [ProtoMember(3)] public string token { get; set; }
        }
    }

    public sealed class PBLoginMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBLoginMessage> { }
    public sealed class PBLoginMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBLoginMessage.PBRequest> { }
    public sealed class PBLoginMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBLoginMessage.PBResponse> { }
}
