/*
 * Carries a mystery refresh call. Its request holds a single bool flag, and its response is empty.
 * The headers and bodies follow the shared four-tag envelope, and the serializer types bind the
 * generic serializer to each type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBMysteryRefreshMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// false is the default and is not written, so an unset flag and an explicit false look
            /// the same to the receiver.
            /// </summary>
            [ProtoMember(1)] public bool useMojo { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBMysteryRefreshMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMysteryRefreshMessage> { }
    public sealed class PBMysteryRefreshMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMysteryRefreshMessage.PBRequest> { }
    public sealed class PBMysteryRefreshMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMysteryRefreshMessage.PBResponse> { }
}
