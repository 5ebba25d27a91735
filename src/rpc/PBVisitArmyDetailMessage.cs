/*
 * Fetches another user's army detail. The request names a user id and a hero gid, and the response
 * returns hero data and power as int lists plus a playback version. The envelope and three empty
 * serializer subclasses follow the shared layout.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBVisitArmyDetailMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int heroGid { get; set; }
            [ProtoMember(2)] public long userId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Both lists start empty and are encoded as separate repeated fields, so an answer
            /// that omits them leaves them empty rather than null.
            /// </summary>
            [ProtoMember(1)] public List<int> heroData { get; set; } = new List<int>();
            [ProtoMember(2)] public List<int> heroPower { get; set; } = new List<int>();
            [ProtoMember(3)] public int playbackVersion { get; set; }
        }
    }

    public sealed class PBVisitArmyDetailMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBVisitArmyDetailMessage> { }
    public sealed class PBVisitArmyDetailMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBVisitArmyDetailMessage.PBRequest> { }
    public sealed class PBVisitArmyDetailMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBVisitArmyDetailMessage.PBResponse> { }
}
