/*
 * Protobuf record of a flag effect on fields 1 to 8: an effect name, string id and integer options
 * for special show, flag number, mount, offset and skill.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBFlagEffectConf
    {
        [ProtoMember(1)] public string effectName { get; set; }
        [ProtoMember(2)] public int effectSpecialShow { get; set; }
        [ProtoMember(3)] public int flagNO { get; set; }
        /// <summary>
        /// Bool field; it reads as false when absent.
        /// </summary>
        [ProtoMember(4)] public bool followBone { get; set; }
        [ProtoMember(5)] public int mountType { get; set; }
        [ProtoMember(6)] public int offsetIgnoreType { get; set; }
        [ProtoMember(7)] public string showStringID { get; set; }
        [ProtoMember(8)] public int specialSkillGid { get; set; }
    }
}
