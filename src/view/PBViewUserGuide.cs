/*
 * Protobuf message pairing a guide id with its status, which is an enum nested in the class.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserGuide
    {
        [ProtoMember(1)] public int guideGid { get; set; }
        [ProtoMember(2)] public PBViewUserGuide.PBGuideStatus status { get; set; }

        public enum PBGuideStatus
        {
            /// <summary>
            /// Zero is the enum's default, so a message without a status reads as
            /// GUIDE_STATUS_DISABLE.
            /// </summary>
            GUIDE_STATUS_DISABLE = 0,
            Guiding = 1
        }
    }

    public sealed class PBViewUserGuideSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserGuide> { }
    public sealed class PBViewUserGuidePBGuideStatusSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserGuide.PBGuideStatus> { }
}
