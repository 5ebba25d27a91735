/*
 * Protobuf message for mystery shop state: a list of bought items, a list of offered items, and
 * three optional scalars. Those scalars are a refresh count, a highlight flag and a remaining
 * refresh time. Each is kept in a nullable field, so its presence survives a round trip.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserMysteryItem
    {
        [ProtoMember(1)] public int dailyMojoRefreshCount { get { return _dailyMojoRefreshCount ?? default(int); } set { _dailyMojoRefreshCount = value; } }
        private int? _dailyMojoRefreshCount;
        /// <summary>
        /// Assigning true while unset stores 0 via the getter. Assigning false drops the count. An
        /// assignment matching the current state changes nothing.
        /// </summary>
        public bool dailyMojoRefreshCountSpecified { get { return _dailyMojoRefreshCount != null; } set { if (value == (_dailyMojoRefreshCount == null)) _dailyMojoRefreshCount = value ? dailyMojoRefreshCount : null; } }
        [ProtoMember(2)] public bool isHighlight { get { return _isHighlight ?? default(bool); } set { _isHighlight = value; } }
        private bool? _isHighlight;
        /// <summary>
        /// An unset isHighlight and one sent as false both read as false; only isHighlightSpecified
        /// tells them apart.
        /// </summary>
        public bool isHighlightSpecified { get { return _isHighlight != null; } set { if (value == (_isHighlight == null)) _isHighlight = value ? isHighlight : null; } }
        [ProtoMember(3)] public long leftMysteryRefreshTime { get { return _leftMysteryRefreshTime ?? default(long); } set { _leftMysteryRefreshTime = value; } }
        private long? _leftMysteryRefreshTime;
        public bool leftMysteryRefreshTimeSpecified { get { return _leftMysteryRefreshTime != null; } set { if (value == (_leftMysteryRefreshTime == null)) _leftMysteryRefreshTime = value ? leftMysteryRefreshTime : null; } }
        [ProtoMember(4)] public List<int> mysteryBuyItem { get; set; } = new List<int>();
        [ProtoMember(5)] public List<int> mysteryShopItem { get; set; } = new List<int>();
    }

    public sealed class PBViewUserMysteryItemSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserMysteryItem> { }
}
