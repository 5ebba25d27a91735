/*
 * Decomposes gems. The request sends two int lists, counts and ids, and the response returns a
 * single reward view, all inside the shared four-field envelope with its own sealed serializers.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGemDecomposeMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// gemCount and gid are separate repeated fields. Nothing here keeps their lengths
            /// equal or pairs them by index, so any pairing is up to the code that fills and reads
            /// them. Both are written unpacked, with one key per element.
            /// </summary>
            [ProtoMember(1)] public List<int> gemCount { get; set; } = new List<int>();
            [ProtoMember(2)] public List<int> gid { get; set; } = new List<int>();
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// A single reward, unlike the activation-code and daily-task responses, which return
            /// lists.
            /// </summary>
            [ProtoMember(1)] public view.PBViewReward reward { get; set; }
        }
    }

    public sealed class PBGemDecomposeMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemDecomposeMessage> { }
    public sealed class PBGemDecomposeMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemDecomposeMessage.PBRequest> { }
    public sealed class PBGemDecomposeMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemDecomposeMessage.PBResponse> { }
}
