/*
 * Protobuf record of one hero level: level, xp and soldier upgrade gold.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBHeroLevelConf
    {
        [ProtoMember(1)] public int level { get; set; }
        [ProtoMember(2)] public int soldierUpgradeGold { get; set; }
        [ProtoMember(3)] public int xp { get; set; }
    }
}
