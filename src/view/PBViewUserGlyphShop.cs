/*
 * Protobuf message for a glyph shop's state, with the same field numbers and types as
 * PBViewUserCrusadeShop. The lists buyItem and shopItem start empty rather than null.
 * dailyMojoRefreshCount and leftRefreshTime keep their presence in nullable backing fields.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserGlyphShop
    {
        [ProtoMember(1)] public List<int> buyItem { get; set; } = new List<int>();
        [ProtoMember(2)] public int dailyMojoRefreshCount { get { return _dailyMojoRefreshCount ?? default(int); } set { _dailyMojoRefreshCount = value; } }
        private int? _dailyMojoRefreshCount;
        /// <summary>
        /// The test value == (backing == null) is true only when presence would flip: true on an
        /// unset field, or false on a set one. A true on an unset field stores 0 through the
        /// getter.
        /// </summary>
        public bool dailyMojoRefreshCountSpecified { get { return _dailyMojoRefreshCount != null; } set { if (value == (_dailyMojoRefreshCount == null)) _dailyMojoRefreshCount = value ? dailyMojoRefreshCount : null; } }
        [ProtoMember(3)] public long leftRefreshTime { get { return _leftRefreshTime ?? default(long); } set { _leftRefreshTime = value; } }
        private long? _leftRefreshTime;
        public bool leftRefreshTimeSpecified { get { return _leftRefreshTime != null; } set { if (value == (_leftRefreshTime == null)) _leftRefreshTime = value ? leftRefreshTime : null; } }
        [ProtoMember(4)] public List<int> shopItem { get; set; } = new List<int>();
    }

    public sealed class PBViewUserGlyphShopSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserGlyphShop> { }
}
