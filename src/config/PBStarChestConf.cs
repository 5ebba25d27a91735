/*
 * Holds one star chest entry read from protobuf: three level flags, each with a matching reward
 * list, under wire tags 1 to 7. Each flag keeps a nullable backing field, so an absent flag can be
 * told apart from an explicit false. The reward lists start empty, so they are not null after
 * construction.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBStarChestConf
    {
        /// <summary>
        /// Reads false when no value is stored. Any assignment, even false, marks the flag as
        /// present.
        /// </summary>
        [ProtoMember(1)] public bool hasLevel0 { get { return _hasLevel0 ?? default(bool); } set { _hasLevel0 = value; } }
        private bool? _hasLevel0;
        /// <summary>
        /// Setting true on an unset flag stores false, so the flag is now written explicitly.
        /// Setting false clears it back to absent. Any other assignment does nothing.
        /// </summary>
        public bool hasLevel0Specified { get { return _hasLevel0 != null; } set { if (value == (_hasLevel0 == null)) _hasLevel0 = value ? hasLevel0 : null; } }
        [ProtoMember(2)] public bool hasLevel1 { get { return _hasLevel1 ?? default(bool); } set { _hasLevel1 = value; } }
        private bool? _hasLevel1;
        public bool hasLevel1Specified { get { return _hasLevel1 != null; } set { if (value == (_hasLevel1 == null)) _hasLevel1 = value ? hasLevel1 : null; } }
        [ProtoMember(3)] public bool hasLevel2 { get { return _hasLevel2 ?? default(bool); } set { _hasLevel2 = value; } }
        private bool? _hasLevel2;
        public bool hasLevel2Specified { get { return _hasLevel2 != null; } set { if (value == (_hasLevel2 == null)) _hasLevel2 = value ? hasLevel2 : null; } }
        [ProtoMember(4)] public int instanceId { get; set; }
        [ProtoMember(5)] public List<PBConfReward> level0Reward { get; set; } = new List<PBConfReward>();
        [ProtoMember(6)] public List<PBConfReward> level1Reward { get; set; } = new List<PBConfReward>();
        [ProtoMember(7)] public List<PBConfReward> level2Reward { get; set; } = new List<PBConfReward>();
    }
}
