/*
 * Carries a server-list call over protobuf-net. The request sends device, login and locale
 * details, and the response returns the account, the last and suggested server ids, the server
 * list, time zones and two optional notices. Both nested bodies number their members in
 * alphabetical order of property name, while the outer envelope keeps the shared 1 to 4 layout. A
 * sealed serializer subclass is declared for the envelope and for each body.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetServerListMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public bool createNew { get; set; }
            [ProtoMember(2)] public string deviceId { get; set; }
            [ProtoMember(3)] public string deviceModel { get; set; }
            [ProtoMember(4)] public string email { get; set; }
            [ProtoMember(5)] public string languageCode { get; set; }
            [ProtoMember(6)] public int offsetInMinute { get; set; }
            [ProtoMember(7)] public string password { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public view.PBViewUserAccount account { get; set; }
            [ProtoMember(2)] public string copyrightNotice { get; set; }
            /// <summary>
            /// protobuf-net consults this Specified property to decide whether tag 2 is written. It
            /// reads true only while the notice is non-null; assigning false clears the notice, and
            /// assigning true leaves it unchanged.
            /// </summary>
            public bool copyrightNoticeSpecified { get { return copyrightNotice != null; } set { if (!value) copyrightNotice = null; } }
            /// <summary>
            /// Lists start empty on a new response, so ids can be added without a null check.
            /// </summary>
            [ProtoMember(3)] public List<int> lastServerIds { get; set; } = new List<int>();
            [ProtoMember(4)] public string ppacNotice { get; set; }
            public bool ppacNoticeSpecified { get { return ppacNotice != null; } set { if (!value) ppacNotice = null; } }
            [ProtoMember(5)] public List<view.PBViewServer> servers { get; set; } = new List<view.PBViewServer>();
            [ProtoMember(6)] public int suggestServerIdInt { get; set; }
            [ProtoMember(7)] public List<view.PBViewTimeZone> timezones { get; set; } = new List<view.PBViewTimeZone>();
            [ProtoMember(8)] public List<view.PBViewUserServerInfo> userServers { get; set; } = new List<view.PBViewUserServerInfo>();
        }
    }

    public sealed class PBGetServerListMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetServerListMessage> { }
    public sealed class PBGetServerListMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetServerListMessage.PBRequest> { }
    public sealed class PBGetServerListMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetServerListMessage.PBResponse> { }
}
