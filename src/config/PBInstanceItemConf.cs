/*
 * Holds one instance entry as a protobuf-net message. Each property is bound to a fixed wire field
 * number. Scalar properties read as zero, 0f or null when absent, and the two list properties
 * start empty, so readers can iterate them without null checks. The nested enums give names to
 * integer codes, but only PBInstanceType is used by a property here.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBInstanceItemConf
    {
        /// <summary>
        /// The number in each ProtoMember identifies the value on the wire, not the property name.
        /// Renaming a property leaves stored data readable, but renumbering or reusing a number
        /// makes existing data decode into the wrong property.
        /// </summary>
        [ProtoMember(1)] public int artId { get; set; }
        [ProtoMember(2)] public int bossId { get; set; }
        [ProtoMember(3)] public string descriptionId { get; set; }
        [ProtoMember(4)] public int enterStage { get; set; }
        [ProtoMember(5)] public int gold { get; set; }
        [ProtoMember(6)] public int heroExp { get; set; }
        [ProtoMember(7)] public int index { get; set; }
        [ProtoMember(8)] public int instanceId { get; set; }
        [ProtoMember(9)] public string instanceNameId { get; set; }
        [ProtoMember(10)] public int levelId { get; set; }
        [ProtoMember(11)] public int maxPlayCount { get; set; }
        [ProtoMember(12)] public int minUserLevel { get; set; }
        [ProtoMember(13)] public string monsterIcon { get; set; }
        [ProtoMember(14)] public int monsterId { get; set; }
        [ProtoMember(15)] public string monsterName { get; set; }
        [ProtoMember(16)] public string nameId { get; set; }
        [ProtoMember(17)] public int openLevelId { get; set; }
        /// <summary>
        /// Repeated entries are appended to this list as they are read. If the data has no entries,
        /// it stays the empty list created here rather than becoming null.
        /// </summary>
        [ProtoMember(18)] public List<int> opponentInfo { get; set; } = new List<int>();
        [ProtoMember(19)] public int playerExp { get; set; }
        [ProtoMember(20)] public int refreshCount { get; set; }
        [ProtoMember(21)] public float revisionAtk { get; set; }
        [ProtoMember(22)] public float revisionHp { get; set; }
        [ProtoMember(23)] public List<PBConfReward> reward { get; set; } = new List<PBConfReward>();
        [ProtoMember(24)] public int sceneDirection { get; set; }
        [ProtoMember(25)] public int soldierType { get; set; }
        [ProtoMember(26)] public int specialEffectId { get; set; }
        [ProtoMember(27)] public int specialEffectLevel { get; set; }
        [ProtoMember(28)] public int staminaCost { get; set; }
        [ProtoMember(29)] public int starCount { get; set; }
        /// <summary>
        /// Stored as the enum's integer value. Absent data yields default(PBInstanceType), which is
        /// AS (0), so AS cannot be told apart from a value that was never set.
        /// </summary>
        [ProtoMember(30)] public PBInstanceItemConf.PBInstanceType type { get; set; }
        [ProtoMember(31)] public int wallHp { get; set; }

        public enum PBInstanceDifficult
        {
            HARD = 0
        }

        public enum PBInstanceRank
        {
            Rank3 = 3
        }

        /// <summary>
        /// Values 0 to 8 are set explicitly. Because the integer is what gets serialized,
        /// renumbering a member changes how stored data is read.
        /// </summary>
        public enum PBInstanceType
        {
            AS = 0,
            CHOOSE_1_2 = 1,
            INSTANCE_TYPE_EASY = 2,
            INSTANCE_TYPE_HARD = 3,
            INSTANCE_TYPE_NORMAL = 4,
            TOM_JERRY = 5,
            TYPE_ELITE = 6,
            HeroicLevel = 7,
            NormalLevel = 8
        }
    }
}
