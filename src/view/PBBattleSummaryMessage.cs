/*
 * Reports a battle's outcome as two repeated int lists and a leftWin flag; because leftWin is a
 * plain bool, a message that lacks it reads back as false.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBBattleSummaryMessage
    {
        [ProtoMember(1)] public List<int> leftWarriorDead { get; set; } = new List<int>();
        [ProtoMember(2)] public bool leftWin { get; set; }
        [ProtoMember(3)] public List<int> rightWarriorDead { get; set; } = new List<int>();
    }

    public sealed class PBBattleSummaryMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBattleSummaryMessage> { }
}
