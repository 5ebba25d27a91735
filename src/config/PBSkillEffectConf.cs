/*
 * Describes one effect within a skill level. Every scalar uses a nullable backing field with an
 * XxxSpecified property, so each records whether it was present. Unset getters return 0, 0f or the
 * zero enum member, and the Specified properties expose the difference. The extra slots are
 * numbered 0 to 2, and slot 2 has Float and Int fields but no Ability field.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBSkillEffectConf
    {
        /// <summary>
        /// Reading conditionID on an unset instance yields 0, the same as a stored 0. Check
        /// conditionIDSpecified when 0 must be handled differently from missing.
        /// </summary>
        [ProtoMember(1)] public int conditionID { get { return _conditionID ?? default(int); } set { _conditionID = value; } }
        private int? _conditionID;
        /// <summary>
        /// How the setter behaves: with _conditionID null, assigning true stores 0 and marks the
        /// field present. With 5 stored, assigning false drops it to null. Assigning true to a
        /// present field, or false to an absent one, leaves it unchanged.
        /// </summary>
        public bool conditionIDSpecified { get { return _conditionID != null; } set { if (value == (_conditionID == null)) _conditionID = value ? conditionID : null; } }
        /// <summary>
        /// PBAbilityType values are serialized as their integers, and while unset the getter
        /// returns the enum member whose value is 0.
        /// </summary>
        [ProtoMember(2)] public PBAbilityType extra0Ability { get { return _extra0Ability ?? default(PBAbilityType); } set { _extra0Ability = value; } }
        private PBAbilityType? _extra0Ability;
        public bool extra0AbilitySpecified { get { return _extra0Ability != null; } set { if (value == (_extra0Ability == null)) _extra0Ability = value ? extra0Ability : null; } }
        /// <summary>
        /// The float slots follow the same rule: 0f is returned when unset, and assigning 0f still
        /// makes the slot present so it gets written.
        /// </summary>
        [ProtoMember(3)] public float extra0Float { get { return _extra0Float ?? default(float); } set { _extra0Float = value; } }
        private float? _extra0Float;
        public bool extra0FloatSpecified { get { return _extra0Float != null; } set { if (value == (_extra0Float == null)) _extra0Float = value ? extra0Float : null; } }
        [ProtoMember(4)] public int extra0Int { get { return _extra0Int ?? default(int); } set { _extra0Int = value; } }
        private int? _extra0Int;
        public bool extra0IntSpecified { get { return _extra0Int != null; } set { if (value == (_extra0Int == null)) _extra0Int = value ? extra0Int : null; } }
        [ProtoMember(5)] public PBAbilityType extra1Ability { get { return _extra1Ability ?? default(PBAbilityType); } set { _extra1Ability = value; } }
        private PBAbilityType? _extra1Ability;
        public bool extra1AbilitySpecified { get { return _extra1Ability != null; } set { if (value == (_extra1Ability == null)) _extra1Ability = value ? extra1Ability : null; } }
        [ProtoMember(6)] public float extra1Float { get { return _extra1Float ?? default(float); } set { _extra1Float = value; } }
        private float? _extra1Float;
        public bool extra1FloatSpecified { get { return _extra1Float != null; } set { if (value == (_extra1Float == null)) _extra1Float = value ? extra1Float : null; } }
        [ProtoMember(7)] public int extra1Int { get { return _extra1Int ?? default(int); } set { _extra1Int = value; } }
        private int? _extra1Int;
        public bool extra1IntSpecified { get { return _extra1Int != null; } set { if (value == (_extra1Int == null)) _extra1Int = value ? extra1Int : null; } }
        [ProtoMember(8)] public float extra2Float { get { return _extra2Float ?? default(float); } set { _extra2Float = value; } }
        private float? _extra2Float;
        public bool extra2FloatSpecified { get { return _extra2Float != null; } set { if (value == (_extra2Float == null)) _extra2Float = value ? extra2Float : null; } }
        [ProtoMember(9)] public int extra2Int { get { return _extra2Int ?? default(int); } set { _extra2Int = value; } }
        private int? _extra2Int;
        public bool extra2IntSpecified { get { return _extra2Int != null; } set { if (value == (_extra2Int == null)) _extra2Int = value ? extra2Int : null; } }
        /// <summary>
        /// flags is the only repeated field and has no presence flag, so an empty list and a
        /// missing field read the same.
        /// </summary>
        [ProtoMember(10)] public List<int> flags { get; set; } = new List<int>();
        /// <summary>
        /// The four Enum-suffixed fields here are ints behind nullable storage, not C# enums, so
        /// any integer value round-trips unchanged.
        /// </summary>
        [ProtoMember(11)] public int modifierEnum { get { return _modifierEnum ?? default(int); } set { _modifierEnum = value; } }
        private int? _modifierEnum;
        public bool modifierEnumSpecified { get { return _modifierEnum != null; } set { if (value == (_modifierEnum == null)) _modifierEnum = value ? modifierEnum : null; } }
        [ProtoMember(12)] public int registerMomentEnum { get { return _registerMomentEnum ?? default(int); } set { _registerMomentEnum = value; } }
        private int? _registerMomentEnum;
        public bool registerMomentEnumSpecified { get { return _registerMomentEnum != null; } set { if (value == (_registerMomentEnum == null)) _registerMomentEnum = value ? registerMomentEnum : null; } }
        [ProtoMember(13)] public int registerTargetEnum { get { return _registerTargetEnum ?? default(int); } set { _registerTargetEnum = value; } }
        private int? _registerTargetEnum;
        public bool registerTargetEnumSpecified { get { return _registerTargetEnum != null; } set { if (value == (_registerTargetEnum == null)) _registerTargetEnum = value ? registerTargetEnum : null; } }
        [ProtoMember(14)] public int targetSelectorEnum { get { return _targetSelectorEnum ?? default(int); } set { _targetSelectorEnum = value; } }
        private int? _targetSelectorEnum;
        public bool targetSelectorEnumSpecified { get { return _targetSelectorEnum != null; } set { if (value == (_targetSelectorEnum == null)) _targetSelectorEnum = value ? targetSelectorEnum : null; } }
    }
}
