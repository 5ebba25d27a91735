/*
 * Protobuf message with eight string fields that stay null when absent, a 64-bit id, a bool and
 * one int, lastServerId. Only lastServerId has the nullable backing field with a Specified flag,
 * so only it can tell an explicit 0 from a missing value.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserAccount
    {
        [ProtoMember(1)] public string channelName { get; set; }
        [ProtoMember(2)] public string channelUserId { get; set; }
        [ProtoMember(3)] public string deviceId { get; set; }
        [ProtoMember(4)] public string deviceModel { get; set; }
        [ProtoMember(5)] public string email { get; set; }
        [ProtoMember(6)] public long id { get; set; }
        [ProtoMember(7)] public int lastServerId { get { return _lastServerId ?? default(int); } set { _lastServerId = value; } }
        private int? _lastServerId;
        /// <summary>
        /// Setting true on an unset field stores 0 and marks it present; setting false clears it.
        /// </summary>
        public bool lastServerIdSpecified { get { return _lastServerId != null; } set { if (value == (_lastServerId == null)) _lastServerId = value ? lastServerId : null; } }
        [ProtoMember(8)] public string lastServerName { get; set; }
        [ProtoMember(9)] public string lastUserName { get; set; }
        [ProtoMember(10)] public string password { get; set; }
        [ProtoMember(11)] public bool reg_finished { get; set; }
    }

    public sealed class PBViewUserAccountSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserAccount> { }
}
