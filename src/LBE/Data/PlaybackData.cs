/*
 * A protobuf-net message that carries a playback in wire form. Field numbers fix the encoding,
 * army and manipulation data travel as flat int lists, and the two power ranks are optional floats
 * whose presence is tracked apart from their value.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace LBE.Data
{
    [ProtoContract]
    public class PlaybackData
    {
        [ProtoMember(1)] public int configVersionId { get; set; }
        [ProtoMember(2)] public List<int> leftArmyData { get; set; } = new List<int>();
        [ProtoMember(3)] public float leftPowerRank { get { return _leftPowerRank ?? default(float); } set { _leftPowerRank = value; } }
        private float? _leftPowerRank;
        /// <summary>
        /// Setting true while unset stores 0, the getter's default. Setting false clears the value.
        /// Setting the state it already has changes nothing, so a rank already set is never
        /// overwritten.
        /// </summary>
        public bool leftPowerRankSpecified { get { return _leftPowerRank != null; } set { if (value == (_leftPowerRank == null)) _leftPowerRank = value ? leftPowerRank : null; } }
        [ProtoMember(4)] public List<int> manipulationsData { get; set; } = new List<int>();
        [ProtoMember(5)] public int mode { get; set; }
        [ProtoMember(6)] public int randomSeed { get; set; }
        [ProtoMember(7)] public List<int> rightArmyData { get; set; } = new List<int>();
        [ProtoMember(8)] public float rightPowerRank { get { return _rightPowerRank ?? default(float); } set { _rightPowerRank = value; } }
        private float? _rightPowerRank;
        public bool rightPowerRankSpecified { get { return _rightPowerRank != null; } set { if (value == (_rightPowerRank == null)) _rightPowerRank = value ? rightPowerRank : null; } }
        [ProtoMember(9)] public int versionId { get; set; }
    }

    public sealed class PlaybackDataSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PlaybackData> { }
}
