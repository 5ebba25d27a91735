/*
 * Protobuf-net config record for one level entry. It shares an instanceId field with
 * PBAbyssInstanceBaseConf, which is the shown field that relates the two records. drops and
 * opponentInfo are int lists that start empty, and the nested enum names three kinds with fixed
 * numbers.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBAbyssInstanceConf
    {
        [ProtoMember(1)] public string descId { get; set; }
        [ProtoMember(2)] public List<int> drops { get; set; } = new List<int>();
        [ProtoMember(3)] public int gold { get; set; }
        [ProtoMember(4)] public int instanceId { get; set; }
        [ProtoMember(5)] public int levelId { get; set; }
        [ProtoMember(6)] public int monsterGid { get; set; }
        [ProtoMember(7)] public string monsterIcon { get; set; }
        [ProtoMember(8)] public string monsterName { get; set; }
        [ProtoMember(9)] public string nameId { get; set; }
        [ProtoMember(10)] public List<int> opponentInfo { get; set; } = new List<int>();
        [ProtoMember(11)] public string scene { get; set; }
        [ProtoMember(12)] public int sceneColor { get; set; }
        [ProtoMember(13)] public int sceneDirection { get; set; }
        /// <summary>
        /// type is a plain int, not PBAbyssInstanceType, so comparing it to the enum needs a cast:
        /// 0 casts to BOSS, 1 to ELITE and 2 to NORMAL.
        /// </summary>
        [ProtoMember(14)] public int type { get; set; }

        public enum PBAbyssInstanceType
        {
            BOSS = 0,
            ELITE = 1,
            NORMAL = 2
        }
    }
}
