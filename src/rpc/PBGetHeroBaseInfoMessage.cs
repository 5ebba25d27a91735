/*
 * Asks for hero base info with empty request and response bodies, and also declares a third empty
 * nested contract, PBHeroBase, alongside them.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetHeroBaseInfoMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// This is not one of the outer message's four tagged fields, so serializing the envelope
        /// never writes a PBHeroBase. It is handled through its own serializer class below.
        /// </summary>
        [ProtoContract]
        public class PBHeroBase
        {
        }

        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBGetHeroBaseInfoMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetHeroBaseInfoMessage> { }
    /// <summary>
    /// The extra serializer here matches the extra nested contract, in addition to the usual
    /// request and response ones.
    /// </summary>
    public sealed class PBGetHeroBaseInfoMessagePBHeroBaseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetHeroBaseInfoMessage.PBHeroBase> { }
    public sealed class PBGetHeroBaseInfoMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetHeroBaseInfoMessage.PBRequest> { }
    public sealed class PBGetHeroBaseInfoMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetHeroBaseInfoMessage.PBResponse> { }
}
