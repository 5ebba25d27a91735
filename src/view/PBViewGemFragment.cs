/*
 * Has the same shape as the gem record but an int id; as IExtensible it keeps fields with unknown
 * tags in extensionObject, so they are not lost on a round trip.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewGemFragment : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1)] public int count { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public int id { get; set; }
    }

    public sealed class PBViewGemFragmentSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewGemFragment> { }
}
