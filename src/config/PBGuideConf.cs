/*
 * Protobuf record of one guide: gid, icon and icon name, a forced flag and pop text.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBGuideConf
    {
        [ProtoMember(1)] public int gid { get; set; }
        [ProtoMember(2)] public string icon { get; set; }
        [ProtoMember(3)] public string iconName { get; set; }
        /// <summary>
        /// Bool that reads as false when absent.
        /// </summary>
        [ProtoMember(4)] public bool isForce { get; set; }
        [ProtoMember(5)] public string popText { get; set; }
    }
}
