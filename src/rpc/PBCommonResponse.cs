/*
 * Protobuf contract for the response-side fields that each envelope shown carries at field 3. They
 * include an error code and success flag, server and chat server strings, a server timestamp and
 * minute offset, config bytes and size, activity, Mojo and mystery summon configs, mail ids,
 * notifications, and view create, delete, update and city payloads. Several members pair with a
 * Specified flag that the serializer checks before writing. For the strings, null means absent.
 * The bool and int members keep a nullable backing field, so an explicit false or 0 can still be
 * sent and detected.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCommonResponse
    {
        [ProtoMember(1)] public List<userconfigs.PBActivityConf> activityConfs { get; set; } = new List<userconfigs.PBActivityConf>();
        [ProtoMember(2)] public string chatServer { get; set; }
        /// <summary>
        /// True only while chatServer is non-null. Setting it false nulls the string, and setting
        /// it true has no effect.
        /// </summary>
        public bool chatServerSpecified { get { return chatServer != null; } set { if (!value) chatServer = null; } }
        [ProtoMember(3)] public view.PBViewUser city { get; set; }
        [ProtoMember(4)] public byte[] conf { get; set; }
        [ProtoMember(5)] public int confSize { get; set; }
        [ProtoMember(6)] public view.PBViewCreate create { get; set; }
        [ProtoMember(7)] public view.PBViewDelete delete { get; set; }
        /// <summary>
        /// error and success are plain members, so an error of 0 and a success of false are both
        /// omitted and read back as defaults.
        /// </summary>
        [ProtoMember(8)] public int error { get; set; }
        [ProtoMember(9)] public List<view.PBViewGlobalNotification> globalNotifications { get; set; } = new List<view.PBViewGlobalNotification>();
        [ProtoMember(10)] public bool hasActConf { get; set; }
        /// <summary>
        /// The getter returns false when unset, so use hasActivationCodeSpecified to tell a sent
        /// false from no value at all.
        /// </summary>
        [ProtoMember(11)] public bool hasActivationCode { get { return _hasActivationCode ?? default(bool); } set { _hasActivationCode = value; } }
        private bool? _hasActivationCode;
        /// <summary>
        /// The setter acts only on a state change. Setting true while null stores false explicitly,
        /// and setting false while set resets the field to null. Any other call is ignored.
        /// </summary>
        public bool hasActivationCodeSpecified { get { return _hasActivationCode != null; } set { if (value == (_hasActivationCode == null)) _hasActivationCode = value ? hasActivationCode : null; } }
        [ProtoMember(12)] public bool hasMailId { get { return _hasMailId ?? default(bool); } set { _hasMailId = value; } }
        private bool? _hasMailId;
        /// <summary>
        /// Same pattern as hasActivationCodeSpecified, applied to field 12.
        /// </summary>
        public bool hasMailIdSpecified { get { return _hasMailId != null; } set { if (value == (_hasMailId == null)) _hasMailId = value ? hasMailId : null; } }
        [ProtoMember(13)] public bool hasMojoConf { get { return _hasMojoConf ?? default(bool); } set { _hasMojoConf = value; } }
        private bool? _hasMojoConf;
        /// <summary>
        /// Same pattern again, deciding whether field 13 is written.
        /// </summary>
        public bool hasMojoConfSpecified { get { return _hasMojoConf != null; } set { if (value == (_hasMojoConf == null)) _hasMojoConf = value ? hasMojoConf : null; } }
        [ProtoMember(14)] public bool hasMysterSummon { get; set; }
        [ProtoMember(15)] public List<long> mailIds { get; set; } = new List<long>();
        [ProtoMember(16)] public List<userconfigs.PBMojoConf> mojoConfs { get; set; } = new List<userconfigs.PBMojoConf>();
        [ProtoMember(17)] public userconfigs.PBMysterySummonConf mysterySummon { get; set; }
        [ProtoMember(18)] public List<view.PBViewNotification> notifications { get; set; } = new List<view.PBViewNotification>();
        /// <summary>
        /// Returns 0 when unset, and offsetInMinuteSpecified separates that case from a sent 0.
        /// </summary>
        [ProtoMember(19)] public int offsetInMinute { get { return _offsetInMinute ?? default(int); } set { _offsetInMinute = value; } }
        private int? _offsetInMinute;
        /// <summary>
        /// Example: with the backing field null, setting this true stores 0 and makes field 19
        /// serialize. Setting it false afterward drops the value again.
        /// </summary>
        public bool offsetInMinuteSpecified { get { return _offsetInMinute != null; } set { if (value == (_offsetInMinute == null)) _offsetInMinute = value ? offsetInMinute : null; } }
        [ProtoMember(20)] public string server { get; set; }
        /// <summary>
        /// True only while server is non-null. Setting it false clears the string.
        /// </summary>
        public bool serverSpecified { get { return server != null; } set { if (!value) server = null; } }
        /// <summary>
        /// A 32-bit int, so callers holding long times need a cast to assign it.
        /// </summary>
        [ProtoMember(21)] public int serverTimestamp { get { return _serverTimestamp ?? default(int); } set { _serverTimestamp = value; } }
        private int? _serverTimestamp;
        /// <summary>
        /// Same nullable pattern, controlling whether field 21 is written.
        /// </summary>
        public bool serverTimestampSpecified { get { return _serverTimestamp != null; } set { if (value == (_serverTimestamp == null)) _serverTimestamp = value ? serverTimestamp : null; } }
        [ProtoMember(22)] public byte[] stringExtraConf { get; set; }
        [ProtoMember(23)] public bool success { get; set; }
        [ProtoMember(24)] public view.PBViewUpdate update { get; set; }
    }

    public sealed class PBCommonResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCommonResponse> { }
}
