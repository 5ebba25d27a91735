/*
 * Carries one alliance's war standing: id, icon, name, score and a list of PBWarPlayerInfo players
 * that starts empty. Tags 1-5 are the wire numbers and must stay fixed.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBAllianceWarStatus
    {
        [ProtoMember(1)] public long allianceId { get; set; }
        [ProtoMember(2)] public int icon { get; set; }
        [ProtoMember(3)] public string name { get; set; }
        [ProtoMember(4)] public List<PBWarPlayerInfo> players { get; set; } = new List<PBWarPlayerInfo>();
        [ProtoMember(5)] public int score { get; set; }
    }

    public sealed class PBAllianceWarStatusSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarStatus> { }
}
