/*
 * Protobuf message for a user summary with 25 fields. Strings with a Specified flag track presence
 * by being non-null. The optional value types track it through nullable backing fields, each
 * paired with a xxxSpecified property. The remaining members are plain, so an absent field reads
 * as 0, false or null. Server's ProtoMembersOnly resolver keeps only [ProtoMember] properties, so
 * these Specified flags are left out of the JSON it reads or prints.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserSimple
    {
        [ProtoMember(1)] public string address { get; set; }
        [ProtoMember(2)] public string allianceName { get; set; }
        [ProtoMember(3)] public string email { get; set; }
        /// <summary>
        /// For a string, presence is simply non-null. Setting emailSpecified false nulls email,
        /// while setting it true does nothing, so the field becomes present only when a string is
        /// assigned.
        /// </summary>
        public bool emailSpecified { get { return email != null; } set { if (!value) email = null; } }
        [ProtoMember(4)] public int icon { get { return _icon ?? default(int); } set { _icon = value; } }
        private int? _icon;
        /// <summary>
        /// _icon stays null until icon is assigned, or until iconSpecified is set true on an unset
        /// field, which stores 0. Setting iconSpecified false clears _icon back to null.
        /// </summary>
        public bool iconSpecified { get { return _icon != null; } set { if (value == (_icon == null)) _icon = value ? icon : null; } }
        [ProtoMember(5)] public long id { get { return _id ?? default(long); } set { _id = value; } }
        private long? _id;
        public bool idSpecified { get { return _id != null; } set { if (value == (_id == null)) _id = value ? id : null; } }
        /// <summary>
        /// isActive, isRobot and isSelf have no presence tracking, so false and an absent field
        /// cannot be told apart.
        /// </summary>
        [ProtoMember(6)] public bool isActive { get; set; }
        [ProtoMember(7)] public bool isRobot { get; set; }
        [ProtoMember(8)] public bool isSelf { get; set; }
        [ProtoMember(9)] public bool isSetName { get { return _isSetName ?? default(bool); } set { _isSetName = value; } }
        private bool? _isSetName;
        public bool isSetNameSpecified { get { return _isSetName != null; } set { if (value == (_isSetName == null)) _isSetName = value ? isSetName : null; } }
        [ProtoMember(10)] public bool isSlave { get; set; }
        [ProtoMember(11)] public int level { get { return _level ?? default(int); } set { _level = value; } }
        private int? _level;
        public bool levelSpecified { get { return _level != null; } set { if (value == (_level == null)) _level = value ? level : null; } }
        [ProtoMember(12)] public string name { get; set; }
        public bool nameSpecified { get { return name != null; } set { if (!value) name = null; } }
        [ProtoMember(13)] public int powerRank { get; set; }
        [ProtoMember(14)] public int rank { get; set; }
        /// <summary>
        /// reg_finished, like tutorial_finished below, keeps its presence, so a flag never sent
        /// stays distinct from one sent as false.
        /// </summary>
        [ProtoMember(15)] public bool reg_finished { get { return _reg_finished ?? default(bool); } set { _reg_finished = value; } }
        private bool? _reg_finished;
        public bool reg_finishedSpecified { get { return _reg_finished != null; } set { if (value == (_reg_finished == null)) _reg_finished = value ? reg_finished : null; } }
        [ProtoMember(16)] public long renameWaitTime { get { return _renameWaitTime ?? default(long); } set { _renameWaitTime = value; } }
        private long? _renameWaitTime;
        public bool renameWaitTimeSpecified { get { return _renameWaitTime != null; } set { if (value == (_renameWaitTime == null)) _renameWaitTime = value ? renameWaitTime : null; } }
        [ProtoMember(17)] public int serverId { get { return _serverId ?? default(int); } set { _serverId = value; } }
        private int? _serverId;
        public bool serverIdSpecified { get { return _serverId != null; } set { if (value == (_serverId == null)) _serverId = value ? serverId : null; } }
        [ProtoMember(18)] public string serverName { get; set; }
        [ProtoMember(19)] public string sign { get; set; }
        public bool signSpecified { get { return sign != null; } set { if (!value) sign = null; } }
        [ProtoMember(20)] public bool tutorial_finished { get { return _tutorial_finished ?? default(bool); } set { _tutorial_finished = value; } }
        private bool? _tutorial_finished;
        public bool tutorial_finishedSpecified { get { return _tutorial_finished != null; } set { if (value == (_tutorial_finished == null)) _tutorial_finished = value ? tutorial_finished : null; } }
        /// <summary>
        /// userId (field 21) is a plain long, separate from the optional id (field 5); only id
        /// carries a Specified flag.
        /// </summary>
        [ProtoMember(21)] public long userId { get; set; }
        [ProtoMember(22)] public string userName { get; set; }
        [ProtoMember(23)] public bool vip { get { return _vip ?? default(bool); } set { _vip = value; } }
        private bool? _vip;
        public bool vipSpecified { get { return _vip != null; } set { if (value == (_vip == null)) _vip = value ? vip : null; } }
        [ProtoMember(24)] public int vipLevel { get; set; }
        /// <summary>
        /// xp is a float, the only floating-point member of this message.
        /// </summary>
        [ProtoMember(25)] public float xp { get; set; }
    }

    public sealed class PBViewUserSimpleSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserSimple> { }
}
