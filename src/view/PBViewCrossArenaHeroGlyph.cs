/*
 * Empty protobuf-net contract; incoming fields are skipped when deserializing.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewCrossArenaHeroGlyph
    {
    }

    public sealed class PBViewCrossArenaHeroGlyphSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrossArenaHeroGlyph> { }
}
