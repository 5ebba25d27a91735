/*
 * Protobuf record of scene art for an instance id: fog colours with start and end distances, a
 * scene name, a scene colour and a light list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBInstanceArtConf
    {
        /// <summary>
        /// Integer lists that stay empty when absent; their layout depends on the reading code.
        /// </summary>
        [ProtoMember(1)] public List<int> fogColors { get; set; } = new List<int>();
        [ProtoMember(2)] public float fogEnd { get; set; }
        [ProtoMember(3)] public float fogStart { get; set; }
        [ProtoMember(4)] public int id { get; set; }
        [ProtoMember(5)] public string scene { get; set; }
        [ProtoMember(6)] public int sceneColor { get; set; }
        [ProtoMember(7)] public List<int> sceneLights { get; set; } = new List<int>();
    }
}
