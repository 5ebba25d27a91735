using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceWarSelectPlayer
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// The list starts empty, so a request built without adding ids sends no entries for
            /// tag 1 rather than failing on null.
            /// </summary>
            [ProtoMember(1)] public List<long> selectPlayer { get; set; } = new List<long>();
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceWarSelectPlayerSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarSelectPlayer> { }
    public sealed class PBAllianceWarSelectPlayerPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarSelectPlayer.PBRequest> { }
    public sealed class PBAllianceWarSelectPlayerPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarSelectPlayer.PBResponse> { }
}
