/*
 * Protobuf-net config record for one artifact entry. The synConf list holds
 * PBArtifactSynthesisConf gid and count pairs, and three int constants mirror enum members for use
 * where an int is compared.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBArtifactConf
    {
        /// <summary>
        /// flopGuideDifficuty and flopGuideInstance are separate int lists, and the contract does
        /// not keep their lengths equal.
        /// </summary>
        [ProtoMember(1)] public List<int> flopGuideDifficuty { get; set; } = new List<int>();
        [ProtoMember(2)] public List<int> flopGuideInstance { get; set; } = new List<int>();
        [ProtoMember(3)] public int gid { get; set; }
        [ProtoMember(4)] public string icon { get; set; }
        [ProtoMember(5)] public string info { get; set; }
        [ProtoMember(6)] public List<int> makeUpArts { get; set; } = new List<int>();
        [ProtoMember(7)] public int maxLevel { get; set; }
        [ProtoMember(8)] public string nameId { get; set; }
        [ProtoMember(9)] public int passiveSkillId { get; set; }
        [ProtoMember(10)] public int quality { get; set; }
        [ProtoMember(11)] public int showLevel { get; set; }
        [ProtoMember(12)] public List<PBArtifactSynthesisConf> synConf { get; set; } = new List<PBArtifactSynthesisConf>();
        [ProtoMember(13)] public int type { get; set; }

        /// <summary>
        /// The constants are compile-time values 3, 4 and 5 taken from the enum, so they work as
        /// case labels for an int without a cast. C# inlines const values into callers, so
        /// renumbering the enum reaches other assemblies only after they are rebuilt.
        /// </summary>
        public const int ARTIFACT = (int)PBArtifactType.ARTIFACT;
        public const int SYN_MATERIAL = (int)PBArtifactType.SYN_MATERIAL;
        public const int ATTRCLASS = (int)PBArtifactType.ATTRCLASS;

        /// <summary>
        /// The kinds of PBArtifactConf.type; UIUtils switches on the ARTIFACT, SYN_MATERIAL and ATTRCLASS constants
        /// of the same numbers.
        /// </summary>
        public enum PBArtifactType
        {
            /// <summary>
            /// Values are explicit, 0 through 7, so reordering the members leaves wire values
            /// unchanged.
            /// </summary>
            _PBArtType_Normal = 0,
            SCROLL = 1,
            ARTIFACT_SOUL = 2,
            ARTIFACT = 3,
            SYN_MATERIAL = 4,
            ATTRCLASS = 5,
            COMMON_HELPER = 6,
            COMMON_HERO = 7
        }
    }
}
