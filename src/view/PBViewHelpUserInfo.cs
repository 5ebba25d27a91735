/*
 * Declares an empty contract: it writes no bytes, and any received fields are skipped.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewHelpUserInfo
    {
    }

    public sealed class PBViewHelpUserInfoSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewHelpUserInfo> { }
}
