/*
 * Describes an army: an optional string key, soldier-level and soldier-count lists of nested
 * type/level and type/count pairs, and the flags hasSoldierLevel and hasSoldiers. The flags are
 * bool? values with Specified properties, so a flag never sent stays distinct from false. The
 * lists start empty and are not null after construction.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewArmy
    {
        /// <summary>
        /// Setting hasSoldierLevel, even to false, marks it specified; setting
        /// hasSoldierLevelSpecified to false resets it to null, which reads as false.
        /// </summary>
        [ProtoMember(1)] public bool hasSoldierLevel { get { return _hasSoldierLevel ?? default(bool); } set { _hasSoldierLevel = value; } }
        private bool? _hasSoldierLevel;
        public bool hasSoldierLevelSpecified { get { return _hasSoldierLevel != null; } set { if (value == (_hasSoldierLevel == null)) _hasSoldierLevel = value ? hasSoldierLevel : null; } }
        [ProtoMember(2)] public bool hasSoldiers { get { return _hasSoldiers ?? default(bool); } set { _hasSoldiers = value; } }
        private bool? _hasSoldiers;
        public bool hasSoldiersSpecified { get { return _hasSoldiers != null; } set { if (value == (_hasSoldiers == null)) _hasSoldiers = value ? hasSoldiers : null; } }
        [ProtoMember(3)] public string key { get; set; }
        /// <summary>
        /// keySpecified mirrors key != null; setting it false nulls key and setting it true does
        /// nothing, so a key can't be marked present without a string.
        /// </summary>
        public bool keySpecified { get { return key != null; } set { if (!value) key = null; } }
        [ProtoMember(4)] public List<PBViewArmy.PBViewArmySoldierLevel> soldierLevel { get; set; } = new List<PBViewArmy.PBViewArmySoldierLevel>();
        [ProtoMember(5)] public List<PBViewArmy.PBViewArmySoldierCount> soldiers { get; set; } = new List<PBViewArmy.PBViewArmySoldierCount>();

        /// <summary>
        /// Both nested types pair a type number with one int, count or level; nothing prevents a
        /// list from holding several entries with the same type.
        /// </summary>
        [ProtoContract]
        public class PBViewArmySoldierCount
        {
            [ProtoMember(1)] public int count { get; set; }
            [ProtoMember(2)] public int type { get; set; }
        }

        [ProtoContract]
        public class PBViewArmySoldierLevel
        {
            [ProtoMember(1)] public int level { get; set; }
            [ProtoMember(2)] public int type { get; set; }
        }
    }

    public sealed class PBViewArmySerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewArmy> { }
    public sealed class PBViewArmyPBViewArmySoldierCountSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewArmy.PBViewArmySoldierCount> { }
    public sealed class PBViewArmyPBViewArmySoldierLevelSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewArmy.PBViewArmySoldierLevel> { }
}
