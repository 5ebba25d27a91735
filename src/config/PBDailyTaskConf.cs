/*
 * Protobuf record of a daily task: a nested condition message, a gid, string ids for name, target
 * text and icon, a taskLink integer and a list of PBConfReward entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBDailyTaskConf
    {
        /// <summary>
        /// Message field with no initializer, so it stays null when the data omits it.
        /// </summary>
        [ProtoMember(1)] public PBTaskConditionConf condition { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public string nameId { get; set; }
        /// <summary>
        /// Starts as an empty list, so a task with no rewards yields an empty list rather than
        /// null.
        /// </summary>
        [ProtoMember(4)] public List<PBConfReward> rewards { get; set; } = new List<PBConfReward>();
        [ProtoMember(5)] public string targetDesc { get; set; }
        [ProtoMember(6)] public string taskIcon { get; set; }
        [ProtoMember(7)] public int taskLink { get; set; }
    }
}
