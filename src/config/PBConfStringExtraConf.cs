/*
 * Protobuf record that pairs a string key with a list of nested message entries. Each nested entry
 * holds an optional integer and an optional string, and protobuf-net consults their Specified
 * properties to decide which of the two it writes.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBConfStringExtraConf
    {
        [ProtoMember(1)] public string key { get; set; }
        [ProtoMember(2)] public List<PBConfStringExtraConf.PBConfExtraMsg> msg { get; set; } = new List<PBConfStringExtraConf.PBConfExtraMsg>();

        [ProtoContract]
        public class PBConfExtraMsg
        {
            /// <summary>
            /// Reading an absent key still returns 0, but the nullable backing field keeps an
            /// explicit 0 distinct from no value.
            /// </summary>
            [ProtoMember(1)] public int l10nKey { get { return _l10nKey ?? default(int); } set { _l10nKey = value; } }
            private int? _l10nKey;
            /// <summary>
            /// Setting true on an absent key stores 0 and setting false clears it; a call that
            /// matches the current state changes nothing.
            /// </summary>
            public bool l10nKeySpecified { get { return _l10nKey != null; } set { if (value == (_l10nKey == null)) _l10nKey = value ? l10nKey : null; } }
            [ProtoMember(2)] public string value { get; set; }
            /// <summary>
            /// Setting false nulls the string; setting true cannot restore a cleared value.
            /// </summary>
            public bool valueSpecified { get { return this.value != null; } set { if (!value) this.value = null; } }
        }

        public enum PBExtraL10n
        {
            ANY_L10N = 0
        }
    }
}
