/*
 * Protobuf message for an enemy attack entry: a name, an icon, a validity flag, a remaining time
 * held as a long, and a level. enemyName stays null when absent, and the other members read as
 * zero or false.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserEnemyAttack
    {
        [ProtoMember(1)] public string enemyName { get; set; }
        [ProtoMember(2)] public int icon { get; set; }
        [ProtoMember(3)] public bool isValid { get; set; }
        [ProtoMember(4)] public long leftTime { get; set; }
        [ProtoMember(5)] public int level { get; set; }
    }

    public sealed class PBViewUserEnemyAttackSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserEnemyAttack> { }
}
