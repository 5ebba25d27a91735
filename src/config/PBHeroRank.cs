namespace config
{
    /// <summary>
    /// Upgrade grades; HeroInformationFrameWapper.GetClrTextByGrade compares ranges of them.
    /// </summary>
    public enum PBHeroRank
    {
        HeroJingYingXing = 1,
        HeroChuanQiXing = 2,
        HeroShenQiXing = 3,
        HeroBanShenXing = 4,
        HeroZhanShenXing = 5,
        HeroTianZuXing = 6
    }
}
