/*
 * Protobuf record of a hero's skills: gid, a passive skill list, skill0 with its level, and a
 * skillinfo list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBHeroSkillConf
    {
        [ProtoMember(1)] public int gid { get; set; }
        [ProtoMember(2)] public List<int> passiveSkill { get; set; } = new List<int>();
        /// <summary>
        /// skill0 and skill0Lv are scalar fields kept apart from the two lists.
        /// </summary>
        [ProtoMember(3)] public int skill0 { get; set; }
        [ProtoMember(4)] public int skill0Lv { get; set; }
        [ProtoMember(5)] public List<int> skillinfo { get; set; } = new List<int>();
    }
}
