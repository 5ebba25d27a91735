/*
 * Carries a notification's content, a content id with a list of string parameters, a separator
 * index and a priority; the parameter list starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewGlobalNotification
    {
        /// <summary>
        /// content is a nested message; if it is left null, its tag is not written.
        /// </summary>
        [ProtoMember(1)] public PBStringExtraConf content { get; set; }
        [ProtoMember(2)] public string contentId { get; set; }
        [ProtoMember(3)] public List<string> contentParams { get; set; } = new List<string>();
        [ProtoMember(4)] public int contentSeperateIndex { get; set; }
        [ProtoMember(5)] public int priority { get; set; }
    }

    public sealed class PBViewGlobalNotificationSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewGlobalNotification> { }
}
