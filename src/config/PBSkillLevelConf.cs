using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBSkillLevelConf
    {
        [ProtoMember(1)] public view.__U apRate_X10000 { get; set; }
        public bool apRate_X10000Specified { get { return apRate_X10000 != null; } set { if (!value) apRate_X10000 = null; } }
        [ProtoMember(2)] public view.__U attackRate_X10000 { get; set; }
        public bool attackRate_X10000Specified { get { return attackRate_X10000 != null; } set { if (!value) attackRate_X10000 = null; } }
        [ProtoMember(3)] public view.__U autoSpellDelay { get; set; }
        [ProtoMember(4)] public view.__U autoSpellDuration { get; set; }
        [ProtoMember(5)] public view.__U autoSpellLevel { get; set; }
        [ProtoMember(6)] public view.__U autoSpellType { get; set; }
        public bool autoSpellTypeSpecified { get { return autoSpellType != null; } set { if (!value) autoSpellType = null; } }
        [ProtoMember(7)] public List<PBSkillEffectConf> effects { get; set; } = new List<PBSkillEffectConf>();
        [ProtoMember(8)] public view.__U extraDamageInt { get; set; }
        [ProtoMember(9)] public view.__U extraShoot_X10000 { get; set; }
        [ProtoMember(10)] public float field0 { get { return _field0 ?? default(float); } set { _field0 = value; } }
        private float? _field0;
        public bool field0Specified { get { return _field0 != null; } set { if (value == (_field0 == null)) _field0 = value ? field0 : (float?)null; } }
        [ProtoMember(11)] public float field0Int { get { return _field0Int ?? default(float); } set { _field0Int = value; } }
        private float? _field0Int;
        public bool field0IntSpecified { get { return _field0Int != null; } set { if (value == (_field0Int == null)) _field0Int = value ? field0Int : (float?)null; } }
        [ProtoMember(12)] public float field1 { get { return _field1 ?? default(float); } set { _field1 = value; } }
        private float? _field1;
        public bool field1Specified { get { return _field1 != null; } set { if (value == (_field1 == null)) _field1 = value ? field1 : (float?)null; } }
        [ProtoMember(13)] public float field1Int { get { return _field1Int ?? default(float); } set { _field1Int = value; } }
        private float? _field1Int;
        public bool field1IntSpecified { get { return _field1Int != null; } set { if (value == (_field1Int == null)) _field1Int = value ? field1Int : (float?)null; } }
        [ProtoMember(14)] public float field2 { get { return _field2 ?? default(float); } set { _field2 = value; } }
        private float? _field2;
        public bool field2Specified { get { return _field2 != null; } set { if (value == (_field2 == null)) _field2 = value ? field2 : (float?)null; } }
        [ProtoMember(15)] public float field2Int { get { return _field2Int ?? default(float); } set { _field2Int = value; } }
        private float? _field2Int;
        public bool field2IntSpecified { get { return _field2Int != null; } set { if (value == (_field2Int == null)) _field2Int = value ? field2Int : (float?)null; } }
        [ProtoMember(16)] public float field3 { get { return _field3 ?? default(float); } set { _field3 = value; } }
        private float? _field3;
        public bool field3Specified { get { return _field3 != null; } set { if (value == (_field3 == null)) _field3 = value ? field3 : (float?)null; } }
        [ProtoMember(17)] public float field4 { get { return _field4 ?? default(float); } set { _field4 = value; } }
        private float? _field4;
        public bool field4Specified { get { return _field4 != null; } set { if (value == (_field4 == null)) _field4 = value ? field4 : (float?)null; } }
        [ProtoMember(18)] public float field5 { get { return _field5 ?? default(float); } set { _field5 = value; } }
        private float? _field5;
        public bool field5Specified { get { return _field5 != null; } set { if (value == (_field5 == null)) _field5 = value ? field5 : (float?)null; } }
        [ProtoMember(19)] public float field6 { get { return _field6 ?? default(float); } set { _field6 = value; } }
        private float? _field6;
        public bool field6Specified { get { return _field6 != null; } set { if (value == (_field6 == null)) _field6 = value ? field6 : (float?)null; } }
        [ProtoMember(20)] public view.__U initialCD { get; set; }
        public bool initialCDSpecified { get { return initialCD != null; } set { if (!value) initialCD = null; } }
    }
}
