/*
 * Fills a hero breakout screen that compares the hero's per-level stat growth at its current star
 * with the growth at the next star. Awake first takes the label and hero-object references from a
 * sibling XDataHeroBreakOutFrameWrapper when one is present. InitBreakOutUI then loads the hero
 * whose id is held in HeroBreakOutFrame.HeroID and reads that hero's warrior config for its gid
 * and level. It writes the two growth rows and one total line per stat, where each total is the
 * growth difference multiplied by the level. It finally passes the two stars to the two hero item
 * objects.
 */
using UnityEngine;

public class HeroBreakOutFrameWrapper : MonoBehaviour {
	void Start () {
	}
	
	/// <summary>
	/// Needs CurHero.star to be at least 1 and each growth array to have more than star entries, or
	/// the array reads throw IndexOutOfRangeException.
	/// </summary>
	void InitBreakOutUI()
	{
        // The cast throws if data system DS_WARRIOR is not a DataSysWarrior.
        LittleEmpire2.GameLogic.DataSystem.DataSysWarrior dataWarrior = (LittleEmpire2.GameLogic.DataSystem.DataSysWarrior)(LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_WARRIOR));
        CurHero = dataWarrior.GetHero(LittleEmpire2.GameLogic.UI.HeroBreakOutFrame.HeroID);

        LBE.Configs.WarriorConfig curHeroConfig = LBE.Configs.ConfigsManager.Instance.GetWarriorConfig(CurHero.gid, CurHero.level);

        // Index star - 1 is the current star's growth, so a one-star hero reads index 0; the float
        // config values are truncated by the int casts.
        int hpGrowCur = (int)curHeroConfig.hpGrow[CurHero.star - 1];
        int attackGrowCur = (int)curHeroConfig.attackGrow[CurHero.star - 1];
        int basePhApCur = (int)curHeroConfig.physicalArmorGrow[CurHero.star - 1];
        int baseApCur = (int)curHeroConfig.apGrow[CurHero.star - 1];
        int baseMaCur = (int)curHeroConfig.magicArmorGrow[CurHero.star - 1];

        // Index star is the next star's growth, so a hero whose star equals the array length
        // throws here.
        int hpGrowAfter = (int)curHeroConfig.hpGrow[CurHero.star];
        int attackGrowAfter = (int)curHeroConfig.attackGrow[CurHero.star];
        int basePhApAfter = (int)curHeroConfig.physicalArmorGrow[CurHero.star];
        int baseApAfter = (int)curHeroConfig.apGrow[CurHero.star];
        int baseMaAfter = (int)curHeroConfig.magicArmorGrow[CurHero.star];

        // Gain over all levels, e.g. growth 10 now and 14 after at level 20 gives (14 - 10) * 20 =
        // 80, shown as "+80".
        int hpGrow = (hpGrowAfter - hpGrowCur) * CurHero.level;
        int attackGrow = (attackGrowAfter - attackGrowCur) * CurHero.level;
        int basePhApGrow = (basePhApAfter - basePhApCur) * CurHero.level;
        int baseApGrow = (baseApAfter - baseApCur) * CurHero.level;
        int baseMaGrow = (baseMaAfter - baseMaCur) * CurHero.level;

        HpGrow1.text = hpGrowCur.ToString();
        AttkGrow1.text = attackGrowCur.ToString();
        // The Magic label shows apGrow, Def shows physicalArmorGrow and Mk shows magicArmorGrow,
        // in the same pairing as the "2" row below.
        MagicGrow1.text = baseApCur.ToString();
        DefGrow1.text = basePhApCur.ToString();
        MkGrow1.text = baseMaCur.ToString();

        HpGrow2.text = hpGrowAfter.ToString();
        AttkGrow2.text = attackGrowAfter.ToString();
        MagicGrow2.text = baseApAfter.ToString();
        DefGrow2.text = basePhApAfter.ToString();
        MkGrow2.text = baseMaAfter.ToString();

