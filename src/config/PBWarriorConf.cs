using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBWarriorConf
    {
        [ProtoMember(1)] public view.__U baseCritical { get; set; }
        public bool baseCriticalSpecified { get { return baseCritical != null; } set { if (!value) baseCritical = null; } }
        [ProtoMember(2)] public view.__U baseDodge { get; set; }
        public bool baseDodgeSpecified { get { return baseDodge != null; } set { if (!value) baseDodge = null; } }
        [ProtoMember(3)] public view.__U baseHpPerSecond { get; set; }
        public bool baseHpPerSecondSpecified { get { return baseHpPerSecond != null; } set { if (!value) baseHpPerSecond = null; } }
        [ProtoMember(4)] public view.__U baseShoot { get; set; }
        public bool baseShootSpecified { get { return baseShoot != null; } set { if (!value) baseShoot = null; } }
        [ProtoMember(5)] public view.__U baseTenacity { get; set; }
        public bool baseTenacitySpecified { get { return baseTenacity != null; } set { if (!value) baseTenacity = null; } }
        [ProtoMember(6)] public view.__U baseViolence { get; set; }
        public bool baseViolenceSpecified { get { return baseViolence != null; } set { if (!value) baseViolence = null; } }
        [ProtoMember(7)] public view.__U gid { get; set; }
        [ProtoMember(8)] public view.__U height { get; set; }
        [ProtoMember(9)] public view.__U hero { get; set; }
        [ProtoMember(10)] public view.__U hurtRate { get; set; }
        [ProtoMember(11)] public view.__U moveSpeed { get; set; }
        [ProtoMember(12)] public List<PBWarriorLevelConf> warriorLevel { get; set; } = new List<PBWarriorLevelConf>();
        [ProtoMember(13)] public view.__U width { get; set; }
    }
}
