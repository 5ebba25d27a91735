/*
 * Describes an alliance as one message: a summary, applicant and member lists, an int list of
 * instance statuses, and four flags. Each flag is a bool? behind a bool property with a matching
 * Specified property, so a flag sent as false stays distinct from one never sent. The lists start
 * empty, and allianceSimple stays null until read.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewAlliance
    {
        [ProtoMember(1)] public List<int> allianceInstanceStatus { get; set; } = new List<int>();
        [ProtoMember(2)] public PBViewAllianceSimple allianceSimple { get; set; }
        [ProtoMember(3)] public List<PBViewUserSimple> applicant { get; set; } = new List<PBViewUserSimple>();
        /// <summary>
        /// The getter maps an unset flag to false; the setter always stores a value, so
        /// hasAllianceInstance = false makes hasAllianceInstanceSpecified true.
        /// </summary>
        [ProtoMember(4)] public bool hasAllianceInstance { get { return _hasAllianceInstance ?? default(bool); } set { _hasAllianceInstance = value; } }
        private bool? _hasAllianceInstance;
        /// <summary>
        /// Setting true on an unset flag stores false, setting false on a set flag clears it to
        /// null, and a call that matches the current state leaves the flag alone; the other three
        /// Specified properties work the same way.
        /// </summary>
        public bool hasAllianceInstanceSpecified { get { return _hasAllianceInstance != null; } set { if (value == (_hasAllianceInstance == null)) _hasAllianceInstance = value ? hasAllianceInstance : null; } }
        [ProtoMember(5)] public bool hasApps { get { return _hasApps ?? default(bool); } set { _hasApps = value; } }
        private bool? _hasApps;
        public bool hasAppsSpecified { get { return _hasApps != null; } set { if (value == (_hasApps == null)) _hasApps = value ? hasApps : null; } }
        [ProtoMember(6)] public bool hasMembers { get { return _hasMembers ?? default(bool); } set { _hasMembers = value; } }
        private bool? _hasMembers;
        public bool hasMembersSpecified { get { return _hasMembers != null; } set { if (value == (_hasMembers == null)) _hasMembers = value ? hasMembers : null; } }
        [ProtoMember(7)] public List<PBViewAllianceMember> members { get; set; } = new List<PBViewAllianceMember>();
        [ProtoMember(8)] public bool userHasAlliance { get { return _userHasAlliance ?? default(bool); } set { _userHasAlliance = value; } }
        private bool? _userHasAlliance;
        public bool userHasAllianceSpecified { get { return _userHasAlliance != null; } set { if (value == (_userHasAlliance == null)) _userHasAlliance = value ? userHasAlliance : null; } }

        /// <summary>
        /// OWNER is 0; no member of this class is typed with this enum.
        /// </summary>
        public enum PBAllianceTitle
        {
            OWNER = 0
        }
    }

    public sealed class PBViewAllianceSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewAlliance> { }
    public sealed class PBViewAlliancePBAllianceTitleSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewAlliance.PBAllianceTitle> { }
}
