/*
 * Protobuf-net contract for fetching friends' heroes for the crusade. The request is empty, and
 * the response returns a list of FriendHero entries, each pairing a simple user view with an int
 * list of hero info. Fields 1 to 4 of the envelope hold the common and specific request and
 * response, and each of the four types gets a sealed serializer class.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCrusadeFriendMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class FriendHero
        {
            /// <summary>
            /// Starts empty rather than null, and deserialization adds the received ints to this
            /// list.
            /// </summary>
            [ProtoMember(1)] public List<int> heroinfo { get; set; } = new List<int>();
            [ProtoMember(2)] public view.PBViewUserSimple user { get; set; }
        }

        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<PBCrusadeFriendMessage.FriendHero> heros { get; set; } = new List<PBCrusadeFriendMessage.FriendHero>();
        }
    }

    public sealed class PBCrusadeFriendMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeFriendMessage> { }
    public sealed class PBCrusadeFriendMessageFriendHeroSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeFriendMessage.FriendHero> { }
    public sealed class PBCrusadeFriendMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeFriendMessage.PBRequest> { }
    public sealed class PBCrusadeFriendMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrusadeFriendMessage.PBResponse> { }
}
