/*
 * Looks up a user by name. The request holds one string and the response holds one simple user
 * view, each wrapped in the shared four-field envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBFindUserMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A null name is skipped on write and reads back as null.
            /// </summary>
            [ProtoMember(1)] public string name { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// When this is null, field 1 is omitted and the deserialized response also has null
            /// here, which readers must handle.
            /// </summary>
            [ProtoMember(1)] public view.PBViewUserSimple user { get; set; }
        }
    }

    public sealed class PBFindUserMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBFindUserMessage> { }
    public sealed class PBFindUserMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBFindUserMessage.PBRequest> { }
    public sealed class PBFindUserMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBFindUserMessage.PBResponse> { }
}
