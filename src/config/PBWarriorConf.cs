/*
 * Protobuf description of one warrior. Six base combat stats record whether they were sent, while
 * size, speed and hurt rate are plain values. It also holds an optional nested PBHeroConf and a
 * list of per-level PBWarriorLevelConf entries. The nullable-backed members let readers tell an
 * explicit 0 from an absent value, which the plain int members cannot. The nested hero part uses
 * the same two styles for its energy and killToHeal values.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBWarriorConf
    {
        /// <summary>
        /// The getter falls back to 0 when no value is stored. The setter always stores, so
        /// assigning 0 still makes the value present.
        /// </summary>
        [ProtoMember(1)] public int baseCritical { get { return _baseCritical ?? default(int); } set { _baseCritical = value; } }
        /// <summary>
        /// Null means absent on the wire. This field is the single source for both baseCritical and
        /// baseCriticalSpecified.
        /// </summary>
        private int? _baseCritical;
        /// <summary>
        /// Reading tells whether a value is stored. Writing acts only when it would change that:
        /// true on an unset member stores 0, and false on a set member drops the value. For
        /// example, setting baseCritical to 5 and then baseCriticalSpecified to false makes
        /// baseCritical read 0 again.
        /// </summary>
        public bool baseCriticalSpecified { get { return _baseCritical != null; } set { if (value == (_baseCritical == null)) _baseCritical = value ? baseCritical : null; } }
        /// <summary>
        /// baseDodge through baseViolence repeat the same nullable-backed pattern, each with its
        /// own backing field and Specified member.
        /// </summary>
        [ProtoMember(2)] public int baseDodge { get { return _baseDodge ?? default(int); } set { _baseDodge = value; } }
        private int? _baseDodge;
        public bool baseDodgeSpecified { get { return _baseDodge != null; } set { if (value == (_baseDodge == null)) _baseDodge = value ? baseDodge : null; } }
        [ProtoMember(3)] public int baseHpPerSecond { get { return _baseHpPerSecond ?? default(int); } set { _baseHpPerSecond = value; } }
        private int? _baseHpPerSecond;
        public bool baseHpPerSecondSpecified { get { return _baseHpPerSecond != null; } set { if (value == (_baseHpPerSecond == null)) _baseHpPerSecond = value ? baseHpPerSecond : null; } }
        [ProtoMember(4)] public int baseShoot { get { return _baseShoot ?? default(int); } set { _baseShoot = value; } }
        private int? _baseShoot;
        public bool baseShootSpecified { get { return _baseShoot != null; } set { if (value == (_baseShoot == null)) _baseShoot = value ? baseShoot : null; } }
        [ProtoMember(5)] public int baseTenacity { get { return _baseTenacity ?? default(int); } set { _baseTenacity = value; } }
        private int? _baseTenacity;
        public bool baseTenacitySpecified { get { return _baseTenacity != null; } set { if (value == (_baseTenacity == null)) _baseTenacity = value ? baseTenacity : null; } }
        [ProtoMember(6)] public int baseViolence { get { return _baseViolence ?? default(int); } set { _baseViolence = value; } }
        private int? _baseViolence;
        public bool baseViolenceSpecified { get { return _baseViolence != null; } set { if (value == (_baseViolence == null)) _baseViolence = value ? baseViolence : null; } }
        [ProtoMember(7)] public int gid { get; set; }
        [ProtoMember(8)] public int height { get; set; }
        /// <summary>
        /// Nested hero stats. This stays null unless the data carries tag 9, so check it before
        /// reading.
        /// </summary>
        [ProtoMember(9)] public PBWarriorConf.PBHeroConf hero { get; set; }
        [ProtoMember(10)] public int hurtRate { get; set; }
        [ProtoMember(11)] public int moveSpeed { get; set; }
        /// <summary>
        /// Starts empty; entries keep the order in which they arrive.
        /// </summary>
        [ProtoMember(12)] public List<PBWarriorLevelConf> warriorLevel { get; set; } = new List<PBWarriorLevelConf>();
        [ProtoMember(13)] public int width { get; set; }

        /// <summary>
        /// Hero-specific growth and energy values nested in PBWarriorConf. Its tags restart at 1
        /// because they are scoped to this nested message.
        /// </summary>
        [ProtoContract]
        public class PBHeroConf
        {
            [ProtoMember(1)] public int apGrow { get; set; }
            [ProtoMember(2)] public int attackGrow { get; set; }
            [ProtoMember(3)] public int baseAp { get; set; }
            [ProtoMember(4)] public int baseAttack { get; set; }
            [ProtoMember(5)] public int baseHp { get; set; }
            [ProtoMember(6)] public int baseMagicArmor { get; set; }
            [ProtoMember(7)] public int basePhysicalArmor { get; set; }
            /// <summary>
            /// Same nullable-backed pattern as the outer base stats: energyInitial reads 0 when
            /// absent, and energyInitialSpecified reports presence.
            /// </summary>
            [ProtoMember(8)] public int energyInitial { get { return _energyInitial ?? default(int); } set { _energyInitial = value; } }
            private int? _energyInitial;
            public bool energyInitialSpecified { get { return _energyInitial != null; } set { if (value == (_energyInitial == null)) _energyInitial = value ? energyInitial : null; } }
            /// <summary>
            /// energyReduce, energyRestorePerKill, energyRestorePerSec and killToHeal follow the
            /// same pattern. The growth, armor and maxEnergy members are plain ints that read 0
            /// when absent.
            /// </summary>
            [ProtoMember(9)] public int energyReduce { get { return _energyReduce ?? default(int); } set { _energyReduce = value; } }
            private int? _energyReduce;
            public bool energyReduceSpecified { get { return _energyReduce != null; } set { if (value == (_energyReduce == null)) _energyReduce = value ? energyReduce : null; } }
            [ProtoMember(10)] public int energyRestorePerKill { get { return _energyRestorePerKill ?? default(int); } set { _energyRestorePerKill = value; } }
            private int? _energyRestorePerKill;
            public bool energyRestorePerKillSpecified { get { return _energyRestorePerKill != null; } set { if (value == (_energyRestorePerKill == null)) _energyRestorePerKill = value ? energyRestorePerKill : null; } }
            [ProtoMember(11)] public int energyRestorePerSec { get { return _energyRestorePerSec ?? default(int); } set { _energyRestorePerSec = value; } }
            private int? _energyRestorePerSec;
            public bool energyRestorePerSecSpecified { get { return _energyRestorePerSec != null; } set { if (value == (_energyRestorePerSec == null)) _energyRestorePerSec = value ? energyRestorePerSec : null; } }
            [ProtoMember(12)] public int hpGrow { get; set; }
            [ProtoMember(13)] public int killToHeal { get { return _killToHeal ?? default(int); } set { _killToHeal = value; } }
            private int? _killToHeal;
            public bool killToHealSpecified { get { return _killToHeal != null; } set { if (value == (_killToHeal == null)) _killToHeal = value ? killToHeal : null; } }
            [ProtoMember(14)] public int magicArmorGrow { get; set; }
            [ProtoMember(15)] public int maxEnergy { get; set; }
            [ProtoMember(16)] public int physicalArmorGrow { get; set; }
            [ProtoMember(17)] public int upgrade { get; set; }
        }
    }
}
