/*
 * Defines one skill as a protobuf-net message with field numbers 1 to 62. Most scalars are plain
 * properties that read as zero, false or null when absent. Some instead pair a nullable backing
 * field with an XxxSpecified property, the protobuf-net convention for recording whether a field
 * was present. Those values are written and read back as explicitly set even when they equal zero.
 * All lists start empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBSkillConf
    {
        [ProtoMember(1)] public int actTurning { get; set; }
        [ProtoMember(2)] public int affectHeight { get; set; }
        [ProtoMember(3)] public int affectWidth { get; set; }
        /// <summary>
        /// animations and animationWeights are separate lists, and nothing here requires them to
        /// have equal lengths. Code that pairs them by index has to check both counts.
        /// </summary>
        [ProtoMember(4)] public List<string> animations { get; set; } = new List<string>();
        [ProtoMember(5)] public List<int> animationWeights { get; set; } = new List<int>();
        [ProtoMember(6)] public float attackDelay { get; set; }
        [ProtoMember(7)] public List<float> attackDoTimes { get; set; } = new List<float>();
        [ProtoMember(8)] public List<int> attackTotalTimes { get; set; } = new List<int>();
        /// <summary>
        /// The getter returns 0 while _attackTypeEnum is null, so this property cannot distinguish
        /// "not set" from 0; attackTypeEnumSpecified does.
        /// </summary>
        [ProtoMember(9)] public int attackTypeEnum { get { return _attackTypeEnum ?? default(int); } set { _attackTypeEnum = value; } }
        /// <summary>
        /// Null means the field was not present. Any assignment through attackTypeEnum, including
        /// 0, makes it present.
        /// </summary>
        private int? _attackTypeEnum;
        /// <summary>
        /// How the setter behaves: when the field is unset, assigning true stores the current
        /// getter value 0, so the field becomes present with 0. When it holds 7, assigning false
        /// clears it to null and the getter falls back to 0. Assigning a value that matches the
        /// current state does nothing.
        /// </summary>
        public bool attackTypeEnumSpecified { get { return _attackTypeEnum != null; } set { if (value == (_attackTypeEnum == null)) _attackTypeEnum = value ? attackTypeEnum : null; } }
        [ProtoMember(10)] public List<int> banFlags { get; set; } = new List<int>();
        [ProtoMember(11)] public int bounceCount { get; set; }
        [ProtoMember(12)] public int bouncePower { get; set; }
        [ProtoMember(13)] public int bounceRadius { get; set; }
        [ProtoMember(14)] public int bounceTypeEnum { get; set; }
        [ProtoMember(15)] public List<int> branchInfo { get; set; } = new List<int>();
        /// <summary>
        /// Uses the same nullable pattern for a bool, so an explicitly assigned false is kept as
        /// present. By contrast, shakeCamera is a plain bool, and its false cannot be told apart
        /// from absent.
        /// </summary>
        [ProtoMember(16)] public bool canBeDispeled { get { return _canBeDispeled ?? default(bool); } set { _canBeDispeled = value; } }
        private bool? _canBeDispeled;
        public bool canBeDispeledSpecified { get { return _canBeDispeled != null; } set { if (value == (_canBeDispeled == null)) _canBeDispeled = value ? canBeDispeled : null; } }
        [ProtoMember(17)] public int cooldown { get; set; }
        [ProtoMember(18)] public int costId { get; set; }
        [ProtoMember(19)] public string deadEffect { get; set; }
        /// <summary>
        /// PBSkillEffectDetailConf entries are kept in read order, and an absent list stays empty.
        /// </summary>
        [ProtoMember(20)] public List<PBSkillEffectDetailConf> effectDetailList { get; set; } = new List<PBSkillEffectDetailConf>();
        [ProtoMember(21)] public string endEffect { get; set; }
        [ProtoMember(22)] public int energeCost { get; set; }
        [ProtoMember(23)] public List<int> extras { get; set; } = new List<int>();
        [ProtoMember(24)] public string flyEffect { get; set; }
        [ProtoMember(25)] public int gid { get; set; }
        [ProtoMember(26)] public int gravity { get; set; }
        [ProtoMember(27)] public string healEffect { get; set; }
        [ProtoMember(28)] public int hitBone { get; set; }
        [ProtoMember(29)] public string hitEffect { get; set; }
        [ProtoMember(30)] public float hitEffectOffset { get; set; }
        [ProtoMember(31)] public string hitSound { get; set; }
        [ProtoMember(32)] public int hurtDuration { get; set; }
        [ProtoMember(33)] public string icon { get; set; }
        /// <summary>
        /// A string needs no backing field: presence simply means non-null. Assigning false sets
        /// icon to null, and assigning true has no effect because there is no value to restore.
        /// </summary>
        public bool iconSpecified { get { return icon != null; } set { if (!value) icon = null; } }
        /// <summary>
        /// iconInt is declared as a string, and unlike icon it has no Specified companion.
        /// </summary>
        [ProtoMember(34)] public string iconInt { get; set; }
        [ProtoMember(35)] public int interruptPower { get; set; }
        [ProtoMember(36)] public bool isBad { get { return _isBad ?? default(bool); } set { _isBad = value; } }
        private bool? _isBad;
        public bool isBadSpecified { get { return _isBad != null; } set { if (value == (_isBad == null)) _isBad = value ? isBad : null; } }
        /// <summary>
        /// PBSkillLevelConf entries keep their serialized order, and an entry's position is the
        /// only thing that places it in the list.
        /// </summary>
        [ProtoMember(37)] public List<PBSkillLevelConf> levelConfs { get; set; } = new List<PBSkillLevelConf>();
        [ProtoMember(38)] public string nameId { get; set; }
        /// <summary>
        /// Works like iconSpecified: present means non-null.
        /// </summary>
        public bool nameIdSpecified { get { return nameId != null; } set { if (!value) nameId = null; } }
        /// <summary>
        /// nameIdInt is a separate int field with its own presence flag, independent of the string
        /// nameId, so both can be present at once.
        /// </summary>
        [ProtoMember(39)] public int nameIdInt { get { return _nameIdInt ?? default(int); } set { _nameIdInt = value; } }
        private int? _nameIdInt;
        public bool nameIdIntSpecified { get { return _nameIdInt != null; } set { if (value == (_nameIdInt == null)) _nameIdInt = value ? nameIdInt : null; } }
        [ProtoMember(40)] public int pathType { get; set; }
        [ProtoMember(41)] public bool shakeCamera { get; set; }
        [ProtoMember(42)] public float shakeDelay { get; set; }
        [ProtoMember(43)] public float shakeDuration { get; set; }
        [ProtoMember(44)] public List<float> shakePowers { get; set; } = new List<float>();
        [ProtoMember(45)] public int spellExecuteTypeEnum { get { return _spellExecuteTypeEnum ?? default(int); } set { _spellExecuteTypeEnum = value; } }
        private int? _spellExecuteTypeEnum;
        public bool spellExecuteTypeEnumSpecified { get { return _spellExecuteTypeEnum != null; } set { if (value == (_spellExecuteTypeEnum == null)) _spellExecuteTypeEnum = value ? spellExecuteTypeEnum : null; } }
        [ProtoMember(46)] public int spellType { get; set; }
        [ProtoMember(47)] public int splashRadius { get; set; }
        [ProtoMember(48)] public string starSound { get; set; }
        [ProtoMember(49)] public int steelArmorPower { get; set; }
        /// <summary>
        /// For this enum, default(PBTargetGroup) is the member with value 0, which the getter
        /// returns while the field is unset.
        /// </summary>
        [ProtoMember(50)] public PBTargetGroup targetGroupEnum { get { return _targetGroupEnum ?? default(PBTargetGroup); } set { _targetGroupEnum = value; } }
        private PBTargetGroup? _targetGroupEnum;
        public bool targetGroupEnumSpecified { get { return _targetGroupEnum != null; } set { if (value == (_targetGroupEnum == null)) _targetGroupEnum = value ? targetGroupEnum : null; } }
        [ProtoMember(51)] public int targetPositionEnum { get { return _targetPositionEnum ?? default(int); } set { _targetPositionEnum = value; } }
        private int? _targetPositionEnum;
        public bool targetPositionEnumSpecified { get { return _targetPositionEnum != null; } set { if (value == (_targetPositionEnum == null)) _targetPositionEnum = value ? targetPositionEnum : null; } }
        [ProtoMember(52)] public int targetPriority2Enum { get { return _targetPriority2Enum ?? default(int); } set { _targetPriority2Enum = value; } }
        private int? _targetPriority2Enum;
        public bool targetPriority2EnumSpecified { get { return _targetPriority2Enum != null; } set { if (value == (_targetPriority2Enum == null)) _targetPriority2Enum = value ? targetPriority2Enum : null; } }
        [ProtoMember(53)] public int targetPriorityEnum { get { return _targetPriorityEnum ?? default(int); } set { _targetPriorityEnum = value; } }
        private int? _targetPriorityEnum;
        public bool targetPriorityEnumSpecified { get { return _targetPriorityEnum != null; } set { if (value == (_targetPriorityEnum == null)) _targetPriorityEnum = value ? targetPriorityEnum : null; } }
        [ProtoMember(54)] public int triggerPossibility { get; set; }
        /// <summary>
        /// triggerTypeEnum, like bounceTypeEnum, is a plain int without presence tracking, so a
        /// zero here reads back the same as an absent field.
        /// </summary>
        [ProtoMember(55)] public int triggerTypeEnum { get; set; }
        [ProtoMember(56)] public float weaponRepeatDelayTime { get; set; }
        /// <summary>
        /// Uses the same presence tracking as the other nullable Enum fields; weaponRepeatDelayTime
        /// above is a plain float with no such flag.
        /// </summary>
        [ProtoMember(57)] public int weaponRepeatTypeEnum { get { return _weaponRepeatTypeEnum ?? default(int); } set { _weaponRepeatTypeEnum = value; } }
        private int? _weaponRepeatTypeEnum;
        public bool weaponRepeatTypeEnumSpecified { get { return _weaponRepeatTypeEnum != null; } set { if (value == (_weaponRepeatTypeEnum == null)) _weaponRepeatTypeEnum = value ? weaponRepeatTypeEnum : null; } }
        [ProtoMember(58)] public int weaponsCount { get; set; }
        [ProtoMember(59)] public float weaponSpeed { get; set; }
        /// <summary>
        /// The X, Y and Z position lists are independent repeated fields whose equal length is not
        /// enforced. Index i forms a complete position only when all three lists have an entry i.
        /// </summary>
        [ProtoMember(60)] public List<float> weaponStartPositionXs { get; set; } = new List<float>();
        [ProtoMember(61)] public List<float> weaponStartPositionYs { get; set; } = new List<float>();
        [ProtoMember(62)] public List<float> weaponStartPositionZs { get; set; } = new List<float>();
    }
}
