namespace config
{
    public enum PBHeroRank
    {
        HeroBanShenXing = 0,
        HeroChuanQiXing = 1,
        HeroJingYingXing = 2,
        HeroShenQiXing = 3,
        HeroTianZuXing = 4,
        HeroZhanShenXing = 5
    }
}
