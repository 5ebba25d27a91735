/*
 * Defines one protobuf-net envelope for several glyph actions, selected by the Operation enum in
 * the request. The request also carries the glyph, hero, slot, locked affix indexes and recycle
 * inputs. The response returns affix id, affix value and recycle reward lists. A sealed serializer
 * subclass covers the envelope, the enum and each nested body.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGlyphOperationMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// No explicit values are given, so members take 0 to 8 in declaration order and are sent
        /// as those numbers. Inserting or reordering members changes their wire meaning, and an
        /// unset operation reads as EQUIP (0).
        /// </summary>
        public enum Operation
        {
            EQUIP,
            PB_COMBINE,
            PB_CONFIRM,
            /// <summary>
            /// Distinct from EQUIP: this member is value 3, while EQUIP is 0.
            /// </summary>
            PB_EQUIP,
            PB_OPEN_SLOT,
            PB_POLISH,
            PB_RECAST,
            PB_RECYCLE,
            PB_UNEQUIP,
        }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int combinedGlyphGid { get; set; }
            [ProtoMember(2)] public long glyphId { get; set; }
            [ProtoMember(3)] public long heroId { get; set; }
            [ProtoMember(4)] public List<int> lockAffixIndexs { get; set; } = new List<int>();
            [ProtoMember(5)] public PBGlyphOperationMessage.Operation operation { get; set; }
            [ProtoMember(6)] public List<long> recycleGlyphIds { get; set; } = new List<long>();
            [ProtoMember(7)] public List<int> recyclePieceInfo { get; set; } = new List<int>();
            [ProtoMember(8)] public int slot { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// affixGids and affixValues are separate lists, and nothing in this type ties their
            /// lengths together.
            /// </summary>
            [ProtoMember(1)] public List<int> affixGids { get; set; } = new List<int>();
            [ProtoMember(2)] public List<int> affixValues { get; set; } = new List<int>();
            [ProtoMember(3)] public List<int> recycleRewards { get; set; } = new List<int>();
        }
    }

    public sealed class PBGlyphOperationMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGlyphOperationMessage> { }
    public sealed class PBGlyphOperationMessageOperationSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGlyphOperationMessage.Operation> { }
    public sealed class PBGlyphOperationMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGlyphOperationMessage.PBRequest> { }
    public sealed class PBGlyphOperationMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGlyphOperationMessage.PBResponse> { }
}
