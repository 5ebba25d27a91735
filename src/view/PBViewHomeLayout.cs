/*
 * Pairs two army layouts, the friend's and one's own, each an int list with its own version, plus
 * the friend's name and a long leftTime.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewHomeLayout
    {
        /// <summary>
        /// The two army lists start empty and are independent of each other; each version number
        /// travels on its own tag.
        /// </summary>
        [ProtoMember(1)] public List<int> friendArmyData { get; set; } = new List<int>();
        [ProtoMember(2)] public int friendArmyVersion { get; set; }
        [ProtoMember(3)] public string friendName { get; set; }
        [ProtoMember(4)] public long leftTime { get; set; }
        [ProtoMember(5)] public List<int> myArmyData { get; set; } = new List<int>();
        [ProtoMember(6)] public int myArmyVersion { get; set; }
    }

    public sealed class PBViewHomeLayoutSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewHomeLayout> { }
}
