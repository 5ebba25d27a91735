/*
 * Describes a push setting call. Its request carries a PBMode value, an offline flag and a long
 * setting, and its response is empty. The envelope keeps the shared header tags. A serializer type
 * exists for the PBMode enum as well as for the envelope and bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBPushFunction
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// The implicit values are OWN 0, CHANGE 1, INFO 2 and PULL 3. These numbers are what is
        /// sent, so reordering the members changes the meaning of stored or in-flight messages.
        /// </summary>
        public enum PBMode
        {
            OWN,
            CHANGE,
            INFO,
            PULL,
        }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public PBPushFunction.PBMode mode { get; set; }
            [ProtoMember(2)] public bool offline { get; set; }
            /// <summary>
            /// A long written as a varint. A setting of 0 is omitted and decodes as 0.
            /// </summary>
            [ProtoMember(3)] public long setting { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBPushFunctionSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBPushFunction> { }
    public sealed class PBPushFunctionPBModeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBPushFunction.PBMode> { }
    public sealed class PBPushFunctionPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBPushFunction.PBRequest> { }
    public sealed class PBPushFunctionPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBPushFunction.PBResponse> { }
}
