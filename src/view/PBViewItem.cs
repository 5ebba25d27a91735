/*
 * Describes one item stack with active, count, gid, long id, leftTime and order fields, and keeps
 * fields with unknown tags through IExtensible.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewItem : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// active is an int rather than a bool, so values other than 0 and 1 pass through
        /// unchanged.
        /// </summary>
        [ProtoMember(1)] public int active { get; set; }
        [ProtoMember(2)] public int count { get; set; }
        [ProtoMember(3)] public int gid { get; set; }
        [ProtoMember(4)] public long id { get; set; }
        [ProtoMember(5)] public int leftTime { get; set; }
        [ProtoMember(6)] public int order { get; set; }
    }

    public sealed class PBViewItemSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewItem> { }
}
