/*
 * Three empty contracts, an outer update and two nested ones, each with its own serializer
 * subclass; all of them serialize to no bytes.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewCrossArenaUpdate
    {
        /// <summary>
        /// The nested classes are independent types, not fields of the outer one, so a serialized
        /// outer message never contains them.
        /// </summary>
        [ProtoContract]
        public class PBViewCrossArenaUpdateForIncrement
        {
        }

        [ProtoContract]
        public class PBViewCrossArenaUpdateForOverride
        {
        }
    }

    public sealed class PBViewCrossArenaUpdateSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrossArenaUpdate> { }
    public sealed class PBViewCrossArenaUpdatePBViewCrossArenaUpdateForIncrementSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrossArenaUpdate.PBViewCrossArenaUpdateForIncrement> { }
    public sealed class PBViewCrossArenaUpdatePBViewCrossArenaUpdateForOverrideSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrossArenaUpdate.PBViewCrossArenaUpdateForOverride> { }
}
