/*
 * Each constant equals its own name without the KEY_ prefix, so the writer and the reader of a
 * chat message's pairs share one spelling. The USER_DATA keys describe the sender, TALK_VOICE
 * marks a voice clip, and the WARRIOR keys carry warrior and city ids.
 */
namespace LittleEmpire2.GameLogic.Chat
{
    /// <summary>
    /// Keys of the pairs a chat message carries (PBChatViewMessage.MessagePair.key).
    /// </summary>
    public static class MessageConst
    {
        public const string KEY_USER_DATA_USER_NAME = "USER_DATA_USER_NAME";
        public const string KEY_USER_DATA_USER_ID = "USER_DATA_USER_ID";
        public const string KEY_USER_DATA_ISVIP = "USER_DATA_ISVIP";
        public const string KEY_USER_DATA_USER_ICON = "USER_DATA_USER_ICON";
        public const string KEY_TALK_VOICE = "TALK_VOICE";
        public const string KEY_WARRIOR = "WARRIOR";
        public const string KEY_WARRIOR_RPOTCT = "WARRIOR_RPOTCT";
        public const string KEY_WARRIOR_CITY_ID = "WARRIOR_CITY_ID";
        public const string KEY_WARRIOR_SELF_CITY_ID = "WARRIOR_SELF_CITY_ID";
        public const string KEY_WARRIOR_SLAVEBUILD_ID = "WARRIOR_SLAVEBUILD_ID";
    }
}
