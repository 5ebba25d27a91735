using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace com.zenmera.ralrorex
{
    /// <summary>
    /// The TypeModel of the game configuration. Its one root type is config.PBConf, which the
    /// server sends as bytes and DataSysLocalAccount keeps on disk; every table inside it is read
    /// and written by the same [ProtoMember] serializer that the protocol messages use.
    /// </summary>
    public sealed class ConfigSerializer : TypeModel
    {
        /// <summary>
        /// PBConf is key 0; any other type has no key here, so the model refuses it.
        /// </summary>
        protected override int GetKeyImpl(Type type)
        {
            return type == typeof(config.PBConf) ? 0 : -1;
        }

        protected override void Serialize(int key, object obj, ProtoWriter protoWriter)
        {
            if (key == 0)
            {
                ProtoMessageSerializer<config.PBConf>.Write((config.PBConf)obj, protoWriter);
            }
        }

        /// <summary>
        /// Reads into obj when one is given, otherwise into a new PBConf.
        /// </summary>
        protected override object Deserialize(int key, object obj, ProtoReader protoReader)
        {
            if (key == 0)
            {
                return ProtoMessageSerializer<config.PBConf>.Read((config.PBConf)obj, protoReader);
            }
            return null;
        }
    }
}
