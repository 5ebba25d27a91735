namespace LittleEmpire2.Core
{
    /// <summary>
    /// How a newbie guide step is passed (NewbieGuide.PassType).
    /// </summary>
    public enum ENewbieGuidePassType
    {
        ENEWBIE_BATTLE_PUT_HERO = 3,
    }
}
