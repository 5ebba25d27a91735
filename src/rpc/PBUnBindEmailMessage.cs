/*
 * Unbinds an email. The request sends a game server token and a server id, and the response may
 * carry a cooldown time whose presence is tracked apart from its value. The envelope and
 * serializer subclasses follow the shared layout.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBUnBindEmailMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public string gameServerToken { get; set; }
            [ProtoMember(2)] public int serverId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public int cooldownTime { get { return _cooldownTime ?? default(int); } set { _cooldownTime = value; } }
            private int? _cooldownTime;
            /// <summary>
            /// protobuf-net reads this Specified pair to decide whether tag 1 is written. For
            /// example, when unset, cooldownTime reads 0 and this is false. Assigning 0 makes it
            /// true, and setting this false clears it back to null.
            /// </summary>
            public bool cooldownTimeSpecified { get { return _cooldownTime != null; } set { if (value == (_cooldownTime == null)) _cooldownTime = value ? cooldownTime : null; } }
        }
    }

    public sealed class PBUnBindEmailMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBUnBindEmailMessage> { }
    public sealed class PBUnBindEmailMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBUnBindEmailMessage.PBRequest> { }
    public sealed class PBUnBindEmailMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBUnBindEmailMessage.PBResponse> { }
}
