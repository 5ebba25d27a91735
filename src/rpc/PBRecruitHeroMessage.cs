/*
 * Declares the protobuf-net contract for recruiting heroes. An envelope holds the common request
 * and response headers plus this call's request and response bodies under tags 1 to 4. Three empty
 * sealed subclasses give the envelope, request and response types their own
 * ProtoMessageSerializer.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBRecruitHeroMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public bool isTenRecruite { get; set; }
            [ProtoMember(2)] public bool mojo { get; set; }
            [ProtoMember(3)] public int type { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public view.PBViewReward buyReward { get; set; }
            [ProtoMember(2)] public bool isFirstElit { get { return _isFirstElit ?? default(bool); } set { _isFirstElit = value; } }
            private bool? _isFirstElit;
            /// <summary>
            /// protobuf-net uses this Specified pair to decide whether tag 2 is written, so an
            /// explicit false can be told apart from an absent value. Setting true while unset
            /// stores false, setting false clears the field to null, and any other assignment
            /// changes nothing.
            /// </summary>
            public bool isFirstElitSpecified { get { return _isFirstElit != null; } set { if (value == (_isFirstElit == null)) _isFirstElit = value ? isFirstElit : null; } }
            [ProtoMember(3)] public List<view.PBViewUserReward> rewards { get; set; } = new List<view.PBViewUserReward>();
        }
    }

    public sealed class PBRecruitHeroMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRecruitHeroMessage> { }
    public sealed class PBRecruitHeroMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRecruitHeroMessage.PBRequest> { }
    public sealed class PBRecruitHeroMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRecruitHeroMessage.PBResponse> { }
}
