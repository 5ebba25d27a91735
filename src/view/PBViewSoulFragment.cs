/*
 * Protobuf message with two plain int fields that implements IExtensible, so any fields it does
 * not declare are kept in the extension object and written back out when it is serialized again.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewSoulFragment : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1)] public int count { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
    }

    public sealed class PBViewSoulFragmentSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewSoulFragment> { }
}
