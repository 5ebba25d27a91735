/*
 * Bundles the attacking player at tag 1 and the defending player at tag 2 with the playback data
 * at tag 3 into one protocol buffer record.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBBattleReport
    {
        [ProtoMember(1)] public PBPlayer attack { get; set; }
        [ProtoMember(2)] public PBPlayer defence { get; set; }
        [ProtoMember(3)] public LBE.Data.PlaybackData playback { get; set; }
    }

    public sealed class PBBattleReportSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBattleReport> { }
}
