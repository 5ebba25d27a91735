/*
 * Pairs a protobuf message holding a day, tab, name id and a list of integer gids with a sealed
 * serializer type for it.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBNewerTaskPatternConf
    {
        [ProtoMember(1)] public int day { get; set; }
        [ProtoMember(2)] public List<int> gidList { get; set; } = new List<int>();
        [ProtoMember(3)] public string nameId { get; set; }
        [ProtoMember(4)] public int tab { get; set; }
    }

    /// <summary>
    /// An empty sealed subclass that closes the generic base serializer over
    /// PBNewerTaskPatternConf; all of its behavior comes from the base.
    /// </summary>
    public sealed class PBNewerTaskPatternConfSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBNewerTaskPatternConf> { }
}
