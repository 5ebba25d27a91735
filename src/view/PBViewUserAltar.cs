/*
 * Protobuf message holding a nullable-backed bool, a string and a repeated list of PBViewUserTech.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserAltar
    {
        [ProtoMember(1)] public bool hasTechs { get { return _hasTechs ?? default(bool); } set { _hasTechs = value; } }
        private bool? _hasTechs;
        public bool hasTechsSpecified { get { return _hasTechs != null; } set { if (value == (_hasTechs == null)) _hasTechs = value ? hasTechs : null; } }
        [ProtoMember(2)] public string sacrificePoint { get; set; }
        /// <summary>
        /// Null marks sacrificePoint unset: the flag is true for any non-null string, false clears
        /// the string, and true does nothing.
        /// </summary>
        public bool sacrificePointSpecified { get { return sacrificePoint != null; } set { if (!value) sacrificePoint = null; } }
        [ProtoMember(3)] public List<PBViewUserTech> techs { get; set; } = new List<PBViewUserTech>();
    }

    public sealed class PBViewUserAltarSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserAltar> { }
}
