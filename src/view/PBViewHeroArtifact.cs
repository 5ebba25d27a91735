/*
 * Holds one artifact stack with count, gid, a long id and an int userId, and keeps fields with
 * unknown tags through IExtensible.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewHeroArtifact : IExtensible
    {
        /// <summary>
        /// This stays null until an unknown field arrives or createIfMissing asks for it.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1)] public int count { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public long id { get; set; }
        [ProtoMember(4)] public int userId { get; set; }
    }

    public sealed class PBViewHeroArtifactSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewHeroArtifact> { }
}
