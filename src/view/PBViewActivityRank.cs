/*
 * Empty contract; reading one consumes and drops any fields present.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewActivityRank
    {
    }

    public sealed class PBViewActivityRankSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewActivityRank> { }
}
