/*
 * Declares an empty protobuf contract. It serializes to no bytes, and any incoming fields are
 * skipped when it is read.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBRuneQualityConf
    {
    }
}
