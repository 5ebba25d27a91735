/*
 * Holds per-level data for a skill: rate and spell values, a list of PBSkillEffectConf effects,
 * float slots field0 to field6 and three Int-suffixed companions. Fields with a nullable backing
 * field and an XxxSpecified pair keep whether they were present. autoSpellDelay,
 * autoSpellDuration, autoSpellLevel, extraDamageInt and extraShoot_X10000 are plain properties
 * that read as 0 both when absent and when set to 0.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBSkillLevelConf
    {
        /// <summary>
        /// apRate_X10000 is stored and returned exactly as an int. The getter gives 0 while unset,
        /// and apRate_X10000Specified separates that case from a stored 0.
        /// </summary>
        [ProtoMember(1)] public int apRate_X10000 { get { return _apRate_X10000 ?? default(int); } set { _apRate_X10000 = value; } }
        private int? _apRate_X10000;
        /// <summary>
        /// Assigning true to an unset flag stores 0 and makes the field present; assigning false to
        /// a present flag sets it back to null.
        /// </summary>
        public bool apRate_X10000Specified { get { return _apRate_X10000 != null; } set { if (value == (_apRate_X10000 == null)) _apRate_X10000 = value ? apRate_X10000 : null; } }
        [ProtoMember(2)] public int attackRate_X10000 { get { return _attackRate_X10000 ?? default(int); } set { _attackRate_X10000 = value; } }
        private int? _attackRate_X10000;
        public bool attackRate_X10000Specified { get { return _attackRate_X10000 != null; } set { if (value == (_attackRate_X10000 == null)) _attackRate_X10000 = value ? attackRate_X10000 : null; } }
        [ProtoMember(3)] public int autoSpellDelay { get; set; }
        [ProtoMember(4)] public int autoSpellDuration { get; set; }
        [ProtoMember(5)] public int autoSpellLevel { get; set; }
        /// <summary>
        /// autoSpellType tracks presence while the three autoSpell values above it do not, so an
        /// explicit 0 is kept only for this one.
        /// </summary>
        [ProtoMember(6)] public int autoSpellType { get { return _autoSpellType ?? default(int); } set { _autoSpellType = value; } }
        private int? _autoSpellType;
        public bool autoSpellTypeSpecified { get { return _autoSpellType != null; } set { if (value == (_autoSpellType == null)) _autoSpellType = value ? autoSpellType : null; } }
        /// <summary>
        /// Effects keep their serialized order, and a level with none keeps the empty list created
        /// here.
        /// </summary>
        [ProtoMember(7)] public List<PBSkillEffectConf> effects { get; set; } = new List<PBSkillEffectConf>();
        [ProtoMember(8)] public int extraDamageInt { get; set; }
        [ProtoMember(9)] public int extraShoot_X10000 { get; set; }
        /// <summary>
        /// field0 to field6 are floats that each return 0f while unset, so the Specified flag is
        /// the only way to know whether a slot holds data.
        /// </summary>
        [ProtoMember(10)] public float field0 { get { return _field0 ?? default(float); } set { _field0 = value; } }
        private float? _field0;
        public bool field0Specified { get { return _field0 != null; } set { if (value == (_field0 == null)) _field0 = value ? field0 : null; } }
        /// <summary>
        /// Despite the Int suffix, field0Int, field1Int and field2Int are declared float. Values
        /// stored here are single-precision, so not every integer above 16777216 can be held
        /// exactly.
        /// </summary>
        [ProtoMember(11)] public float field0Int { get { return _field0Int ?? default(float); } set { _field0Int = value; } }
        private float? _field0Int;
        public bool field0IntSpecified { get { return _field0Int != null; } set { if (value == (_field0Int == null)) _field0Int = value ? field0Int : null; } }
        [ProtoMember(12)] public float field1 { get { return _field1 ?? default(float); } set { _field1 = value; } }
        private float? _field1;
        public bool field1Specified { get { return _field1 != null; } set { if (value == (_field1 == null)) _field1 = value ? field1 : null; } }
        [ProtoMember(13)] public float field1Int { get { return _field1Int ?? default(float); } set { _field1Int = value; } }
        private float? _field1Int;
        public bool field1IntSpecified { get { return _field1Int != null; } set { if (value == (_field1Int == null)) _field1Int = value ? field1Int : null; } }
        [ProtoMember(14)] public float field2 { get { return _field2 ?? default(float); } set { _field2 = value; } }
        private float? _field2;
        public bool field2Specified { get { return _field2 != null; } set { if (value == (_field2 == null)) _field2 = value ? field2 : null; } }
        [ProtoMember(15)] public float field2Int { get { return _field2Int ?? default(float); } set { _field2Int = value; } }
        private float? _field2Int;
        public bool field2IntSpecified { get { return _field2Int != null; } set { if (value == (_field2Int == null)) _field2Int = value ? field2Int : null; } }
        /// <summary>
        /// field3 to field6 have no Int-suffixed companion, unlike field0 to field2.
        /// </summary>
        [ProtoMember(16)] public float field3 { get { return _field3 ?? default(float); } set { _field3 = value; } }
        private float? _field3;
        public bool field3Specified { get { return _field3 != null; } set { if (value == (_field3 == null)) _field3 = value ? field3 : null; } }
        [ProtoMember(17)] public float field4 { get { return _field4 ?? default(float); } set { _field4 = value; } }
        private float? _field4;
        public bool field4Specified { get { return _field4 != null; } set { if (value == (_field4 == null)) _field4 = value ? field4 : null; } }
        [ProtoMember(18)] public float field5 { get { return _field5 ?? default(float); } set { _field5 = value; } }
        private float? _field5;
        public bool field5Specified { get { return _field5 != null; } set { if (value == (_field5 == null)) _field5 = value ? field5 : null; } }
        [ProtoMember(19)] public float field6 { get { return _field6 ?? default(float); } set { _field6 = value; } }
        private float? _field6;
        public bool field6Specified { get { return _field6 != null; } set { if (value == (_field6 == null)) _field6 = value ? field6 : null; } }
        /// <summary>
        /// initialCD follows the same presence rule: unset returns 0, and initialCDSpecified
        /// becomes true as soon as any value, 0 included, is assigned.
        /// </summary>
        [ProtoMember(20)] public int initialCD { get { return _initialCD ?? default(int); } set { _initialCD = value; } }
        private int? _initialCD;
        public bool initialCDSpecified { get { return _initialCD != null; } set { if (value == (_initialCD == null)) _initialCD = value ? initialCD : null; } }
    }
}
