/*
 * Protobuf contract grouping the own run in selfRunning with a list of helpRunnings and the path
 * buff values. The escort and start responses both embed it.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChickenRunningView
    {
        [ProtoMember(1)] public List<PBChickenSingleRunning> helpRunnings { get; set; } = new List<PBChickenSingleRunning>();
        [ProtoMember(2)] public List<int> pathBuffInfo { get; set; } = new List<int>();
        /// <summary>
        /// Null when the message carries no field 3.
        /// </summary>
        [ProtoMember(3)] public PBChickenSingleRunning selfRunning { get; set; }
    }

    public sealed class PBChickenRunningViewSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunningView> { }
}
