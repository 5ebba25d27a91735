/*
 * Carries a notification with content and title strings and a type of
 * ViewMaintainNotificationType. It also declares two single-member enums and two empty nested
 * contracts, each given its own sealed serializer class.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewNotification
    {
        [ProtoMember(1)] public string content { get; set; }
        [ProtoMember(2)] public string title { get; set; }
        /// <summary>
        /// type is an enum, so it travels on the wire as its numeric value.
        /// </summary>
        [ProtoMember(3)] public ViewMaintainNotificationType type { get; set; }

        public enum PBNotificationKey
        {
            ALLIANCE_ID_KEY = 0
        }

        public enum PBNotificationType
        {
            NT_FOCUS = 0
        }

        /// <summary>
        /// PBViewNotificationData and Pair have no members, so they write no bytes.
        /// </summary>
        [ProtoContract]
        public class PBViewNotificationData
        {
        }

        [ProtoContract]
        public class Pair
        {
        }
    }

    public sealed class PBViewNotificationSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewNotification> { }
    /// <summary>
    /// These two serializer types close the generic over enum types rather than contract classes.
    /// </summary>
    public sealed class PBViewNotificationPBNotificationKeySerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewNotification.PBNotificationKey> { }
    public sealed class PBViewNotificationPBNotificationTypeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewNotification.PBNotificationType> { }
    public sealed class PBViewNotificationPBViewNotificationDataSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewNotification.PBViewNotificationData> { }
    public sealed class PBViewNotificationPairSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewNotification.Pair> { }
}
