using System.Collections.Generic;
using ProtoBuf;

namespace LBE.Data
{
    [ProtoContract]
    public class PlaybackData
    {
        [ProtoMember(1)] public int configVersionId { get; set; }
        [ProtoMember(2)] public List<int> leftArmyData { get; set; } = new List<int>();
        [ProtoMember(3)] public List<int> manipulationsData { get; set; } = new List<int>();
        [ProtoMember(4)] public int mode { get; set; }
        [ProtoMember(5)] public int randomSeed { get; set; }
        [ProtoMember(6)] public List<int> rightArmyData { get; set; } = new List<int>();
        [ProtoMember(7)] public int versionId { get; set; }
    }

    public sealed class PlaybackDataSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PlaybackData> { }
}
