/*
 * Holds one price entry as protobuf-net members tagged 1-10: integer amounts, a gid, icon, item
 * and name strings, and a type number.
 */
using ProtoBuf;

namespace userconfigs
{
    [ProtoContract]
    public class PBMojoPriceConf
    {
        [ProtoMember(1)] public int eachTimeMojo { get; set; }
        [ProtoMember(2)] public int firstTimeMojo { get; set; }
        [ProtoMember(3)] public int gid { get; set; }
        [ProtoMember(4)] public string icon { get; set; }
        [ProtoMember(5)] public string itemId { get; set; }
        [ProtoMember(6)] public int mojo { get; set; }
        [ProtoMember(7)] public int mojoPerDay { get; set; }
        [ProtoMember(8)] public string nameId { get; set; }
        [ProtoMember(9)] public int rmbPrice { get; set; }
        [ProtoMember(10)] public int type { get; set; }

        /// <summary>
        /// type is a plain int, so nothing ties it to this enum's two values; a missing type reads
        /// back as 0, the number of LIFETIME_CARD.
        /// </summary>
        public enum PBMojoProductType
        {
            LIFETIME_CARD = 0,
            MONTH_CARD = 1
        }
    }

    public sealed class PBMojoPriceConfSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMojoPriceConf> { }
}
