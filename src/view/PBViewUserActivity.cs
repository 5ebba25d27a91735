/*
 * Protobuf message for one activity record with nested contracts. PBActivityOtherView holds a
 * single bool, and PBUserExtendData holds a list of PBUserActivityEntry key/value entries. Each
 * nested type is a message of its own and has its own serializer subclass at the end of the file.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserActivity
    {
        [ProtoMember(1)] public int actitityType { get; set; }
        [ProtoMember(2)] public int activityId { get; set; }
        /// <summary>
        /// data and otherView are nested messages that stay null when absent, so readers must check
        /// them before walking into entry.
        /// </summary>
        [ProtoMember(3)] public PBViewUserActivity.PBUserExtendData data { get; set; }
        [ProtoMember(4)] public bool isFinish { get; set; }
        [ProtoMember(5)] public PBViewUserActivity.PBActivityOtherView otherView { get; set; }
        /// <summary>
        /// value1 to value4 are plain ints; an omitted one reads as 0.
        /// </summary>
        [ProtoMember(6)] public int value1 { get; set; }
        [ProtoMember(7)] public int value2 { get; set; }
        [ProtoMember(8)] public int value3 { get; set; }
        [ProtoMember(9)] public int value4 { get; set; }

        [ProtoContract]
        public class PBActivityOtherView
        {
            [ProtoMember(1)] public bool hasGotReward { get; set; }
        }

        [ProtoContract]
        public class PBUserExtendData
        {
            [ProtoMember(1)] public List<PBViewUserActivity.PBUserExtendData.PBUserActivityEntry> entry { get; set; } = new List<PBViewUserActivity.PBUserExtendData.PBUserActivityEntry>();

            [ProtoContract]
            public class PBUserActivityEntry
            {
                /// <summary>
                /// Each entry pairs a string key with an int, an int list and a string. All four
                /// are decoded independently, and nothing here enforces that only one is filled or
                /// that keys are unique.
                /// </summary>
                [ProtoMember(1)] public string key { get; set; }
                [ProtoMember(2)] public int valueInt { get; set; }
                [ProtoMember(3)] public List<int> valueIntArray { get; set; } = new List<int>();
                [ProtoMember(4)] public string valueString { get; set; }
            }
        }
    }

    public sealed class PBViewUserActivitySerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserActivity> { }
    public sealed class PBViewUserActivityPBActivityOtherViewSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserActivity.PBActivityOtherView> { }
    public sealed class PBViewUserActivityPBUserExtendDataSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserActivity.PBUserExtendData> { }
    public sealed class PBViewUserActivityPBUserExtendDataPBUserActivityEntrySerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserActivity.PBUserExtendData.PBUserActivityEntry> { }
}
