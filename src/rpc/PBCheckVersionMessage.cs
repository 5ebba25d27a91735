/*
 * Describes the version check exchange. The request sends the bundle type, device id and model,
 * screen width and height, and a sub-channel. The reply returns upgrade flags, upgrade text,
 * checksums and several URLs. Two reply members use the Specified pattern so the serializer can
 * tell an unset value from a default one.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCheckVersionMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int bundleType { get; set; }
            [ProtoMember(2)] public string deviceId { get; set; }
            [ProtoMember(3)] public string deviceModel { get; set; }
            [ProtoMember(4)] public int height { get; set; }
            [ProtoMember(5)] public string subChannel { get; set; }
            [ProtoMember(6)] public int width { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public string backupBundleUrl { get; set; }
            /// <summary>
            /// protobuf-net reads this companion property to decide whether to write
            /// backupBundleUrl. Setting it to false clears the URL, while setting it to true
            /// changes nothing.
            /// </summary>
            public bool backupBundleUrlSpecified { get { return backupBundleUrl != null; } set { if (!value) backupBundleUrl = null; } }
            [ProtoMember(2)] public string basechecksum { get; set; }
            [ProtoMember(3)] public string bundleUrl { get; set; }
            [ProtoMember(4)] public bool clearCache { get { return _clearCache ?? default(bool); } set { _clearCache = value; } }
            /// <summary>
            /// Nullable backing field in which null means clearCache was never set. Because of it,
            /// an explicitly assigned false is still written, unlike a plain bool member.
            /// </summary>
            private bool? _clearCache;
            /// <summary>
            /// Setting this to true while unset stores the getter's false, which makes the field
            /// present. Setting it to false while set resets the field to null, and any other call
            /// changes nothing. For example, starting unset and assigning true makes
            /// clearCacheSpecified true while clearCache reads false.
            /// </summary>
            public bool clearCacheSpecified { get { return _clearCache != null; } set { if (value == (_clearCache == null)) _clearCache = value ? clearCache : null; } }
            [ProtoMember(5)] public bool mustUpgrade { get; set; }
            [ProtoMember(6)] public bool needUpgrade { get; set; }
            [ProtoMember(7)] public string pchecksum { get; set; }
            [ProtoMember(8)] public string upgradeText { get; set; }
            [ProtoMember(9)] public string url { get; set; }
        }
    }

    public sealed class PBCheckVersionMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCheckVersionMessage> { }
    public sealed class PBCheckVersionMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCheckVersionMessage.PBRequest> { }
    public sealed class PBCheckVersionMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCheckVersionMessage.PBResponse> { }
}
