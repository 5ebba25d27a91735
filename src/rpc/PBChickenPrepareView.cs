/*
 * Protobuf contract for a prepare-state snapshot that the escort and refresh responses embed. The
 * sealed class at the end binds it to the shared generic serializer.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChickenPrepareView
    {
        [ProtoMember(1)] public long endTime { get; set; }
        [ProtoMember(2)] public int quality { get; set; }
        [ProtoMember(3)] public int refreshCost { get; set; }
        [ProtoMember(4)] public int remainCount { get; set; }
        /// <summary>
        /// Starts as an empty list, so readers never see null even when no rewards arrive.
        /// </summary>
        [ProtoMember(5)] public List<int> rewards { get; set; } = new List<int>();
        [ProtoMember(6)] public long startTime { get; set; }
    }

    public sealed class PBChickenPrepareViewSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenPrepareView> { }
}
