/*
 * Protobuf record of one elite instance on fields 1 to 18. It combines string ids for text,
 * monster and scene, integer costs and gains, two float revision factors, and two lists: integer
 * constraint data and PBConfReward entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBEliteInstanceConf
    {
        /// <summary>
        /// Integer list whose meaning depends on the reading code; it is empty when absent.
        /// </summary>
        [ProtoMember(1)] public List<int> constrainData { get; set; } = new List<int>();
        [ProtoMember(2)] public string descriptionId { get; set; }
        [ProtoMember(3)] public int enterStage { get; set; }
        [ProtoMember(4)] public int gold { get; set; }
        [ProtoMember(5)] public int heroExp { get; set; }
        [ProtoMember(6)] public int instanceId { get; set; }
        [ProtoMember(7)] public string monsterIcon { get; set; }
        [ProtoMember(8)] public int monsterId { get; set; }
        [ProtoMember(9)] public string monsterName { get; set; }
        [ProtoMember(10)] public string nameId { get; set; }
        [ProtoMember(11)] public int playerExp { get; set; }
        /// <summary>
        /// Float factors, unlike the integer fields around them; an absent value reads as 0, not 1.
        /// </summary>
        [ProtoMember(12)] public float revisionAtk { get; set; }
        [ProtoMember(13)] public float revisionHp { get; set; }
        /// <summary>
        /// The same PBConfReward entry type serves here as in the daily task and gem records.
        /// </summary>
        [ProtoMember(14)] public List<PBConfReward> reward { get; set; } = new List<PBConfReward>();
        [ProtoMember(15)] public string scene { get; set; }
        [ProtoMember(16)] public int sceneColor { get; set; }
        [ProtoMember(17)] public int staminaCost { get; set; }
        [ProtoMember(18)] public int wallHp { get; set; }
    }
}
