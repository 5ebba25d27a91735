/*
 * Holds the settings of one level inside a raid entry: integer and float values, text fields and
 * two integer lists. All scalars are plain properties, so a zero, 0f or null value cannot be told
 * apart from an absent field.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBRaidLevelConf
    {
        [ProtoMember(1)] public int artId { get; set; }
        /// <summary>
        /// constrainData and rewardInfo are flat int lists, and the code gives their entries no
        /// structure, so any grouping of values is up to whoever reads them.
        /// </summary>
        [ProtoMember(2)] public List<int> constrainData { get; set; } = new List<int>();
        [ProtoMember(3)] public int difficulty { get; set; }
        [ProtoMember(4)] public int gid { get; set; }
        [ProtoMember(5)] public int heroExp { get; set; }
        [ProtoMember(6)] public int minUserLevel { get; set; }
        [ProtoMember(7)] public string monsterIcon { get; set; }
        [ProtoMember(8)] public string monsterName { get; set; }
        [ProtoMember(9)] public int playerExp { get; set; }
        [ProtoMember(10)] public float revisionAtk { get; set; }
        [ProtoMember(11)] public float revisionHp { get; set; }
        [ProtoMember(12)] public List<int> rewardInfo { get; set; } = new List<int>();
        [ProtoMember(13)] public int sceneDirection { get; set; }
        [ProtoMember(14)] public int specialEffectId { get; set; }
        [ProtoMember(15)] public int specialEffectLevel { get; set; }
    }
}
