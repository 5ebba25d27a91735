// Stand-in for UnityEngine.Font and CharacterInfo: the stand-in's fonts hold no glyphs, so a
// character has no info and no width.
namespace UnityEngine
{
    public struct CharacterInfo
    {
        public int index;
        public float width;
        public int size;
    }

    public sealed class Font : Object
    {
        /// <summary>False, with empty info: no character is in the font's texture.</summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            info = new CharacterInfo { index = ch, size = size };
            return false;
        }
    }
}
