namespace LittleEmpire2.GameLogic
{
    /// <summary>
    /// The share the player started last: the activity whose reward it claims and the channel (or
    /// rule) it went to, read back when the share's result comes in.
    /// </summary>
    public static class Share
    {
        public enum Channel
        {
            Vkontakte = 5,
        }

        public static int ShareId;
        public static int ShareConfGid;
    }
}