        // Each total line is the localized attribute name from the attribute config, then "+",
        // then the computed gain.
        config.PBAttributeConf key1Config = LittleEmpire2.App.Game.ConfigureMgr.GetAttributeConf(config.PBAbilityType.GROW_HP);
        Hp.text = LittleEmpire2.MultilanguageMgr.GetMutiText(key1Config.nameId) + "+" + hpGrow.ToString();

        config.PBAttributeConf key2Config = LittleEmpire2.App.Game.ConfigureMgr.GetAttributeConf(config.PBAbilityType.GROW_ATTACK);
        Attk.text = LittleEmpire2.MultilanguageMgr.GetMutiText(key2Config.nameId) + "+" + attackGrow.ToString();

        config.PBAttributeConf key5Config = LittleEmpire2.App.Game.ConfigureMgr.GetAttributeConf(config.PBAbilityType.GROW_AP);
        Magic.text = LittleEmpire2.MultilanguageMgr.GetMutiText(key5Config.nameId) + "+" + baseApGrow.ToString();


        config.PBAttributeConf key4Config = LittleEmpire2.App.Game.ConfigureMgr.GetAttributeConf(config.PBAbilityType.PHYSICAL_ARMOR);
        Def.text = LittleEmpire2.MultilanguageMgr.GetMutiText(key4Config.nameId) + "+" + basePhApGrow.ToString();

        config.PBAttributeConf key3Config = LittleEmpire2.App.Game.ConfigureMgr.GetAttributeConf(config.PBAbilityType.MAGIC_ARMOR);
        Mk.text = LittleEmpire2.MultilanguageMgr.GetMutiText(key3Config.nameId) + "+" + baseMaGrow.ToString();
        

        // Hero1 is given the current star minus one and Hero2 the current star; both objects must
        // carry a HeroBreakOutItem or GetComponent returns null and the call throws.
        Hero1.GetComponent<HeroBreakOutItem>().InitHeroBreakItem(CurHero.id, CurHero.star - 1);
        Hero2.GetComponent<HeroBreakOutItem>().InitHeroBreakItem(CurHero.id, CurHero.star);
        
	 }

    // XInspector
    void Awake()
    {
        // When there is no XData component, the fields keep whatever values Unity serialized for
        // them, and enabled is left unchanged.
        XDataHeroBreakOutFrameWrapper d = GetComponent<XDataHeroBreakOutFrameWrapper>();
        if (d != null)
        {
            this.enabled = d.enabled;

            this.HpGrow1 = d.HpGrow1;
            this.AttkGrow1 = d.AttkGrow1;
            this.MagicGrow1 = d.MagicGrow1;
            this.DefGrow1 = d.DefGrow1;
            this.MkGrow1 = d.MkGrow1;
            this.HpGrow2 = d.HpGrow2;
            this.AttkGrow2 = d.AttkGrow2;
            this.MagicGrow2 = d.MagicGrow2;
            this.DefGrow2 = d.DefGrow2;
            this.MkGrow2 = d.MkGrow2;
            this.Hp = d.Hp;
            this.Attk = d.Attk;
            this.Magic = d.Magic;
            this.Def = d.Def;
            this.Mk = d.Mk;
            this.Hero1 = d.Hero1;
            this.Hero2 = d.Hero2;
        }
    }
    // XInspector
    public UILabel HpGrow1;
    public UILabel AttkGrow1;
    public UILabel MagicGrow1;
    public UILabel DefGrow1;
    public UILabel MkGrow1;
    public UILabel HpGrow2;
    public UILabel AttkGrow2;
    public UILabel MagicGrow2;
    public UILabel DefGrow2;
    public UILabel MkGrow2;
    public UILabel Hp;
    public UILabel Attk;
    public UILabel Magic;
    public UILabel Def;
    public UILabel Mk;
    public UnityEngine.GameObject Hero1;
    public UnityEngine.GameObject Hero2;
    #region property
    #endregion
	/// <summary>
	/// Set by InitBreakOutUI and read only within that call.
	/// </summary>
	private view.PBViewHero CurHero;
}
