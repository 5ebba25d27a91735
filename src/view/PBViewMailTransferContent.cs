/*
 * Describes one mail message: sender, attack and defence users, title and content given either as
 * text or as an id with string parameters, reward entries, send time, status, and a list of keyed
 * Pair values. A Pair can hold a playback, a battle summary, a user view, numbers, a string or
 * more Pairs, so data forms a tree. The strings track presence through Specified properties that
 * test for null, and Pair.valueInt does so through a nullable backing field.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewMailTransferContent
    {
        [ProtoMember(1)] public PBViewUserSimple attackUser { get; set; }
        [ProtoMember(2)] public string content { get; set; }
        /// <summary>
        /// contentSpecified reads true exactly when content is non-null; setting it to false clears
        /// content, while setting it to true does nothing, since there is no value to restore.
        /// </summary>
        public bool contentSpecified { get { return content != null; } set { if (!value) content = null; } }
        [ProtoMember(3)] public string contentId { get; set; }
        public bool contentIdSpecified { get { return contentId != null; } set { if (!value) contentId = null; } }
        [ProtoMember(4)] public List<string> contentParams { get; set; } = new List<string>();
        [ProtoMember(5)] public int contentSeperateIndex { get; set; }
        [ProtoMember(6)] public List<PBViewMailTransferContent.Pair> data { get; set; } = new List<PBViewMailTransferContent.Pair>();
        [ProtoMember(7)] public PBViewUserSimple defenceUser { get; set; }
        [ProtoMember(8)] public long id { get; set; }
        [ProtoMember(9)] public List<PBViewReward> property { get; set; } = new List<PBViewReward>();
        [ProtoMember(10)] public PBViewUserSimple sender { get; set; }
        /// <summary>
        /// sendtime and status are longs, and no unit or range is enforced here.
        /// </summary>
        [ProtoMember(11)] public long sendtime { get; set; }
        [ProtoMember(12)] public long status { get; set; }
        [ProtoMember(13)] public string title { get; set; }
        public bool titleSpecified { get { return title != null; } set { if (!value) title = null; } }
        [ProtoMember(14)] public string titleId { get; set; }
        public bool titleIdSpecified { get { return titleId != null; } set { if (!value) titleId = null; } }
        [ProtoMember(15)] public List<string> titleParams { get; set; } = new List<string>();
        [ProtoMember(16)] public int titleSeperateIndex { get; set; }
        [ProtoMember(17)] public int transferType { get; set; }

        [ProtoContract]
        public class Pair
        {
            [ProtoMember(1)] public int key { get; set; }
            [ProtoMember(2)] public LBE.Data.PlaybackData playback { get; set; }
            [ProtoMember(3)] public List<PBViewReward> reward { get; set; } = new List<PBViewReward>();
            [ProtoMember(4)] public PBBattleSummaryMessage summary { get; set; }
            [ProtoMember(5)] public PBViewUserSimple userSimpleView { get; set; }
            /// <summary>
            /// valueInt is the only Pair scalar with presence tracking: a Pair with valueInt = 0
            /// keeps valueIntSpecified true, while valueLong at 0 cannot be told apart from absent.
            /// </summary>
            [ProtoMember(6)] public int valueInt { get { return _valueInt ?? default(int); } set { _valueInt = value; } }
            private int? _valueInt;
            public bool valueIntSpecified { get { return _valueInt != null; } set { if (value == (_valueInt == null)) _valueInt = value ? valueInt : null; } }
            [ProtoMember(7)] public List<int> valueIntArray { get; set; } = new List<int>();
            [ProtoMember(8)] public long valueLong { get; set; }
            /// <summary>
            /// Pairs nest through valuePair with no depth limit here, so code that walks data must
            /// recurse or keep its own stack.
            /// </summary>
            [ProtoMember(9)] public List<PBViewMailTransferContent.Pair> valuePair { get; set; } = new List<PBViewMailTransferContent.Pair>();
            [ProtoMember(10)] public string valueString { get; set; }
        }

        /// <summary>
        /// StorageContent has no members and writes no bytes.
        /// </summary>
        [ProtoContract]
        public class StorageContent
        {
        }
    }

    public sealed class PBViewMailTransferContentSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewMailTransferContent> { }
    public sealed class PBViewMailTransferContentPairSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewMailTransferContent.Pair> { }
    public sealed class PBViewMailTransferContentStorageContentSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewMailTransferContent.StorageContent> { }
}
