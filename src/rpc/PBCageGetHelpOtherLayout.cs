/*
 * Requests cage help layouts and receives them as a list. The request carries one boolean flag,
 * and the shared headers sit in fields 1 and 3 of the envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCageGetHelpOtherLayout
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A bool is sent as a varint. False is the default and is not written, so an omitted
            /// field and an explicit false decode alike.
            /// </summary>
            [ProtoMember(1)] public bool isIncome { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<view.PBViewHelpLayout> helpLayout { get; set; } = new List<view.PBViewHelpLayout>();
        }
    }

    public sealed class PBCageGetHelpOtherLayoutSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageGetHelpOtherLayout> { }
    public sealed class PBCageGetHelpOtherLayoutPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageGetHelpOtherLayout.PBRequest> { }
    public sealed class PBCageGetHelpOtherLayoutPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageGetHelpOtherLayout.PBResponse> { }
}
