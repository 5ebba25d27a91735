/*
 * Full protobuf description of one warrior item under tags 1 to 89. Stats, growth and energy
 * values are kept as int lists, alongside model and effect names and ids into other tables. UI and
 * scene placement are kept as separate float X, Y and Z members. Each list starts empty, so an
 * absent list reads as zero entries rather than null. Only descId and nameId track presence, and
 * they do so through null rather than a backing field.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBWarriorItemConf
    {
        /// <summary>
        /// Stat members are lists, not single values. Nothing here ties the lengths of two lists
        /// together, so do not assume matching lengths when indexing across them.
        /// </summary>
        [ProtoMember(1)] public List<int> apGrow_X10 { get; set; } = new List<int>();
        [ProtoMember(2)] public string attackedPoint { get; set; }
        [ProtoMember(3)] public List<int> attackGrow_X10 { get; set; } = new List<int>();
        /// <summary>
        /// attackRange is a single float, unlike the list-valued stats around it.
        /// </summary>
        [ProtoMember(4)] public float attackRange { get; set; }
        [ProtoMember(5)] public List<int> baseAp { get; set; } = new List<int>();
        [ProtoMember(6)] public List<int> baseAttack { get; set; } = new List<int>();
        [ProtoMember(7)] public List<int> baseCritical { get; set; } = new List<int>();
        [ProtoMember(8)] public List<int> baseDodge { get; set; } = new List<int>();
        [ProtoMember(9)] public List<int> baseHp { get; set; } = new List<int>();
        [ProtoMember(10)] public List<int> baseHpPerSecond { get; set; } = new List<int>();
        [ProtoMember(11)] public List<int> baseMagicArmor { get; set; } = new List<int>();
        [ProtoMember(12)] public List<int> basePhysicalArmor { get; set; } = new List<int>();
        [ProtoMember(13)] public int basePowerRankId { get; set; }
        [ProtoMember(14)] public List<int> baseShoot { get; set; } = new List<int>();
        [ProtoMember(15)] public List<int> baseTenacity { get; set; } = new List<int>();
        [ProtoMember(16)] public List<int> baseVamp_X10000 { get; set; } = new List<int>();
        [ProtoMember(17)] public List<int> baseViolence_X10000 { get; set; } = new List<int>();
        [ProtoMember(18)] public int battleSize { get; set; }
        /// <summary>
        /// Reads BOSS when the data omits it, since BOSS is 0 in PBWarriorCategory.
        /// </summary>
        [ProtoMember(19)] public PBWarriorCategory category { get; set; }
        /// <summary>
        /// chestPosition, feetPosition, headPosition, dialogPos and dialogRot are each split into
        /// X, Y and Z floats. Each axis defaults to 0 on its own, so a partly sent point keeps 0 in
        /// the missing axes.
        /// </summary>
        [ProtoMember(20)] public float chestPositionX { get; set; }
        [ProtoMember(21)] public float chestPositionY { get; set; }
        [ProtoMember(22)] public float chestPositionZ { get; set; }
        [ProtoMember(23)] public List<int> damageFree { get; set; } = new List<int>();
        [ProtoMember(24)] public List<string> deadEffect { get; set; } = new List<string>();
        /// <summary>
        /// deadEffect and deadEffectDelay are separate lists, and nothing here keeps them the same
        /// length.
        /// </summary>
        [ProtoMember(25)] public List<float> deadEffectDelay { get; set; } = new List<float>();
        [ProtoMember(26)] public string descId { get; set; }
        /// <summary>
        /// Reports true whenever descId is non-null. Setting false clears descId, while setting
        /// true does nothing, so presence can only be turned on by assigning a string.
        /// </summary>
        public bool descIdSpecified { get { return descId != null; } set { if (!value) descId = null; } }
        [ProtoMember(27)] public float dialogPosX { get; set; }
        [ProtoMember(28)] public float dialogPosY { get; set; }
        [ProtoMember(29)] public float dialogPosZ { get; set; }
        [ProtoMember(30)] public float dialogRotX { get; set; }
        [ProtoMember(31)] public float dialogRotY { get; set; }
        [ProtoMember(32)] public float dialogRotZ { get; set; }
        [ProtoMember(33)] public float dialogScale { get; set; }
        /// <summary>
        /// Holds PBSkillEffectDetailConf entries in arrival order, and stays empty when none are
        /// sent.
        /// </summary>
        [ProtoMember(34)] public List<PBSkillEffectDetailConf> effectDetailList { get; set; } = new List<PBSkillEffectDetailConf>();
        [ProtoMember(35)] public List<int> energyInitial { get; set; } = new List<int>();
        [ProtoMember(36)] public List<int> energyReduce { get; set; } = new List<int>();
        [ProtoMember(37)] public List<int> energyRestorePerKill { get; set; } = new List<int>();
        [ProtoMember(38)] public List<int> energyRestorePerSec { get; set; } = new List<int>();
        [ProtoMember(39)] public int evolveConfId { get; set; }
        [ProtoMember(40)] public int expFactor { get; set; }
        [ProtoMember(41)] public float feetPositionX { get; set; }
        [ProtoMember(42)] public float feetPositionY { get; set; }
        [ProtoMember(43)] public float feetPositionZ { get; set; }
        /// <summary>
        /// gid is a plain int and reads 0 when absent, so 0 cannot be told apart from a missing id.
        /// </summary>
        [ProtoMember(44)] public int gid { get; set; }
        /// <summary>
        /// headPoint, leftPoint, rightPoint and attackedPoint are strings that are null when
        /// absent. Unlike descId and nameId, they have no Specified member.
        /// </summary>
        [ProtoMember(45)] public string headPoint { get; set; }
        [ProtoMember(46)] public float headPositionX { get; set; }
        [ProtoMember(47)] public float headPositionY { get; set; }
        [ProtoMember(48)] public float headPositionZ { get; set; }
        [ProtoMember(49)] public int height { get; set; }
        [ProtoMember(50)] public List<int> hpGrow_X10 { get; set; } = new List<int>();
        /// <summary>
        /// hurtRate here is a float list, whereas PBWarriorConf.hurtRate is a single int.
        /// </summary>
        [ProtoMember(51)] public List<float> hurtRate { get; set; } = new List<float>();
        [ProtoMember(52)] public string icon { get; set; }
        /// <summary>
        /// intensifyId and intensifyIdInt are two separate lists, of strings and of ints. They are
        /// filled independently from tags 53 and 54.
        /// </summary>
        [ProtoMember(53)] public List<string> intensifyId { get; set; } = new List<string>();
        [ProtoMember(54)] public List<int> intensifyIdInt { get; set; } = new List<int>();
        [ProtoMember(55)] public List<int> killToHeal { get; set; } = new List<int>();
        [ProtoMember(56)] public string leftPoint { get; set; }
        [ProtoMember(57)] public List<int> magicArmorGrow_X10 { get; set; } = new List<int>();
        [ProtoMember(58)] public int masteryType { get; set; }
        [ProtoMember(59)] public List<int> maxEnergy { get; set; } = new List<int>();
        [ProtoMember(60)] public int mirror { get; set; }
        [ProtoMember(61)] public string model { get; set; }
        /// <summary>
        /// moveActRate and moveSpeed each come as a float list and as an int list with the _X10
        /// suffix. These sit under different tags and are read independently.
        /// </summary>
        [ProtoMember(62)] public List<float> moveActRate { get; set; } = new List<float>();
        [ProtoMember(63)] public List<int> moveActRate_X10 { get; set; } = new List<int>();
        [ProtoMember(64)] public List<float> moveSpeed { get; set; } = new List<float>();
        [ProtoMember(65)] public List<int> moveSpeed_X10 { get; set; } = new List<int>();
        [ProtoMember(66)] public string nameId { get; set; }
        /// <summary>
        /// Same null-based presence rule as descIdSpecified.
        /// </summary>
        public bool nameIdSpecified { get { return nameId != null; } set { if (!value) nameId = null; } }
        [ProtoMember(67)] public List<int> petInfo { get; set; } = new List<int>();
        [ProtoMember(68)] public List<int> physicalArmorGrow_X10 { get; set; } = new List<int>();
        [ProtoMember(69)] public string playEffect { get; set; }
        [ProtoMember(70)] public int powerGoldId { get; set; }
        [ProtoMember(71)] public int powerRankGrowId { get; set; }
        [ProtoMember(72)] public int quality { get; set; }
        [ProtoMember(73)] public List<int> realMagic { get; set; } = new List<int>();
        [ProtoMember(74)] public List<int> realPhysical { get; set; } = new List<int>();
        [ProtoMember(75)] public List<int> recommendArt { get; set; } = new List<int>();
        [ProtoMember(76)] public float recruitDirection { get; set; }
        [ProtoMember(77)] public string rightPoint { get; set; }
        [ProtoMember(78)] public float sceneSize { get; set; }
        [ProtoMember(79)] public int sfConfId { get; set; }
        [ProtoMember(80)] public int sfId { get; set; }
        [ProtoMember(81)] public float shadowX { get; set; }
        [ProtoMember(82)] public float shadowY { get; set; }
        [ProtoMember(83)] public List<int> showFollow { get; set; } = new List<int>();
        [ProtoMember(84)] public string texture { get; set; }
        [ProtoMember(85)] public int type { get; set; }
        [ProtoMember(86)] public float uiDirection { get; set; }
        [ProtoMember(87)] public float uiSize { get; set; }
        [ProtoMember(88)] public int upgradeCount { get; set; }
        [ProtoMember(89)] public int width { get; set; }
    }
}
