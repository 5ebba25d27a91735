/*
 * Holds a second server-list call over protobuf-net. The request reports two int version numbers,
 * and the response adds update, checksum and download details next to the account, server and
 * time-zone data. Optional response members track whether they are present in two ways: strings by
 * a null check, and value types by a nullable backing field paired with a Specified property. A
 * sealed serializer subclass is declared for the envelope and for each nested body.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetServerListMessage2
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int battleEngineDllVersion { get; set; }
            [ProtoMember(2)] public int gameLogicDllVersion { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public view.PBViewUserAccount account { get; set; }
            [ProtoMember(2)] public bool auditZone { get; set; }
            [ProtoMember(3)] public string backupBundleUrl { get; set; }
            /// <summary>
            /// Reads true only while the URL is non-null. Assigning false clears the URL, and
            /// assigning true changes nothing.
            /// </summary>
            public bool backupBundleUrlSpecified { get { return backupBundleUrl != null; } set { if (!value) backupBundleUrl = null; } }
            [ProtoMember(4)] public string basechecksum { get; set; }
            /// <summary>
            /// The getter maps an unset backing field to 0, so reading this property alone never
            /// shows whether a value arrived; use battleEngineDllVersionSpecified for that.
            /// Assigning any value, even 0, marks it as present.
            /// </summary>
            [ProtoMember(5)] public int battleEngineDllVersion { get { return _battleEngineDllVersion ?? default(int); } set { _battleEngineDllVersion = value; } }
            private int? _battleEngineDllVersion;
            /// <summary>
            /// Acts only when the requested state differs from the current one. Example: while
            /// unset, assigning true stores the getter's current 0 in the backing field, so 0 is
            /// sent explicitly. Assigning false then resets the field to null, and the tag is left
            /// out. Assigning true when it is already set keeps the stored value.
            /// </summary>
            public bool battleEngineDllVersionSpecified { get { return _battleEngineDllVersion != null; } set { if (value == (_battleEngineDllVersion == null)) _battleEngineDllVersion = value ? battleEngineDllVersion : null; } }
            [ProtoMember(6)] public string battleEngineUrl { get; set; }
            [ProtoMember(7)] public string bundleUrl { get; set; }
            /// <summary>
            /// Same nullable pattern as battleEngineDllVersion: it reads false when unset, and
            /// clearCacheSpecified tells unset apart from an explicit false.
            /// </summary>
            [ProtoMember(8)] public bool clearCache { get { return _clearCache ?? default(bool); } set { _clearCache = value; } }
            private bool? _clearCache;
            public bool clearCacheSpecified { get { return _clearCache != null; } set { if (value == (_clearCache == null)) _clearCache = value ? clearCache : null; } }
            [ProtoMember(9)] public string copyrightNotice { get; set; }
            public bool copyrightNoticeSpecified { get { return copyrightNotice != null; } set { if (!value) copyrightNotice = null; } }
            /// <summary>
            /// Same nullable pattern; gameLogicDllVersionSpecified separates an absent version from
            /// an explicit 0.
            /// </summary>
            [ProtoMember(10)] public int gameLogicDllVersion { get { return _gameLogicDllVersion ?? default(int); } set { _gameLogicDllVersion = value; } }
            private int? _gameLogicDllVersion;
            public bool gameLogicDllVersionSpecified { get { return _gameLogicDllVersion != null; } set { if (value == (_gameLogicDllVersion == null)) _gameLogicDllVersion = value ? gameLogicDllVersion : null; } }
            [ProtoMember(11)] public string gameLogicUrl { get; set; }
            [ProtoMember(12)] public List<int> lastServerIds { get; set; } = new List<int>();
            [ProtoMember(13)] public bool mustUpgrade { get; set; }
            [ProtoMember(14)] public bool needUpgrade { get; set; }
            [ProtoMember(15)] public string pchecksum { get; set; }
            [ProtoMember(16)] public string ppacNotice { get; set; }
            public bool ppacNoticeSpecified { get { return ppacNotice != null; } set { if (!value) ppacNotice = null; } }
            [ProtoMember(17)] public List<view.PBViewServer> servers { get; set; } = new List<view.PBViewServer>();
            [ProtoMember(18)] public int suggestServerIdInt { get; set; }
            [ProtoMember(19)] public List<view.PBViewTimeZone> timezones { get; set; } = new List<view.PBViewTimeZone>();
            [ProtoMember(20)] public string upgradeText { get; set; }
            [ProtoMember(21)] public string url { get; set; }
            [ProtoMember(22)] public List<view.PBViewUserServerInfo> userServers { get; set; } = new List<view.PBViewUserServerInfo>();
        }
    }

    public sealed class PBGetServerListMessage2Serializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetServerListMessage2> { }
    public sealed class PBGetServerListMessage2PBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetServerListMessage2.PBRequest> { }
    public sealed class PBGetServerListMessage2PBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetServerListMessage2.PBResponse> { }
}
