/*
 * Carries a layout built from an int list of armyData with its armyVersion, plus a friendName, a
 * long id, an income and a leftTime, all as protobuf-net fields with no logic.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewHelpLayout
    {
        [ProtoMember(1)] public List<int> armyData { get; set; } = new List<int>();
        [ProtoMember(2)] public int armyVersion { get; set; }
        [ProtoMember(3)] public string friendName { get; set; }
        [ProtoMember(4)] public long id { get; set; }
        [ProtoMember(5)] public int income { get; set; }
        [ProtoMember(6)] public int leftTime { get; set; }

        public enum PBHelpStatus
        {
            FD_CREATED = 0
        }
    }

    public sealed class PBViewHelpLayoutSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewHelpLayout> { }
    /// <summary>
    /// This sealed class closes the generic serializer over an enum type rather than over a
    /// contract class.
    /// </summary>
    public sealed class PBViewHelpLayoutPBHelpStatusSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewHelpLayout.PBHelpStatus> { }
}
