/*
 * Holds one gem stack (count, gid, long id) and implements IExtensible, so fields with unknown
 * tags survive a read and are written back out.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewGem : IExtensible
    {
        /// <summary>
        /// Extensible.GetExtensionObject fills this lazily when createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1)] public int count { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public long id { get; set; }
    }

    public sealed class PBViewGemSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewGem> { }
}
