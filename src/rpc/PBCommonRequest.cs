/*
 * Protobuf contract for the request-side fields that each envelope shown carries at field 1. They
 * include channel, client type and version strings, a config version, a token, a message id, hash
 * byte arrays, keys and flags.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCommonRequest
    {
        [ProtoMember(1)] public string channel { get; set; }
        [ProtoMember(2)] public string clientType { get; set; }
        [ProtoMember(3)] public int confVersion { get; set; }
        [ProtoMember(4)] public bool includeConf { get; set; }
        [ProtoMember(5)] public byte[] instanceMd5 { get; set; }
        /// <summary>
        /// Reports true only while instanceMd5 is non-null, so a null array is left off the wire.
        /// Setting it false clears the array, and setting it true changes nothing.
        /// </summary>
        public bool instanceMd5Specified { get { return instanceMd5 != null; } set { if (!value) instanceMd5 = null; } }
        [ProtoMember(6)] public List<int> l10Keys { get; set; } = new List<int>();
        [ProtoMember(7)] public long lastAllianceLogId { get; set; }
        /// <summary>
        /// Unlike instanceMd5, this array has no Specified companion.
        /// </summary>
        [ProtoMember(8)] public byte[] md5 { get; set; }
        [ProtoMember(9)] public int messageId { get; set; }
        [ProtoMember(10)] public int strExtraVersion { get; set; }
        [ProtoMember(11)] public string token { get; set; }
        [ProtoMember(12)] public string version { get; set; }
    }

    public sealed class PBCommonRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCommonRequest> { }
}
