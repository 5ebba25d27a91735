/*
 * Wraps a repeated list of PBMojoPriceConf entries, which is empty rather than null when no prices
 * arrive.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace userconfigs
{
    [ProtoContract]
    public class PBMojoConf
    {
        [ProtoMember(1)] public List<PBMojoPriceConf> prices { get; set; } = new List<PBMojoPriceConf>();
    }

    public sealed class PBMojoConfSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMojoConf> { }
}
