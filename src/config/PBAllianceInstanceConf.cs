/*
 * Protobuf-net config record for one alliance level entry. It is shaped like PBAbyssInstanceConf,
 * but it has drop and opponent lists, soldierType and wallHp, and lacks the gold and type fields.
 * It carries the same instanceId field as PBAllianceInstanceBaseConf.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBAllianceInstanceConf
    {
        [ProtoMember(1)] public string descId { get; set; }
        [ProtoMember(2)] public List<int> drop { get; set; } = new List<int>();
        [ProtoMember(3)] public int instanceId { get; set; }
        [ProtoMember(4)] public int levelId { get; set; }
        [ProtoMember(5)] public int monsterGid { get; set; }
        [ProtoMember(6)] public string monsterIcon { get; set; }
        [ProtoMember(7)] public string monsterName { get; set; }
        [ProtoMember(8)] public string nameId { get; set; }
        [ProtoMember(9)] public List<int> opponent { get; set; } = new List<int>();
        [ProtoMember(10)] public string scene { get; set; }
        [ProtoMember(11)] public int sceneColor { get; set; }
        [ProtoMember(12)] public int sceneDirection { get; set; }
        [ProtoMember(13)] public int soldierType { get; set; }
        /// <summary>
        /// wallHp is an int, so its range ends at int.MaxValue, and a 0 value is not written.
        /// </summary>
        [ProtoMember(14)] public int wallHp { get; set; }
    }
}
