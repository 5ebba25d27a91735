/*
 * Protobuf-net contract for the cross-arena scene switch call. Its request has no fields, and its
 * response returns rune id lists, artifact skills, arena info, hero views and opponents. The
 * envelope keeps the common and specific request and response as fields 1 to 4, with one sealed
 * serializer class per type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCrossArenaSwitchSceneMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Tags 1 to 7 follow the alphabetical order of the properties, but the numbers alone
            /// define the wire format, so renumbering a member breaks peers that use the current
            /// tags.
            /// </summary>
            [ProtoMember(1)] public List<int> attackRune { get; set; } = new List<int>();
            [ProtoMember(2)] public List<view.PBViewUserArtifactSkill> crossArenaArtSkill { get; set; } = new List<view.PBViewUserArtifactSkill>();
            /// <summary>
            /// The only non-list member of the response; with no initializer it stays null when the
            /// field is absent from the payload.
            /// </summary>
            [ProtoMember(3)] public view.PBViewCrossArenaInfo crossArenaInfo { get; set; }
            [ProtoMember(4)] public List<int> crossArenaRune { get; set; } = new List<int>();
            [ProtoMember(5)] public List<view.PBViewCrossArenaHeroInfo> crossViewHeros { get; set; } = new List<view.PBViewCrossArenaHeroInfo>();
            [ProtoMember(6)] public List<int> defenseRune { get; set; } = new List<int>();
            [ProtoMember(7)] public List<view.PBViewCrossArenaOpponent> opps { get; set; } = new List<view.PBViewCrossArenaOpponent>();
        }
    }

    public sealed class PBCrossArenaSwitchSceneMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaSwitchSceneMessage> { }
    public sealed class PBCrossArenaSwitchSceneMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaSwitchSceneMessage.PBRequest> { }
    public sealed class PBCrossArenaSwitchSceneMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaSwitchSceneMessage.PBResponse> { }
}
