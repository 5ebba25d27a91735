using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceWarMap
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long warId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<view.PBAllianceWarStatus> alliances { get; set; } = new List<view.PBAllianceWarStatus>();
            [ProtoMember(2)] public List<long> attackedEnemy { get; set; } = new List<long>();
            [ProtoMember(3)] public long endTime { get; set; }
            /// <summary>
            /// The getter turns an unset value into 0. The setter always stores the given value, so
            /// assigning 0 still marks the field present and gets it written.
            /// </summary>
            [ProtoMember(4)] public int remainAttack { get { return _remainAttack ?? default(int); } set { _remainAttack = value; } }
            private int? _remainAttack;
            /// <summary>
            /// protobuf-net checks this companion property to decide whether to write remainAttack.
            /// For example, a new instance reads false; setting remainAttack to 0 makes it true;
            /// setting this to false clears the backing value to null; setting it to true while
            /// unset stores 0.
            /// </summary>
            public bool remainAttackSpecified { get { return _remainAttack != null; } set { if (value == (_remainAttack == null)) _remainAttack = value ? remainAttack : null; } }
            [ProtoMember(5)] public long warId { get; set; }
            [ProtoMember(6)] public int warStatus { get; set; }
        }
    }

    public sealed class PBAllianceWarMapSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarMap> { }
    public sealed class PBAllianceWarMapPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarMap.PBRequest> { }
    public sealed class PBAllianceWarMapPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarMap.PBResponse> { }
}
