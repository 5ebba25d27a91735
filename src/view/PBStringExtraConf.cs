/*
 * Holds a list of PBExtraMsg entries, each pairing an optional int l10nKey with an optional string
 * value. The *Specified properties follow protobuf-net's naming convention for deciding whether a
 * member gets written, so a key sent as 0 can be told apart from no key at all.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBStringExtraConf
    {
        [ProtoMember(1)] public List<PBStringExtraConf.PBExtraMsg> msg { get; set; } = new List<PBStringExtraConf.PBExtraMsg>();

        public enum PBExtraL10n
        {
            SECOND = 0
        }

        [ProtoContract]
        public class PBExtraMsg
        {
            [ProtoMember(1)] public int l10nKey { get { return _l10nKey ?? default(int); } set { _l10nKey = value; } }
            private int? _l10nKey;
            /// <summary>
            /// The setter changes state only on a mismatch: true on an unset key stores 0, and
            /// false on a set key clears it; for example, after l10nKey = 0, l10nKeySpecified is
            /// true and the 0 is written.
            /// </summary>
            public bool l10nKeySpecified { get { return _l10nKey != null; } set { if (value == (_l10nKey == null)) _l10nKey = value ? l10nKey : null; } }
            [ProtoMember(2)] public string value { get; set; }
            /// <summary>
            /// Here value is the setter's bool and this.value is the string, so passing false nulls
            /// the string and passing true leaves it unchanged.
            /// </summary>
            public bool valueSpecified { get { return this.value != null; } set { if (!value) this.value = null; } }
        }
    }

    public sealed class PBStringExtraConfSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBStringExtraConf> { }
    public sealed class PBStringExtraConfPBExtraL10nSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBStringExtraConf.PBExtraL10n> { }
    public sealed class PBStringExtraConfPBExtraMsgSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBStringExtraConf.PBExtraMsg> { }
}
