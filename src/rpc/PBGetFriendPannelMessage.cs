/*
 * Loads a panel for one user, chosen by a 64-bit user id. The response returns a list of army
 * ints, a playback version, a single power int, a list of power values and a simple user view.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetFriendPannelMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long userId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// A flat int list; this type does not define how its elements group.
            /// </summary>
            [ProtoMember(1)] public List<int> armyData { get; set; } = new List<int>();
            /// <summary>
            /// A version of 0 is not written and reads back as 0.
            /// </summary>
            [ProtoMember(2)] public int playbackVersion { get; set; }
            [ProtoMember(3)] public int power { get; set; }
            /// <summary>
            /// power and powerList are separate fields, and nothing here requires power to match
            /// any combination of powerList.
            /// </summary>
            [ProtoMember(4)] public List<int> powerList { get; set; } = new List<int>();
            /// <summary>
            /// Null when field 5 is absent, so readers must check it before use.
            /// </summary>
            [ProtoMember(5)] public view.PBViewUserSimple user { get; set; }
        }
    }

    public sealed class PBGetFriendPannelMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetFriendPannelMessage> { }
    public sealed class PBGetFriendPannelMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetFriendPannelMessage.PBRequest> { }
    public sealed class PBGetFriendPannelMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetFriendPannelMessage.PBResponse> { }
}
