/*
 * Describes one equipment record: gid, long id, level and six numbered slot fields, the first four
 * of which track whether a value was received.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewEquip
    {
        [ProtoMember(1)] public int gid { get; set; }
        [ProtoMember(2)] public long id { get; set; }
        [ProtoMember(3)] public int level { get; set; }
        /// <summary>
        /// slot0Gid to slot3Gid keep nullable backing fields: an unset slot reads 0, and the
        /// matching Specified flag tells a sent 0 from a missing one; for example, after slot2Gid =
        /// 0, slot2GidSpecified is true and tag 6 is written.
        /// </summary>
        [ProtoMember(4)] public int slot0Gid { get { return _slot0Gid ?? default(int); } set { _slot0Gid = value; } }
        private int? _slot0Gid;
        public bool slot0GidSpecified { get { return _slot0Gid != null; } set { if (value == (_slot0Gid == null)) _slot0Gid = value ? slot0Gid : null; } }
        [ProtoMember(5)] public int slot1Gid { get { return _slot1Gid ?? default(int); } set { _slot1Gid = value; } }
        private int? _slot1Gid;
        public bool slot1GidSpecified { get { return _slot1Gid != null; } set { if (value == (_slot1Gid == null)) _slot1Gid = value ? slot1Gid : null; } }
        [ProtoMember(6)] public int slot2Gid { get { return _slot2Gid ?? default(int); } set { _slot2Gid = value; } }
        private int? _slot2Gid;
        public bool slot2GidSpecified { get { return _slot2Gid != null; } set { if (value == (_slot2Gid == null)) _slot2Gid = value ? slot2Gid : null; } }
        [ProtoMember(7)] public int slot3Gid { get { return _slot3Gid ?? default(int); } set { _slot3Gid = value; } }
        private int? _slot3Gid;
        public bool slot3GidSpecified { get { return _slot3Gid != null; } set { if (value == (_slot3Gid == null)) _slot3Gid = value ? slot3Gid : null; } }
        /// <summary>
        /// slot4Gid and slot5Gid have no Specified flag, so for them a 0 and an absent field read
        /// the same.
        /// </summary>
        [ProtoMember(8)] public int slot4Gid { get; set; }
        [ProtoMember(9)] public int slot5Gid { get; set; }
    }

    public sealed class PBViewEquipSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewEquip> { }
}
