namespace Multilanguage
{
    /// <summary>
    /// Keys of the language table, for MultilanguageMgr.GetMutiText. Each constant is its own key.
    /// </summary>
    public static class str
    {
        public const string text_889 = "text_889";
        public const string text_1769 = "text_1769";
        public const string formation_save_auto_name = "formation_save_auto_name";
        public const string hero_mebattle_max_hero_num = "hero_mebattle_max_hero_num";
    }
}
