using ProtoBuf;

namespace config
{
    /// <summary>
    /// All fields are plain: zeros and false are not written, and boneName or startEffectName read
    /// as null when absent.
    /// </summary>
    [ProtoContract]
    public class PBSkillEffectDetailConf
    {
        [ProtoMember(1)] public string boneName { get; set; }
        [ProtoMember(2)] public bool followPoint { get; set; }
        [ProtoMember(3)] public float startDelay { get; set; }
        [ProtoMember(4)] public string startEffectName { get; set; }
        [ProtoMember(5)] public float startPositionX { get; set; }
        [ProtoMember(6)] public float startPositionY { get; set; }
        [ProtoMember(7)] public float startPositionZ { get; set; }
        [ProtoMember(8)] public float survivalTime { get; set; }
    }
}
