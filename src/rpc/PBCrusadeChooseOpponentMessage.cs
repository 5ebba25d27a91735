/*
 * Protobuf-net contract for choosing a crusade opponent. The request passes an int id and the
 * response returns playback data. Fields 1 to 4 of the envelope carry the common and specific
 * request and response, and each type has its own sealed serializer class.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCrusadeChooseOpponentMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int id { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Has no initializer, so it stays null when the reply omits the field.
            /// </summary>
            [ProtoMember(1)] public LBE.Data.PlaybackData playback { get; set; }
        }
    }

    public sealed class PBCrusadeChooseOpponentMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeChooseOpponentMessage> { }
    public sealed class PBCrusadeChooseOpponentMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeChooseOpponentMessage.PBRequest> { }
    public sealed class PBCrusadeChooseOpponentMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeChooseOpponentMessage.PBResponse> { }
}
