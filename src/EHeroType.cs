/// <summary>
/// A hero's class, as PBWarriorItemConf.type holds it (UIUtils.GetHeroNewTypeIcon: 1 sinker,
/// 2 rod, 3 quarterstaff). eAll (0) stands for no filter in the hero list.
/// </summary>
public enum EHeroType
{
    eAll = 0,
    eWarrior = 1,
    eWizard = 2,
    eHealer = 3,
}
