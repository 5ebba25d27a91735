/*
 * Describes one activity rule record as a protobuf-net contract: an int activity id, a long id,
 * six string values and two nested messages. One nested message holds localized title and content
 * entry lists; the other holds a localized name list and a reward list. Member numbers are the
 * wire tags and follow the alphabetical order of the names, so a new member needs a fresh number
 * rather than shifting the later ones.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace userconfigs
{
    [ProtoContract]
    public class PBActivityRuleConf
    {
        [ProtoMember(1)] public int activityId { get; set; }
        /// <summary>
        /// extraConf and packageMessage have no initializer, so they stay null when the input lacks
        /// them, while the nested lists start empty.
        /// </summary>
        [ProtoMember(2)] public PBActivityRuleConf.PBExtraConf extraConf { get; set; }
        [ProtoMember(3)] public long id { get; set; }
        [ProtoMember(4)] public PBActivityRuleConf.PBPackageMessage packageMessage { get; set; }
        [ProtoMember(5)] public string value1 { get; set; }
        [ProtoMember(6)] public string value2 { get; set; }
        [ProtoMember(7)] public string value3 { get; set; }
        [ProtoMember(8)] public string value4 { get; set; }
        [ProtoMember(9)] public string value5 { get; set; }
        [ProtoMember(10)] public string value6 { get; set; }

        [ProtoContract]
        public class PBExtraConf
        {
            [ProtoMember(1)] public List<PBActivityConf.PBEntry> l10nContent { get; set; } = new List<PBActivityConf.PBEntry>();
            [ProtoMember(2)] public List<PBActivityConf.PBEntry> l10nTitle { get; set; } = new List<PBActivityConf.PBEntry>();
        }

        [ProtoContract]
        public class PBPackageMessage
        {
            [ProtoMember(1)] public List<PBActivityConf.PBEntry> l10nName { get; set; } = new List<PBActivityConf.PBEntry>();
            [ProtoMember(2)] public List<view.PBViewReward> rewards { get; set; } = new List<view.PBViewReward>();
        }
    }

    /// <summary>
    /// A sealed, empty subclass that only fixes the generic base's type argument to this contract.
    /// </summary>
    public sealed class PBActivityRuleConfSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBActivityRuleConf> { }
}
